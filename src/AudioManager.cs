using UnityEngine;

/// <summary>
/// Shared sound switches (set from the options) and the global pause of all audio.
/// </summary>
public static class AudioManager {
    public static bool musicOn = true;
    public static bool sfxOn = true;

    public static void PauseAudioSystem() {
        AudioListener.pause = true;
    }

    public static void ResumeAudioSystem() {
        AudioListener.pause = false;
    }

    public static void StopClip(AudioSource source) {
        source.Stop();
    }
}
