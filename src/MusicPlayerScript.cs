using UnityEngine;

public class MusicPlayerScript : MonoBehaviour
{
    private AudioSource gameplayMusicAudioSource;

    public AudioClip[] GameMusics;
    public float[] musicClipVolumes;

    public AudioClip mainMenuMusic1;
    public AudioClip winMusic;
    public float volumeOfWinMusic = 1f;

    [HideInInspector]
    public static MusicPlayerScript instance = null;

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
        if (AudioManager.musicOn)
        {
            instance.gameplayMusicAudioSource.Play();
        }
        else
        {
            instance.gameplayMusicAudioSource.Stop();
        }
    }
    /// <summary>
    /// Keeps the menu music going when it already plays, so moving between menus does not restart it.
    /// The start-up scene starts it before the options are read, so music saved off stops it here.
    /// </summary>
    public static void PlayMainMenuMusic1()
    {
        AudioSource source = instance.gameplayMusicAudioSource;
        if (source.clip == instance.mainMenuMusic1 && source.isPlaying && AudioManager.musicOn)
        {
            return;
        }
        source.clip = instance.mainMenuMusic1;
        source.volume = 1f;
        source.loop = true;
        PlayMusic();
    }
    /// <summary>
    /// Stage IDs start at 1, so stage 1 plays GameMusics[0].
    /// </summary>
    public static void PlayGameplayMusic(int stageID)
    {
        instance.gameplayMusicAudioSource.clip = instance.GameMusics[stageID - 1];
        SetMusicVolume(instance.musicClipVolumes[stageID - 1]);
        PlayMusic();
    }
    public static void PlayThisMusicClipSound(AudioClip clip)
    {
        instance.gameplayMusicAudioSource.clip = clip;
        PlayMusic();
    }
    public static void SetLoopState(bool loop)
    {
        instance.gameplayMusicAudioSource.loop = loop;
    }
    public static void ChangePitch(float pitch)
    {
        instance.gameplayMusicAudioSource.pitch = pitch;
    }
    public static void AddToPitch(float amount)
    {
        instance.gameplayMusicAudioSource.pitch += amount;
    }
    public static void SetMusicVolume(float volume)
    {
        instance.gameplayMusicAudioSource.volume = volume;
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
