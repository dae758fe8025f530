using System;
using System.IO;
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
        // What the last test left running, such as delayed calls, plays out first.
        Play("wait 2");
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        Invitations.pending.Clear();
    }

    protected static void Play(string commands)
    {
        foreach (var line in commands.Split('\n'))
        {
            Commands.Run(line.Trim());
        }
    }

    // What the game logs while the commands run.
    protected static string Log(string commands)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
}
