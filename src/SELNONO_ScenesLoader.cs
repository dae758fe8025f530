using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes for the other scripts, showing the loading screen when asked. Kept across scene
/// loads; a second copy destroys itself.
/// </summary>
public class SELNONO_ScenesLoader : MonoBehaviour
{
    public static SELNONO_ScenesLoader Instance { get; private set; }

    public GameObject loading_screen;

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

    public void Load_Scene(string scene, bool show_loading)
    {
        StartCoroutine(Loading(scene, show_loading));
    }

    IEnumerator Loading(string scene, bool show_loading)
    {
        // The loading screen is up for a frame before the load and goes once the scene is there.
        loading_screen.SetActive(show_loading);
        yield return null;
        SceneManager.LoadScene(scene);
        yield return null;
        loading_screen.SetActive(false);
    }
}
