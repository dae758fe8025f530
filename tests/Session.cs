using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's commands as a player types them. The engine is one for the whole run, as in
/// the game, so each test begins by loading its scene.
/// </summary>
public abstract class Session
{
    static Session()
    {
        Scenes.Start();
    }

    protected Session()
    {
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
    }

    protected static void Play(string commands)
    {
        foreach (var line in commands.Split('\n'))
        {
            Commands.Run(line.Trim());
        }
    }

    protected static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
}
