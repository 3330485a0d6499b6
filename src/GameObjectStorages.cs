using UnityEngine;

/// <summary>
/// Objects of the game scene that code reaches without a reference: the parent of falling
/// bubbles (and fireworks, freed babies).
/// </summary>
public class GameObjectStorages : MonoBehaviour
{
    public static GameObjectStorages runtime;

    public Transform FallingBubblesParent;

    void Awake()
    {
        runtime = this;
    }
}
