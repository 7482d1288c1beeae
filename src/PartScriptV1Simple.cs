using UnityEngine;

/// <summary>
/// Data for one piece in the simple creator: the parent layer name and candidate next parts.
/// </summary>
public class PartScriptV1Simple : MonoBehaviour
{
    //part names
    public string partName = "part";
    
    //part scripts
    public string parentLayerName;
    //part objects
    public GameObject[] friendParts;
    /// <summary>
    /// DX and DY are read with the index drawn from friendParts, so keep all three arrays aligned.
    /// </summary>
    public float[] friendPartsDX;
    public float[] friendPartsDY;
    
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
