using UnityEngine;

public class MissionsMenuScript : MonoBehaviour
{
    public int stageNumber = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns to the stages scene through the shared loader instance.
    /// </summary>
    public void OnBackButtonClick()
    {
        GeneralScript.loadScriptInstance.LoadStagesScene();
    }

}
