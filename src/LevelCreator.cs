/*
 * Builds an endless track from three live parts: lastPart, the current part, and newPart ahead of
 * it. When the player's x reaches the StartPosition child of newPart, the oldest part is destroyed
 * and the parts shift back one slot. A new part is then picked at random from the current part's
 * lists for the active difficulty level and placed to its right. The difficulty level and its
 * score thresholds are static, so they are shared by every instance and survive scene reloads,
 * though Start resets them.
 */
using UnityEngine;

public class LevelCreator : MonoBehaviour
{
    private const string nPStartPositionName = "StartPosition";

    /// <summary>
    /// Only the first LevelCreator to run Start is stored here; later ones leave it unchanged.
    /// </summary>
    public static LevelCreator instance; //make avaible to all class

    public string playerObjectTag = "Player";

    public GameObject lastPart;
    public GameObject newPart;
    private GameObject currentPart;
    private Vector3 nPStartPosition;
    private PartScript currentPPartScript;

    private GameObject Player;
    private Vector3 playerPosition;

    public static int GDLNumber_GameDifficultyLevelsNumber = 5;
    public float[] GDLEndScore = new float[GDLNumber_GameDifficultyLevelsNumber];
    /// <summary>
    /// The difficulty level is 1-based: level n reads threshold and list index n - 1.
    /// </summary>
    public static int CurrentGDL = 1;
    /// <summary>
    /// Static copy of the thresholds set in the Inspector, filled in Start so the static increase
    /// path can reach them.
    /// </summary>
    public static float[] GDLEndScoreStatic = new float[GDLNumber_GameDifficultyLevelsNumber];

    //new part container Vars
    private int randomNewPartNumber;
    private FriendPartsScript randomFriendPartsScript;

    //first time
    int notFirstPart;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        CurrentGDL = 1;
        // GDLEndScore needs at least GDLNumber_GameDifficultyLevelsNumber entries, or this copy
        // throws.
        for (int i = 0; i < GDLNumber_GameDifficultyLevelsNumber; i++)
        {
            GDLEndScoreStatic[i] = GDLEndScore[i];
        }

        Player = GameObject.FindGameObjectWithTag(playerObjectTag);
        playerPosition = Player.transform.position;

        GenerateNewPart();
    }
    void Update()
    {
        playerPosition = Player.transform.position;
        if (playerPosition.x >= nPStartPosition.x)
        {
            // The check only runs when a part is generated, so the level rises by at most one per
            // part. Example: at level 2 the threshold is GDLEndScoreStatic[1]; reaching it gives
            // level 3, and the level stops at 5.
            if (CurrentGDL < GDLNumber_GameDifficultyLevelsNumber && ScoreManagement.instance.GetNewScoreInt() >= GDLEndScoreStatic[CurrentGDL - 1]) increaseCurrentGDL();
            GenerateNewPart();
        }
    }


    private GameObject SelectRandomPart()
    {
        int currentGameDifficultyLevelIndex = CurrentGDL;
        int randomFriendPartsScriptIndexFromFriendPDLs = 0;
        int count = currentPPartScript.GameDifficultyLevels_GDL[currentGameDifficultyLevelIndex - 1].FriendPDLs.Length;
        // With zero or one list the index stays 0. Random.Range with int bounds excludes the upper
        // bound, so a count of 3 picks 0 to 2.
        if (count > 1)
        {
            randomFriendPartsScriptIndexFromFriendPDLs = Random.Range(
                0
                , count);
        }

        randomFriendPartsScript = currentPPartScript.GameDifficultyLevels_GDL[currentGameDifficultyLevelIndex - 1].FriendPDLs[randomFriendPartsScriptIndexFromFriendPDLs];

        // This index is reused in GenerateNewPart to read friendPartsDX, so friendParts and
        // friendPartsDX must line up.
        randomNewPartNumber = Random.Range(0, randomFriendPartsScript.friendParts.Length);

        return randomFriendPartsScript.friendParts[randomNewPartNumber];
    }
    private void GenerateNewPart()
    {
        //destroy old part
        if (notFirstPart != 0)
        {
            Destroy(lastPart);
            lastPart = currentPart;
        }
        notFirstPart = 1;

        //make ready
        currentPart = newPart;
        currentPPartScript = currentPart.GetComponent<PartScript>();
        

        //generate new part
        GameObject randomNewPart = SelectRandomPart();
        // The parent layer is looked up by name in the scene on every spawn.
        newPart = Instantiate(randomNewPart, GameObject.Find(currentPPartScript.parentLayerName).transform);

        // New x is the current part's x plus the chosen part's offset, for example 10 + 25 = 35.
        // The y is copied from the current part, and z stays as instantiated.
        float tempX = currentPart.transform.position.x + randomFriendPartsScript.friendPartsDX[randomNewPartNumber];
        float tempY = currentPart.transform.position.y;
        newPart.transform.position = new Vector3(tempX, tempY, newPart.transform.position.z);


        // This is the next trigger point that Update compares the player's x against.
        nPStartPosition = newPart.transform.FindChild(nPStartPositionName).position;

    }
    
    /// <summary>
    /// It is static, so it can be called without an instance. It changes only the shared level and
    /// does no bounds check of its own.
    /// </summary>
    public static void increaseCurrentGDL()
    {
        CurrentGDL++;
    }

}
