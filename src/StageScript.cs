using UnityEngine;

/// <summary>
/// Holds a stage's ID and name. No behaviour runs here.
/// </summary>
public class StageScript : MonoBehaviour
{
    public int stageID;
    public string stageName;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


}
