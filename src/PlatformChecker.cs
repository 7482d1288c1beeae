/*
 * Static helpers that compare the running platform reported by Application with fixed values, so
 * callers can branch per platform without an instance.
 */
using UnityEngine;

public class PlatformChecker : MonoBehaviour {

	public static bool IsAndroid() {
		return Application.platform == RuntimePlatform.Android;
	}


	public static bool IsIOS() {
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static bool IsWindows() {
		return Application.platform == RuntimePlatform.WindowsPlayer;
	}

	public static bool isWebPlayer(){
		return Application.isWebPlayer;
	}
	
	public static bool IsWindowsEditor() {
		return Application.platform == RuntimePlatform.WindowsEditor;
	}
}
