/*
 * Holds references to a slider, two buttons and a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSliderScript : MonoBehaviour
{
    
   public Slider mySlider;
   public Button levelUpBtn;
   public Button levelDownBtn;
   public Text upgradeLabelText;

}
