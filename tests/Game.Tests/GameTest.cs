// What every test starts from: a fresh data folder, a fresh engine and fresh game-wide singletons, then the
// player's own start (its scene builders) where a test asks for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter output = new StringWriter();
    protected Commands player;

    /// <summary>
    /// The game's static fields, and the level and package servers' settings, as a new process has them: values,
    /// and null for objects and for the plain C#
    /// singletons (EventDispatcher, PopUpManager, the Facebook storages), which live as long as the process as on a
    /// device. Types with a static constructor of their own are left alone: reading them would run it.
    /// </summary>
    static readonly List<KeyValuePair<FieldInfo, object>> firstStatics = typeof(GlobalDataKeeper).Assembly.GetTypes()
        .Concat(new[] { typeof(Servers.LevelServer), typeof(Servers.PackageServer) })
        .Where(t => !t.IsGenericTypeDefinition && (t.TypeInitializer == null || t.Attributes.HasFlag(TypeAttributes.BeforeFieldInit)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.Name == "_instance" || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.FieldType.IsValueType || f.FieldType == typeof(string) ? f.GetValue(null) : null))
        .ToList();

    protected GameTest()
    {
        Debug.sink = (type, text) => { };
        // Each test is a new start of the game.
        foreach (var first in firstStatics) first.Key.SetValue(null, first.Value);
        Servers.StatServer.players.Clear();
        OnePF.OpenIAB.owned.Clear();
        OnePF.OpenIAB.requests.Clear();
        Engine.Reset(data);
    }

    /// <summary>Starts the game as the player does, on this test's data folder.</summary>
    protected void Start(Settings settings = null)
    {
        settings = settings ?? new Settings();
        settings.dataFolder = data;
        GameHost.Start(settings);
        player = new Commands(output);
    }

    /// <summary>Starts the game with the player's progress at levelToPlay (and the prefs set before), then waits.</summary>
    protected void BootOnLevel(int levelToPlay, int seconds = 3)
    {
        PlayerPrefs.SetInt("levelToPlay", levelToPlay);
        PlayerPrefs.Save();
        Start();
        Run("wait " + seconds);
    }

    /// <summary>
    /// Boots into level 1 laid out as rows of bubble type codes (-1 empty), as the level server's download leaves
    /// it; stars at 100, 900 and 5000 points.
    /// </summary>
    protected void Play(int shots, string colors, params string[] rows)
    {
        Directory.CreateDirectory(Path.Combine(data, "LevelsXml"));
        File.WriteAllText(Path.Combine(data, "LevelsXml", "Level_1.xml"), "<level><grid width=\"11\"><row>" + string.Join("</row><row>", rows)
            + "</row></grid><star points=\"100\" bananas=\"40\"/><star points=\"900\" bananas=\"80\"/><star points=\"5000\" bananas=\"120\"/><shots>"
            + shots + "</shots><colors>" + colors + "</colors></level>");
        BootOnLevel(1, 5);
    }

    /// <summary>Runs player commands, one a line; returns what they printed.</summary>
    protected string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines) player.Run(line);
        return output.ToString();
    }

    /// <summary>An int that PlayerPrefs saved to the data folder.</summary>
    protected int SavedPref(string key)
    {
        var saved = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
        return saved[key].GetInt32();
    }

    protected static string[] OpenPopUps() { return Commands.OpenPopUps().ToArray(); }

    public void Dispose()
    {
        Engine.Reset(data);
        try { Directory.Delete(data, true); } catch (IOException) { }
    }
}
