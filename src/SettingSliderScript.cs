/*
 * Plays the forward or back slide state by name on the Animator cached in Start.
 */
using UnityEngine;

public class SettingSliderScript : MonoBehaviour {

	private Animator settingSliderAnimator;

	void Start () {
		settingSliderAnimator = GetComponent<Animator>();
	}

	public void PlaySettingSliderAnimation(){
		settingSliderAnimator.Play ("Setting Slider Animation");
	}

	public void PlaySettingSliderBackAnimation(){
		settingSliderAnimator.Play ("Setting Slider Back Animation");
	}
}
