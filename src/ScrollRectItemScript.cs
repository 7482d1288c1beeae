/*
 * Grows a scroll-list item near the centre and shrinks it toward the edges, based on where its x
 * position falls among four marker objects. Start records the midpoint of the outer markers, then
 * a coroutine rechecks the position about every 0.01 seconds forever.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectItemScript : MonoBehaviour {

	public GameObject pointLeftGOb;
	public GameObject pointRightGOb;
	public GameObject pointLeftGOb2;
	public GameObject pointRightGOb2;
	float pointCenterPos;
	public float maxScale;
	public float minScale;
	public float scaleChangingAmount=0.01f;

	float deltaPos1;
	float deltaPos2;
	float currentPos;

	void Start(){
		pointCenterPos = (pointLeftGOb.transform.position.x + pointRightGOb.transform.position.x) /2;
		StartCoroutine(SetItem());
	}
	IEnumerator SetItem(){
		while(true){
			yield return new WaitForSeconds(0.01f);

			// Keeping the previous distance lets the two transition bands react to direction:
			// moving away from the centre shrinks the item, moving toward it grows it, and no
			// movement leaves the scale unchanged.
			deltaPos1 = deltaPos2;
			deltaPos2= Mathf.Abs(transform.position.x-pointCenterPos);

			if((transform.position.x > pointLeftGOb.transform.position.x && transform.position.x < pointLeftGOb2.transform.position.x)
				||(transform.position.x > pointRightGOb2.transform.position.x &&	transform.position.x < pointRightGOb.transform.position.x)){
				if( deltaPos2>deltaPos1 ){
					SetItemToMin();
				}else if(deltaPos2<deltaPos1){
					SetItemToMax();
				}
			}else if(transform.position.x >= pointLeftGOb2.transform.position.x &&
				transform.position.x <= pointRightGOb2.transform.position.x){
				SetItemToMax();
			}else{
				SetItemToMin();
			}
		}//while
	}//Setitem coroutine
	void SetItemToMin(){
		// Steps x and y down by scaleChangingAmount each tick until x reaches minScale, then snaps
		// both to minScale, which removes any undershoot; z is never changed.
		if(transform.localScale.x > minScale){
			transform.localScale = new Vector3(transform.localScale.x - scaleChangingAmount , transform.localScale.y- scaleChangingAmount ,transform.localScale.z);
		}else{
			transform.localScale = new Vector3(minScale , minScale, transform.localScale.z);
		}
	}
	void SetItemToMax(){
		if(transform.localScale.x < maxScale){
			transform.localScale = new Vector3(transform.localScale.x + scaleChangingAmount , transform.localScale.y+ scaleChangingAmount ,transform.localScale.z);
		}else{
			transform.localScale = new Vector3(maxScale , maxScale, transform.localScale.z);
		}
	}

}//class
