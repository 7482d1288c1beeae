using UnityEngine;

/// <summary>
/// Only logs a message at start and holds no gameplay logic.
/// </summary>
public class MainScriptOfGameplay : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.Log("before start of main");
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
