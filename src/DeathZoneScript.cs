/*
 * Ends the game when this trigger touches a collider whose layer is named in DeathLayers, by
 * calling OnGameOver on the parent's PlayerScript. Each physics step it also tests a box under the
 * car body against hitFromDownLayer. The box is rotated with the parent, and the result is stored
 * in hitFromDown.
 */
using UnityEngine;

public class DeathZoneScript : MonoBehaviour 
{
	private GameObject eventHandlerGameObject;
	public PlayerScript playerScriptOnParent;

	public string[] DeathLayers;

	private bool hitFromDown;
	public Vector3 downBoxSize;
	public Vector3 downBoxOffsetOfCarBody;
	public LayerMask hitFromDownLayer;

	// Use this for initialization
	void Start ()
	{
		eventHandlerGameObject = GameObject.Find ("Event Handler");
	}
	
	void FixedUpdate()
	{
		hitFromDown = (Physics2D.OverlapBox( gameObject.transform.parent.transform.position + downBoxOffsetOfCarBody, 
		                                    downBoxSize, 
		                                    gameObject.transform.parent.transform.eulerAngles.z, 
		                                    hitFromDownLayer ) );
	}

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		for (int i = 0; i < DeathLayers.Length; i++) 
		{
			// Each name is converted with LayerMask.NameToLayer on every contact, and a name
			// listed twice calls OnGameOver twice.
			if (otherCollider.gameObject.layer == LayerMask.NameToLayer ( DeathLayers[i] )) 
			{
				playerScriptOnParent.OnGameOver();
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color= Color.blue;
		// The gizmo box is drawn without the parent's z rotation that the overlap test applies.
		Gizmos.DrawWireCube( (transform.parent.transform.position + downBoxOffsetOfCarBody) ,  downBoxSize); 
	}
}
