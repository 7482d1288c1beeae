using UnityEngine;

/// <summary>
/// Groups of candidate next parts for one difficulty level. LevelCreator picks one group at random.
/// </summary>
public class GameDifficultyLevelScript : MonoBehaviour
{
    public FriendPartsScript[] FriendPDLs;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
