using UnityEngine;

public class GameplayMusicPlayerScript : MonoBehaviour
{
    private AudioSource gameplayMusicAudioSource;

    public AudioClip[] GameMusics;
    public float[] musicClipVolumes;

    [HideInInspector]
    public static GameplayMusicPlayerScript instance = null;

    // Use this for initialization
    void Start()
    {
        // Only the first instance finds its AudioSource, starts playing and persists across
        // scenes. Later copies destroy themselves.
        if (instance == null)
        {
            instance = this;
            gameplayMusicAudioSource = GetComponent<AudioSource>();
            PlayMusic();
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void PlayMusic()
    {
    }
    /// <summary>
    /// Reads the source from the kept instance, so instance must be set before this is called.
    /// </summary>
    public static void StopMusic()
    {
        AudioManager.StopClip(instance.gameplayMusicAudioSource);
    }
    public static void DestroyThisObject()
    {
        // Does nothing when no instance exists.
        if(instance!=null)Destroy(instance.gameObject);
    }
}
