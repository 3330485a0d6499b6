// The console player: does the engine player's part and no more. It registers one builder per scene, loads the
// first scene, runs frames, takes typed commands (one a line) as touches and key presses, and prints what would be
// on screen. `dotnet run --project player [-- --data FOLDER]`.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Settings settings = Settings.Load(args);
        Debug.sink = (type, text) => { if (type == LogType.Log || type == LogType.Warning) Console.WriteLine(text); };
        GameHost.Start(settings);
        Console.WriteLine("data folder: " + settings.dataFolder);
        var commands = new Commands(Console.Out);
        commands.printErrors();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (!commands.Run(line)) break;
        }
        if (!Engine.quitRequested) Application.Quit();
        return 0;
    }
}
