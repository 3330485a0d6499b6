// The scene builders: each creates only the root objects of one scene and the references between them that the
// scene would hold. Scene names are OverallConsts' values; the first scene is the boot scene.
using UnityEngine;

public static class Scenes
{
    public const string First = OverallConsts.ScenePreloader;

    public static void Register()
    {
        Engine.RegisterScene(OverallConsts.ScenePreloader, Boot.Build);
        Engine.RegisterScene(OverallConsts.SceneMap, MapScene.Build);
        Engine.RegisterScene(OverallConsts.SceneGame, GameScene.Build);
    }
}
