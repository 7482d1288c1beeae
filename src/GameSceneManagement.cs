/*
 * At scene start, spawns the selected car prefab under the "Game Layer" object so that its bottom
 * point sits on carStartPoint. It then publishes the new instance to GameManagement and caches the
 * stage's saved last score.
 */
using UnityEngine;

//dar har GameScene tarif shavand
public class GameSceneManagement : MonoBehaviour {
    public Transform carStartPoint; //customize this for every level in every game scene start point xAxis
    public Color dustColor;
    public Color dirtColor;
    public bool particleDustEnabled;
    public bool particleDirtEnabled;

    void Start() {
        Vector3 carInitialPosition;
        // Start point plus the prefab's bottom-to-origin offset; for example, a start x of 10 with
        // a bottom point at local x 0.5 gives 9.5.
        carInitialPosition.x = carStartPoint.position.x + GeneralScript.gameManagementInstance.selectedCarPrefab.GetComponent<CarScript>().getDeltaOfCenterAndDown().x;
        carInitialPosition.y = carStartPoint.position.y + GeneralScript.gameManagementInstance.selectedCarPrefab.GetComponent<CarScript>().getDeltaOfCenterAndDown().y;
        carInitialPosition.z = 0;

        Transform gameLayer_transform = GameObject.Find("Game Layer").transform;
        GameObject carGameObject = Instantiate(GeneralScript.gameManagementInstance.selectedCarPrefab, carInitialPosition,
            new Quaternion(), gameLayer_transform);
        GeneralScript.gameManagementInstance.selectedCarGameObject = carGameObject;

        // selectedStageID is 1-based, so ID 1 reads stagesList[0].
        GameStorageManager.realLastScore = GameStorageManager.gameSave.stagesList[GeneralScript.gameManagementInstance.selectedStageID - 1].stageLastScore;
    }
}
