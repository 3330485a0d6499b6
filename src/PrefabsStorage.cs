using UnityEngine;

/// <summary>
/// Prefabs of the game scene: the dot of the aiming line (a UISprite).
/// </summary>
public class PrefabsStorage : MonoBehaviour
{
    public static PrefabsStorage runtime;

    public GameObject AimDot;

    void Awake()
    {
        runtime = this;
    }
}
