/*
 * Holds a coin's value and plays its pickup. StartMoveUp turns off the collider so the coin cannot
 * be taken twice, then switches the animator to state 1. It runs a coroutine that lifts the coin
 * for half a second and then hides the coin's parent object.
 */
using UnityEngine;
using System.Collections;

public class CoinScript : MonoBehaviour {
	[SerializeField] int coinValue=5;
	public Vector2 MoveUpSpeed;
	
	Animator collectableAnimator;
	Collider2D myCollider2d;
	
	public int getCoinValue()
	{
		return coinValue;
	}
	
	
	void Start()
	{
		collectableAnimator = GetComponent<Animator> ();
		myCollider2d = GetComponent<Collider2D> ();
	}
	
	public void StartMoveUp()
	{
		myCollider2d.enabled = false;
		collectableAnimator.applyRootMotion = true;
		collectableAnimator.SetInteger("State", 1);
		StartCoroutine( MoveUp() );
	}
	
	IEnumerator MoveUp()
	{
		float t = 0.5f;
		// With t starting at 0.5 and dropping 0.02 per step, the loop runs about 25 times.
		// WaitForSecondsRealtime keeps it running even while Time.timeScale is zero.
		while( t>0 )
		{
			transform.Translate(MoveUpSpeed.x,MoveUpSpeed.y,0);
			yield return new WaitForSecondsRealtime(0.02f);
			t-=0.02f;
		}
		
		
		gameObject.transform.parent.gameObject.SetActive(false);
	}
	
}
