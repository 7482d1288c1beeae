/*
 * Mission selection button. Start shows the lock image and disables the button while isLock is
 * true. A click plays a click sound, stops and destroys the music player, then loads the mission
 * scene by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButtonScript : MonoBehaviour
{
    public MissionsMenuScript missionsMenuScr;
    public int missionButtonID = 1;
    public string missionName;
    public string missionSceneNameToLoad;
    /// <summary>
    /// Starts as true and is read only by SetForLock.
    /// </summary>
    private bool isLock = true;
    public GameObject lockImageObject;

    Button missionBtnComponent;
    // Use this for initialization
    void Start()
    {
        missionBtnComponent = this.gameObject.GetComponent<Button>();
        SetForLock();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SetForLock()
    {
        if (!isLock)
        {
            lockImageObject.SetActive(false);
            missionBtnComponent.interactable = true;
        }
        else
        {
            lockImageObject.SetActive(true);
            missionBtnComponent.interactable = false;
        }
    }

    public void OnMissionButtonClick()
    {
        SFX.PlayClickSound();
        // Music is stopped before its object is destroyed, and both happen before the scene load
        // starts.
        MusicPlayerScript.StopMusic();
        MusicPlayerScript.DestroyThisObject();
        GeneralScript.loadScriptInstance.LoadGameSceneByName(missionSceneNameToLoad);
    }
}
