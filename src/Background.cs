using UnityEngine;

/// <summary>
/// Shows the background chosen by GlobalVariables.background_id: 0 shows none, N shows
/// backgrounds[N - 1].
/// </summary>
public class Background : MonoBehaviour
{
    public static Background instance { get; private set; }

    public GameObject[] backgrounds;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShowBackground();
    }

    public void ChangeBackground()
    {
        // Steps to the next background, and after the last one back to none.
        GlobalVariables.background_id = (GlobalVariables.background_id + 1) % (backgrounds.Length + 1);
        ShowBackground();
    }

    void ShowBackground()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].SetActive(i + 1 == GlobalVariables.background_id);
        }
    }
}
