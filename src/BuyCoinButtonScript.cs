using UnityEngine;

/// <summary>
/// Plain data for a market button; both values are set per button in the editor.
/// </summary>
public class BuyCoinButtonScript : MonoBehaviour {
    public int coinsValue; //customize in editor
    public int realPrice;  //customize in editor
}
