/*
 * Holds the game's audio sources and the saved sound pref, where 0 means on and 1 means off. Start
 * gathers the AudioSources present at that point and applies the pref. SoundOn and SoundOff enable
 * or disable that set, mute or unmute all audio, and swap the two toggle objects. Update keeps
 * menu music or zombie sounds going, depending on the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SoundManager : MonoBehaviour
{

    private static SoundManager Instance;//Single Instance Of The Class
    public static SoundManager instance
    {
        get
        {
            return Instance;
        }
    }
    public AudioSource MusicAudioSource;
    public AudioSource SoundAudioSource;
    public AudioSource ButtonAudioSource;
    public AudioSource ZombieAudioSource;
    public AudioSource PlayerAudioSource;
    public GameObject soundOn;
    public GameObject soundOff;
    public AudioSource[] soundAd;
    public AudioClip endLaugh;
    public AudioClip[] zombieSounds;
    public AudioSource evilLaughSource;
    void Awake()
    {
        Instance = this; //Creating Reference Of This Class...
    }
    // Use this for initialization
    void Start()
    {
        // Sources created after this call are not in the list, so the toggles do not reach them.
        soundAd = FindObjectsOfType<AudioSource>();
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            if (soundOn != null)
            {
                SoundOn();
            }
        }
        else
        {
            if (soundOff != null)
            {
                SoundOff();
            }
        }
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (!MusicAudioSource.isPlaying && PlayerPrefs.GetInt("sound") == 0)
            {
                MusicAudioSource.Play();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // In build index 1, a zombie clip starts whenever the music source is idle and sound
            // is on. PlayZombieSound skips if one is already playing.
            if (!MusicAudioSource.isPlaying && PlayerPrefs.GetInt("sound") == 0)
            {
               PlayZombieSound();
            }
        }
        
    }

    public void PlayZombieSound()
    {
        if (!ZombieAudioSource.isPlaying)
		{
			ZombieAudioSource.clip = zombieSounds [Random.Range (0, zombieSounds.Length)];
			ZombieAudioSource.Play ();
		}
    }
    public void SoundOn()
    {
        for (int a = 0; a < soundAd.Length; a++)
        {
            soundAd[a].enabled = true;
        }
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("sound", 0);
        soundOn.SetActive(false);
        soundOff.SetActive(true);
    }

    public void SoundOff()
    {
        for (int a = 0; a < soundAd.Length; a++)
        {
            soundAd[a].enabled = false;
        }
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("sound", 1);
        soundOn.SetActive(true);
        soundOff.SetActive(false);
    }
	public void PlayerRunning(float value)
	{
		// Only exactly 1 starts the footsteps, and they keep playing until a different value stops
		// them.
		if(value == 1f)
		{
			if(!PlayerAudioSource.isPlaying)
				PlayerAudioSource.Play();
		}
		else
		{
			PlayerAudioSource.Stop();
		}
	}
    public void evilLaugh()
    {
        // PlayOneShot lets repeated laughs overlap instead of restarting.
        evilLaughSource.PlayOneShot(endLaugh);
    }



}
