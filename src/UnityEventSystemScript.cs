/*
 * Keeps one persistent copy of this object. The first instance survives scene loads, and any later
 * copy destroys its own GameObject in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityEventSystemScript : MonoBehaviour
{
    static public UnityEventSystemScript instance = null;

    // Use this for initialization
    void Start()
    {

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    
}
