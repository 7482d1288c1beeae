/*
 * Keeps three background parts in a loop, so the scenery keeps going as the followed object moves
 * along x. Each frame it reads the camera step that BackgroundScript on the same object measured.
 * When the followed object passes a part's "StartPosition" child, it moves the part at the far end
 * to the opposite end. It then rotates the array so index 0 stays the leftmost part and index 2
 * the rightmost. The array must hold at least three parts, and sorting orders can be renumbered to
 * match the new order.
 */
using UnityEngine;

public class BackgroundGenerator : MonoBehaviour 
{
	private const string nPStartPositionName = "StartPosition";


	private int backgroundPartsNumber =3;
	public GameObject followedGameObject;
	private Vector3 followedPosition;

	public float bPartsXDelta;

	public GameObject[] backgroundParts;
	private Vector3 tempPosition;
	private GameObject tempPart;

	private BackgroundScript backgroundScr;
	public bool changeOrderInLayer = false;
	// Use this for initialization
	void Start () 
	{
		backgroundScr = GetComponent < BackgroundScript > ();

		followedPosition = followedGameObject.transform.position;

		// Only x is changed later, so every recycled part keeps the local y and z of the part that
		// was first in the array at start.
		tempPosition = backgroundParts[0].transform.localPosition;
	}

	// Update is called once per frame
	void Update () 
	{
		followedPosition = followedGameObject.transform.position;

		// delta is written in BackgroundScript.LateUpdate, so the value read here is the previous
		// frame's camera step; a step of zero counts as moving right.
		if (backgroundScr.delta.x >= 0 ) 
		{
			if (followedPosition.x > backgroundParts [2].transform.FindChild (nPStartPositionName).position.x) 
			{
				// For example, if the right part sits at local x 20 and bPartsXDelta is 10, the
				// left part moves to x 30 and becomes the new right part.
				tempPosition.x = backgroundParts[2].transform.localPosition.x + bPartsXDelta;
				backgroundParts[0].transform.localPosition = tempPosition;


				tempPart = backgroundParts[0];

				backgroundParts[0] = backgroundParts[1];

				backgroundParts[1] = backgroundParts[2];



				backgroundParts[2] = tempPart;

				// Sorting orders 9, 10 and 11 follow array order, so the rightmost part draws on
				// top.
				if( changeOrderInLayer )
				{
					backgroundParts[0].GetComponent < BackgroundPartScript > ().partSpriteRenderer.sortingOrder = 9;
					backgroundParts[1].GetComponent < BackgroundPartScript > ().partSpriteRenderer.sortingOrder = 10;
					backgroundParts[2].GetComponent < BackgroundPartScript > ().partSpriteRenderer.sortingOrder = 11;
				}


			}
		}
		else if (backgroundScr.delta.x < 0 ) 
		{
			if (followedPosition.x < backgroundParts [1].transform.FindChild (nPStartPositionName).position.x) 
			{
				// This mirrors the right-moving case: the right part is placed one step left of
				// the current left part, then the array rotates the other way.
				tempPosition.x = backgroundParts[0].transform.localPosition.x - bPartsXDelta;
				backgroundParts[2].transform.localPosition = tempPosition;



				tempPart = backgroundParts[2];

				backgroundParts[2] = backgroundParts[1];

				backgroundParts[1] = backgroundParts[0];

				backgroundParts[0] = tempPart;

				if( changeOrderInLayer )
				{
					backgroundParts[0].GetComponent < BackgroundPartScript > ().partSpriteRenderer.sortingOrder = 9;
					backgroundParts[1].GetComponent < BackgroundPartScript > ().partSpriteRenderer.sortingOrder = 10;
					backgroundParts[2].GetComponent < BackgroundPartScript > ().partSpriteRenderer.sortingOrder = 11;
				}

			}
		}
	}
}
