/*
 * Holds references to five UI Images for a body, two wheels and two rings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICarScript : MonoBehaviour
{
	public Image bodyImage;
	public Image wheelLeftImage;
	public Image wheelRightImage;
    public Image ringLeftImage;
    public Image ringRightImage;
}
