/*
 * Exposes a part's SpriteRenderer so BackgroundGenerator can change its sorting order.
 */
using UnityEngine;

public class BackgroundPartScript : MonoBehaviour
{

	public SpriteRenderer partSpriteRenderer;
}
