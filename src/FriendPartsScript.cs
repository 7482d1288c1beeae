using UnityEngine;

/// <summary>
/// friendPartsDX[i] is the x offset for friendParts[i], so DX needs an entry for every part.
/// </summary>
public class FriendPartsScript : MonoBehaviour
{
    public GameObject[] friendParts;
    
    public float[] friendPartsDX;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
