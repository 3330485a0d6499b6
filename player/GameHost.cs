// Starts the game as the engine's player would: the data folder, the stand-in servers' settings, the scene
// builders, then the first scene.
using UnityEngine;

public static class GameHost
{
    public static void Start(Settings settings)
    {
        Engine.Reset(settings.dataFolder);
        settings.apply();
        Scenes.Register();
        Engine.LoadScene(Scenes.First);
    }
}
