/*
 * The static Play methods pass one of the instance's clip fields to PlayThisSFXClipSound, which
 * plays it on the kept object's AudioSource. Calls made before the first Start, or after the kept
 * object is gone, do nothing.
 */
using UnityEngine;

/// <summary>
/// Persistent sound-effects player; later copies destroy themselves. Effects play only while
/// AudioManager.sfxOn, and not at all before the first instance has started.
/// </summary>
public class SFX : MonoBehaviour {
    public static SFX instance = null;

    private AudioSource sfxAudioSource;

    public AudioClip clickSFX;
    public AudioClip playButtonSFX;
    public AudioClip startButtonSFX;
    public AudioClip coinCollectSFX;
    public AudioClip NitroCollectSFX;
    public AudioClip fuelCollectSFX;

    void Start() {
        if (instance == null) {
            instance = this;
            // Only the kept copy looks up its AudioSource, and PlayThisSFXClipSound uses that
            // source, so the first SFX object must carry one.
            sfxAudioSource = GetComponent<AudioSource>();
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }

    public static void PlayClickSound() {
        if (instance != null) PlayThisSFXClipSound(instance.clickSFX);
    }

    public static void PlayPlayButtonSound() {
        if (instance != null) PlayThisSFXClipSound(instance.playButtonSFX);
    }

    public static void PlayStartButtonSound() {
        if (instance != null) PlayThisSFXClipSound(instance.startButtonSFX);
    }

    public static void PlayThisSFXClipSound(AudioClip clip) {
        if (instance == null || clip == null || !AudioManager.sfxOn) {
            return;
        }
        // PlayOneShot lets effects overlap on the one source without replacing its clip.
        instance.sfxAudioSource.PlayOneShot(clip);
    }
}
