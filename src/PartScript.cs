using UnityEngine;

/// <summary>
/// Data for one track piece: the layer the next part is parented under, and candidate next parts
/// for each difficulty level, indexed by CurrentGDL - 1.
/// </summary>
public class PartScript : MonoBehaviour
{
    //part names
    public string partName = "part";
    
    //part scripts
    public string parentLayerName;

    //part objects
    public Transform SafeZone;
    
    //part diffclty level
    public GameDifficultyLevelScript[] GameDifficultyLevels_GDL = new GameDifficultyLevelScript[LevelCreator.GDLNumber_GameDifficultyLevelsNumber];
    
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
