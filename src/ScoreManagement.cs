using UnityEngine;
using UnityEngine.UI;

public class ScoreManagement : MonoBehaviour {
    public static ScoreManagement instance; //for outer use

    //scores and score calculation parameters
    public float reactScoreDelta = 8; //reaction of f(scoreDelta),any changes in scoreDelta which cross reactScoreDelta, affects to score
    float scoreDelta;
    float score; //new score in one round, shown in game --> newScore --> score
    float newScore;
    float lastScore; //former score which must be save or update
    public float taghsimKonandeDxForScore = 5; //to score consider calculation, division to dxFloat to INT32 number

    //get player statistic
    public string playerGameObjectTag = "Player";
    GameObject playerGameObject;
    PlayerScript playerScript;

    void Start() {
        if (instance == null) {
            instance = this;
        }

        //getting playerGameObject and playerBrain Script from Tag
        playerGameObject = GameObject.FindGameObjectWithTag(playerGameObjectTag);
        playerScript = playerGameObject.GetComponent<PlayerScript>();
        selectedStageIndex = GeneralScript.gameManagementInstance.selectedStageID - 1;
        scoreBestUIText.text = string.Empty + GameStorageManager.gameSave.stagesList[selectedStageIndex].stageBestScore + " m";
    }

    //show score on user interface
    public int levelMaxScore = 5000;
    public Text scoreUIText;
    public Text scoreBestUIText;

    void Update() {
        // Distance is floored to whole units, e.g. dx 123 with divisor 5 gives 24.
        newScore = Mathf.Floor(playerScript.getDX() / taghsimKonandeDxForScore);
        if (newScore > levelMaxScore) {
            newScore = levelMaxScore;
        }

        // The shown score only increases, so backing up never lowers it.
        if (newScore > score) {
            score = newScore;
        }

        scoreUIText.text = string.Empty + score + " m";
    }

    void OnGUI() {
    }

    int selectedStageIndex;


    public int GetNewScoreInt() {
        return (int)score;
    }

    //for save score on end of each round
    public GameSave GetGameSaveWithNewScores() {
        // The best score only rises; the last score is always this round's score.
        int tempBestScore = GameStorageManager.gameSave.stagesList[selectedStageIndex].stageBestScore;

        if (score > tempBestScore)
            tempBestScore = (int)score;

        int tempLastScore = (int)score;

        //bedast avordan score haye jadid dar yek new_GameSave
        // Aliases the shared save, so the stored scores change in memory before any write.
        GameSave new_GameSave = GameStorageManager.gameSave;
        new_GameSave.stagesList[selectedStageIndex].stageBestScore = tempBestScore;
        new_GameSave.stagesList[selectedStageIndex].stageLastScore = tempLastScore;

        return new_GameSave;
    }
}
