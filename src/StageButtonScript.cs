/*
 * Stage selection button driven by saved data for its 1-based ID. An unlocked stage hides the lock
 * and price, shows an off banner for IDs 11 to 14 until the max score is reached, and shows an
 * award at max. Except for ID stagesNumber + 1, it also shows the percent progress as text and on
 * a slider. A locked stage shows the lock image and the price panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageButtonScript : MonoBehaviour
{
    public int stageButtonID;
    public string stageName;
    public string stageSceneNameToLoad;
    private bool isLock = true;
    public GameObject lockImageObject;

    Button stageBtnComponent;

    public GameObject buttonPricePanel;
    public GameObject offBannerGO;
    public Text buttonPriceText;
    public int buyCoinValue;

    public float levelMaxScore = 5000f;
    float levelBestScore;
    public Text scorePText;

    public GameObject awardImageObject;

    public Slider myProgressSlider;
    public GameObject maxDistanceGO;

    // Use this for initialization
    void Start()
    {
        stageBtnComponent = this.gameObject.GetComponent<Button>();
        // The price text is filled whether or not the stage is locked.
        buttonPriceText.text = string.Empty + buyCoinValue;
        SetForLock();
    }

    void SetForLock()
    {
        // stageButtonID is 1-based, so ID 1 reads stagesList[0].
        isLock = GameStorageManager.gameSave.stagesList[stageButtonID - 1].isLock;
        if (!isLock)
        {
            lockImageObject.SetActive(false);
            buttonPricePanel.SetActive(false);
            offBannerGO.SetActive(false);
            if (stageButtonID == 11 || stageButtonID == 12 || stageButtonID == 13 || stageButtonID == 14)
            {
                offBannerGO.SetActive(true);
            }

            levelBestScore = GameStorageManager.gameSave.stagesList[stageButtonID - 1].stageBestScore;

            if (levelBestScore >= levelMaxScore)
            {
                // The clamp keeps progress at no more than 100 percent.
                levelBestScore = levelMaxScore;
                awardImageObject.SetActive(true);

                if (stageButtonID == 11 || stageButtonID == 12 || stageButtonID == 13 || stageButtonID == 14)
                {
                    offBannerGO.SetActive(false);
                }
            }

            // The button whose ID is one past stagesNumber never shows score text or a slider.
            if (stageButtonID != GameStorageManager.stagesNumber + 1)
            {
                scorePText.gameObject.SetActive(true);

                float progressPercent = ((levelBestScore) / levelMaxScore) * 100f;
                // Forcing 99.x down to 99 stops Ceil from showing 100 early. For example, 4975 of
                // 5000 is 99.5, which shows 99 %, so 100 % appears only at the max. Small values
                // round up, so 0.2 shows 1 %.
                if (Mathf.Floor(progressPercent) == 99f) progressPercent = 99f;

                scorePText.text = string.Empty + (int)(Mathf.Ceil(progressPercent)) + " %";
                myProgressSlider.gameObject.SetActive(true);
                myProgressSlider.value = progressPercent / 100f;
                maxDistanceGO.SetActive(true);
            }
            
        }
        else
        {
	        // This branch leaves the award, score, slider and banner objects in whatever state the
	        // scene gave them.
	        lockImageObject.SetActive(true);
            buttonPricePanel.SetActive(true);
        }
    }

    
}
