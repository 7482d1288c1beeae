/*
 * Holds a car's editor-assigned parts and gives the offset from its bottom reference point back to
 * its origin, which GameSceneManagement adds to a stage's start point.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
    public Transform carTransform;
    public Transform downPointOFWTransform;
    Vector2 deltaOfCenterAndDown;

    public PlayerScript carPlayerScript;
    public OnGameResourcesManagement carOnGameResourcesManagement;

    public AudioSource[] carAudioSources;
    //0 Onjin
    //1 Turbo
    //2 TurboHighFrequency
    //3 EngineStarter
    //4 EngineStop

    public SpriteRenderer bodySpriteRenderer;
    public SpriteRenderer wheelLeftSpriteRenderer;
    public SpriteRenderer wheelRightSpriteRenderer;
    public SpriteRenderer ringLeftSpriteRenderer;
    public SpriteRenderer ringRightSpriteRenderer;

    /// <summary>
    /// Negates the bottom point's local position, so a point at (0.5, -1.2) yields (-0.5, 1.2).
    /// </summary>
    public Vector2 getDeltaOfCenterAndDown() {
        deltaOfCenterAndDown.x = -1 * downPointOFWTransform.localPosition.x;
        deltaOfCenterAndDown.y = -1 * downPointOFWTransform.localPosition.y;
        return deltaOfCenterAndDown;
    }
}
