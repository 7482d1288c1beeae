/*
 * Each physics step tests a box offset from this object, rotated by its z angle, against a layer
 * mask and logs any hit. Holding the right arrow rotates the object.
 */
using UnityEngine;

public class OverlapTestScript : MonoBehaviour
{
    bool hitted;
    public Vector3 downBoxSize;
    public Vector3 downBoxOffsetOfCarBody;
    public LayerMask hitFromDownLayer;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        // The Vector3 offset and size convert to Vector2, so their z is dropped.
        hitted = Physics2D.OverlapBox(transform.position + downBoxOffsetOfCarBody
            , downBoxSize
            , transform.eulerAngles.z
            , hitFromDownLayer);

        if (hitted)
        {
            Debug.Log("hitted");
        }


        if (Input.GetKey(KeyCode.RightArrow))
        {
            // 50 degrees per second; at a 0.02 s step that is 1 degree per step.
            transform.Rotate(0f, 0f, 50f * Time.fixedDeltaTime);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // The gizmo box is drawn without the object's rotation.
        Gizmos.DrawWireCube(transform.position + downBoxOffsetOfCarBody, downBoxSize);
    }
}
