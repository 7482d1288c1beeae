/*
 * Walks along a row of background parts and keeps only a small window of them active around the
 * followed object. A stored index tells which part the object is in. When the object crosses a
 * part's "StartPosition" child, the window moves one part right or left. One part is switched off
 * at the trailing end and one is switched on at the leading end.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
	private const string nPStartPositionName = "StartPosition";


	private int followedGOInWhichPartIndex = 1;
	public int backgroundPartsNumber=5;

	public GameObject followedGameObject;
	private Vector3 followedPosition;

	public GameObject[] backgroundParts;
	public GameObject currentPart;
	public GameObject nextPart;




	private BackgroundScript backgroundScr;

	// Use this for initialization
	void Start ()
	{
		backgroundScr = GetComponent < BackgroundScript > ();

		followedPosition = followedGameObject.transform.position;

	}

	// Update is called once per frame
	void Update () 
	{
		followedPosition = followedGameObject.transform.position;



		// With 5 parts, the index can only rise while it is below 3, so switching on index + 2
		// never goes past the last part.
		if (backgroundScr.delta.x >= 0 && followedGOInWhichPartIndex < (backgroundPartsNumber - 2 )) 
		{
			if (followedPosition.x > nextPart.transform.FindChild(nPStartPositionName).position.x) 
			{
				backgroundParts [followedGOInWhichPartIndex - 1].SetActive (false);

				backgroundParts [followedGOInWhichPartIndex + 2].SetActive (true);

				// Example: at index 1, part 0 is switched off and part 3 on, current becomes part
				// 2 and next becomes part 3, and the index becomes 2. These steps keep currentPart
				// at backgroundParts[index] and nextPart at the one after, so the inspector values
				// are expected to start as parts 1 and 2.
				currentPart = backgroundParts [followedGOInWhichPartIndex + 1];
				nextPart = backgroundParts [followedGOInWhichPartIndex + 2];
				followedGOInWhichPartIndex++;
			}
		}
		else if (backgroundScr.delta.x < 0 && followedGOInWhichPartIndex > 1) 
		{
			// The index > 1 check above keeps index - 2 from going below zero when moving left.
			if (followedPosition.x < currentPart.transform.FindChild(nPStartPositionName).position.x)
			{
				backgroundParts [followedGOInWhichPartIndex + 1].SetActive (false);

				backgroundParts [followedGOInWhichPartIndex - 2].SetActive (true);

				currentPart = backgroundParts [followedGOInWhichPartIndex - 1];
				nextPart = backgroundParts [followedGOInWhichPartIndex ];
				followedGOInWhichPartIndex--;
			}
		}
	}
}
