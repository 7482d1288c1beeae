/*
 * Creates an endless track the same way as LevelCreator, but with one flat list of neighbour parts
 * on each part and no difficulty levels. When the player's x reaches the StartPosition of the part
 * ahead, the oldest part is destroyed and the slots shift. A random neighbour of the current part
 * is then instantiated with its own x and y offsets.
 */
using UnityEngine;

public class LevelCreatorV1Simple : MonoBehaviour
{
    private const string nPStartPositionName = "StartPosition";

    /// <summary>
    /// Only the first instance to run Start is stored here.
    /// </summary>
    public static LevelCreatorV1Simple levelCreartor; //make avaible to all class

    public string playerObjectTag = "Player";

    public GameObject lastPart;
    public GameObject newPart;
    private GameObject currentPart;
    private GameObject Player;
    private Vector3 playerPosition;

    private Vector3 nPStartPosition;
    private PartScriptV1Simple currentPPartScript;

    //first time
    int notFirstPart;

    //new part container Vars
    private int randomNewPartNumber;
    
    void Start()
    {
        if (levelCreartor == null)
        {
            levelCreartor = this;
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
            GenerateNewPart();
        }
    }
    
    private int SelectRandomPart()
    {
        // This local shadows the field of the same name; the caller stores the returned value in
        // the field.
        int randomNewPartNumber = Random.Range(0, currentPPartScript.friendParts.Length);
        return randomNewPartNumber;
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
        currentPPartScript = currentPart.GetComponent<PartScriptV1Simple>();

        //find random new part index
        randomNewPartNumber = SelectRandomPart();

        //generate new part
        newPart = Instantiate(currentPPartScript.friendParts[randomNewPartNumber], GameObject.Find(currentPPartScript.parentLayerName).transform);

        // The same index reads friendParts, friendPartsDX and friendPartsDY, so all three arrays
        // must be at least as long as friendParts. Example: current at (10, 2) with DX 20 and DY
        // -1 gives (30, 1).
        float tempX = currentPart.transform.position.x + currentPPartScript.friendPartsDX[randomNewPartNumber];
        float tempY = currentPart.transform.position.y + currentPPartScript.friendPartsDY[randomNewPartNumber];
        newPart.transform.position = new Vector3(tempX, tempY, newPart.transform.position.z);
       
        // Sets the x the player must reach to trigger the next spawn.
        nPStartPosition = newPart.transform.FindChild(nPStartPositionName).position;

    }
}
