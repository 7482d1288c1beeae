/*
 * Button target that starts the main-menu load, including its data reads, through LoadScript.
 */
using UnityEngine;

public class StartUpScript : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
        
    }

    public void LoadMainMenu()
    {
        GeneralScript.loadScriptInstance.LoadMainMenuScene();
    }
}
