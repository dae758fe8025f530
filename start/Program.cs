// The start: it plays the engine's part. It builds the first scene, then reads commands from standard
// input, one a line, and prints the game's log as it runs.
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Start();
Console.WriteLine(Commands.help);
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    // As in the engine, an exception is printed and the game goes on.
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.Error.WriteLine("Exception: " + (e.InnerException ?? e).Message);
    }
}
