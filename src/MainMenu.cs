/*
 * The menu object registers itself as Instance on Awake, and Exit quits the application.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void Exit()
    {
        Application.Quit();
    }
}
