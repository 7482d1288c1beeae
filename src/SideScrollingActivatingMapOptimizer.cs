/*
 * Keeps only a sliding window of consecutive map parts active around a followed object as it moves
 * along x. LateUpdate records the object's x movement for the frame, and the next Update uses its
 * sign. Moving right past nextPart's "StartPosition" child shifts the window forward, and moving
 * left behind currentPart's shifts it back. The starting index, currentPart and nextPart must
 * match the parts array order at scene start.
 */
using UnityEngine;

public class SideScrollingActivatingMapOptimizer : MonoBehaviour {
	private const string nPStartPositionName = "StartPosition";
	private const string backColliderGameObjectName = "BlockBackGameObject";

	public GameObject followedGameObject;
	private Vector3 followedLastPosition = new Vector3(0,0,0);
	private Vector3 followedNewPosition = new Vector3(0,0,0);
	private Vector3 followedPosition;
	private Transform followedTransform;
	private float delta;
	public int partsNumber = 5;
	/// <summary>
	/// With index i, the code keeps parts[i-1] through parts[i+1] active, so starting at 1 means
	/// parts 0 to 2.
	/// </summary>
	private int followedGOInWhichPartIndex = 1;
	public GameObject[] parts;
	public GameObject currentPart;
	public GameObject nextPart;

	// Use this for initialization
	void Start () {
		followedTransform = followedGameObject.GetComponent<Transform>();
		followedPosition = followedGameObject.transform.position;
		followedLastPosition.x = followedTransform.position.x;
	}

	// Update is called once per frame
	void Update () {
		followedPosition = followedGameObject.transform.position;
		// Zero movement counts as forward, so standing still can still advance the window.
		if (delta >= 0) {
			if (followedGOInWhichPartIndex < partsNumber - 1) {
				if (followedPosition.x > nextPart.transform.FindChild (nPStartPositionName).position.x) {
					parts[followedGOInWhichPartIndex].transform.FindChild (backColliderGameObjectName).gameObject.SetActive (true);
					// With partsNumber 5: from index 1, crossing into the next part disables
					// parts[0], enables parts[3] and sets the index to 2. From index 2 it moves to
					// 3. At index 3 the outer test passes but this one fails, so the window stops.
					if (followedGOInWhichPartIndex < partsNumber - 2) {
						parts [followedGOInWhichPartIndex - 1].SetActive (false);
						parts [followedGOInWhichPartIndex + 2].SetActive (true);
						currentPart = parts[followedGOInWhichPartIndex + 1];
						nextPart = parts[followedGOInWhichPartIndex + 2];
						followedGOInWhichPartIndex++;
					}
				}
			}
		} else if (delta < 0) {
			// Requiring i > 1 keeps parts[i-2] inside the array when stepping back.
			if (followedGOInWhichPartIndex > 1) {
				if (followedPosition.x < currentPart.transform.FindChild (nPStartPositionName).position.x) {
					parts [followedGOInWhichPartIndex + 1].SetActive (false);
					parts [followedGOInWhichPartIndex - 2].SetActive (true);
					currentPart = parts [followedGOInWhichPartIndex - 1];
					nextPart = parts [followedGOInWhichPartIndex ];
					followedGOInWhichPartIndex--;
				}
			}
		}
	}

	void LateUpdate () {
		followedNewPosition.x = followedTransform.position.x;
		// Computed after every Update in the frame, so Update always acts on the previous frame's
		// movement.
		delta = followedNewPosition.x - followedLastPosition.x;
		followedLastPosition.x = followedTransform.position.x;
	}
}
