/*
 * Persistent audio component. The first instance becomes the static instance and survives scene
 * loads; effects play on efxSource and looped background music on musicSource. Effect calls check
 * the stored sound flag first, and the global mute uses AudioListener.volume, which also silences
 * music.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioSource efxSource;
    public AudioSource musicSource;

    /// <summary>
    /// Set by the first Awake; later copies destroy their GameObject.
    /// </summary>
    public static SoundManager instance = null;
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    public AudioClip ButtonClickSound;
    public AudioClip BGMusic;
    public AudioClip DestructionObjectSounds;
    public AudioClip TreasureSound;
    public AudioClip SPTreasureSound;
    public AudioClip WinningSound;
    public AudioClip LosingSound;

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Destroy takes effect at frame end, so a duplicate still reaches this line and the sound
        // check below.
        DontDestroyOnLoad(gameObject);

        // Applies a stored mute at startup; when sound is on, the volume is left as it is.
        if (!PlayerPrefsManager.IsSoundOn())
        {
            ToggleSoundSettings(false);
        }
    }

    public void PlayButtonClickAudio()
    {
        if (PlayerPrefsManager.IsSoundOn())
        {
            Debug.Log("Sound Should Play");
            PlaySingle(ButtonClickSound);
        }

        else if (!PlayerPrefsManager.IsSoundOn())
        {
            Debug.Log("Sound is Set Off");

        }

        else { Debug.Log("SOME OTHER PROBELMS"); }
    }

    /// <summary>
    /// Toggles the sound
    /// </summary>
    /// <param name="on"></param>

    public void ToggleSoundSettings(bool on)
    {
        if (on)
        {
            AudioListener.volume = 1;
        }

        else
        {
            AudioListener.volume = 0;
        }
    }

    public void PlaySingle(AudioClip clip)
    {
        if (PlayerPrefsManager.IsSoundOn())
        {
            // Assigning the clip and calling Play replaces any effect already playing on
            // efxSource, so only one effect sounds at a time.
            efxSource.clip = clip;
            efxSource.Play();
        }
        else
        {
            Debug.Log("Sound is Set Off");
        }

    }

    public void RandomizeSfx(params AudioClip[] clips)
    {
        if (PlayerPrefsManager.IsSoundOn())
        {
            int randomIndex = Random.Range(0, clips.Length);

            // The random pitch stays set on efxSource and therefore also applies to later
            // PlaySingle calls.
            efxSource.pitch = Random.Range(lowPitchRange, highPitchRange);
            // The index runs from 0 to clips.Length-1 because integer Random.Range excludes its
            // upper bound.
            efxSource.clip = clips[randomIndex];
            efxSource.Play();
        }
        else
        {
            Debug.Log("Sound is Set Off");
        }

    }

    /// <summary>
    ///  Starts a BG Music
    /// </summary>
    /// <param name="on"></param>

    public void PlayMusic(bool on)
    {
        // Music plays only when on is true, the stored music flag is set and BGMusic is assigned;
        // otherwise musicSource stops.
        if (on && PlayerPrefsManager.IsMusicOn() && BGMusic != null)
        {
            musicSource.clip = BGMusic;

            musicSource.loop = true;

            musicSource.Play();
        }
        else
        {
            musicSource.Stop();
        }
    }
}
