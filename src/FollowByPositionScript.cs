/*
 * Keeps this object at a fixed x/y offset from a followed transform. The offset is applied once in
 * Start and again in every LateUpdate, which runs after the frame's Update calls have moved
 * things. The object's own z is never changed.
 */
using UnityEngine;

public class FollowByPositionScript : MonoBehaviour
{
    Vector3 temp;
    public Transform followedTransform;

    public Vector2 deltaToFollowed=new Vector2(0f,0f);

    // Use this for initialization
    void Start()
    {
        // temp starts from this object's own position, so its z is kept and only x and y are
        // overwritten.
        temp = this.transform.position;
        temp.x = followedTransform.position.x + deltaToFollowed.x;
        temp.y = followedTransform.position.y + deltaToFollowed.y;
        this.transform.position = temp;
    }

    void LateUpdate()
    {
        if (followedTransform != null)
        {
            temp.x = followedTransform.position.x + deltaToFollowed.x;
            temp.y = followedTransform.position.y + deltaToFollowed.y;
            this.transform.position = temp;
        }
    }
}
