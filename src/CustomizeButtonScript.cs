/*
 * Holds a button's index and its selected and lock images.
 */
using UnityEngine;

public class CustomizeButtonScript : MonoBehaviour {

	public int buttonIndex;

	public GameObject selectedImageGameObject;
	public GameObject lockImageGameObject;
}
