/*
 * One script serves both the sound and the music toggle, picking its role by GameObject name.
 * Start copies the stored AudioManager flag into the off overlay. A click flips the flag, shows or
 * hides the overlay, stops or restarts menu music, then saves the options.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	public GameObject musicOff;
	public GameObject sfxOff;
	public bool soundOn = true;

	void Start () {
		if (gameObject.name == "Sound Button") {
			soundOn = AudioManager.sfxOn;
			sfxOff.SetActive(!soundOn);
		}else if(gameObject.name=="Music Button"){
			soundOn = AudioManager.musicOn;
			musicOff.SetActive(!soundOn);
		}
	}

	/// <summary>
	/// On an object with neither name, only soundOn flips, but the options are still written.
	/// </summary>
	public void changeOffSound(){
		if (soundOn == true) {
			soundOn = false;
			if (gameObject.name == "Sound Button") {
				sfxOff.SetActive (!soundOn);
				AudioManager.sfxOn = false;
			} else if (gameObject.name == "Music Button") {
				musicOff.SetActive (!soundOn);
				AudioManager.musicOn = false;
				MusicPlayerScript.StopMusic ();
			}
		} else {
			soundOn = true;
			if (gameObject.name == "Sound Button") {
				sfxOff.SetActive (!soundOn);
				AudioManager.sfxOn = true;
			} else if (gameObject.name == "Music Button") {
				musicOff.SetActive (!soundOn);
				AudioManager.musicOn = true;
				MusicPlayerScript.PlayMainMenuMusic1 ();
			}
		}
		WriteOptionSaveForAudio ();
	}


	public void WriteOptionSaveForAudio(){
		OptionsSave optionsSaveLocal = OptionsStorageManager.optionsSave;
		optionsSaveLocal.musicOn = AudioManager.musicOn;
		optionsSaveLocal.sfxOn = AudioManager.sfxOn;
		OptionsStorageManager.WriteOptionsData (optionsSaveLocal);
		// A file error during the write sets the options retry flag before the shared error check
		// runs.
		if (FileManager.isException == true || FileManager.closingFileException == true) {
			GeneralScript.saveOptionsInErrorRetry = true;
		}
		GeneralScript.instance.CheckWriteErrorForMessage();
	}


}
