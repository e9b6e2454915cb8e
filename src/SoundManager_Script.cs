using UnityEngine;

/// <summary>
/// The sound manager that lives on from the menu scene: music on one source, effects on another,
/// and the AudioListener on its object.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public AudioClip gpSound;
    public AudioClip levelFail;
    public AudioClip levelComplete;
    public AudioClip buttonClick;
    public AudioSource musicSource;
    public AudioSource effectsSource;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void playMusic_Sound(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void gp_Sound_Stop()
    {
        musicSource.Pause();
    }

    public void gp_Sound_Resume()
    {
        musicSource.UnPause();
    }

    public void buttonClickSound()
    {
        effectsSource.PlayOneShot(buttonClick);
    }

    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        effectsSource.clip = clip;
        effectsSource.Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        effectsSource.Stop();
    }
}
