// The boot scene: what the game's first scene holds.
using UnityEngine;

public static class Boot
{
    public static void Build()
    {
        var root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        var camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
    }
}
