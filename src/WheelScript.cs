/*
 * Each physics step moves this object onto the wheel, then shifts its local position back by the
 * offset measured at Start, so it trails the wheel by that offset.
 */
using UnityEngine;

public class WheelScript : MonoBehaviour {
	
	public GameObject wheel;
	Vector2 wheeltoDownDelta;
		
	void Start () {
		wheeltoDownDelta.x = wheel.transform.position.x - transform.position.x;
		wheeltoDownDelta.y = wheel.transform.position.y - transform.position.y;
	}

	void FixedUpdate(){
		transform.position = wheel.transform.position;
		transform.localPosition = new Vector3(transform.localPosition.x - wheeltoDownDelta.x, transform.localPosition.y - wheeltoDownDelta.y, transform.position.z);
	}
}
