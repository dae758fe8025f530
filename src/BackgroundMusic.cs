using UnityEngine;

/// <summary>
/// Plays the music in every scene. Kept across scene loads; a second copy destroys itself.
/// </summary>
public class BackgroundMusic : MonoBehaviour
{
    public static BackgroundMusic Instance { get; private set; }

    public AudioSource audio;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlayMusic()
    {
        audio.Play();
    }

    public void StopMusic()
    {
        audio.Stop();
    }
}
