using UnityEngine;

/// <summary>
/// The effect prefabs of the game, set in the boot scene. ParticleReferantial reads them once a
/// run, so the first storage stays for the whole run.
/// </summary>
public class ParticleStorage : MonoBehaviour
{
    public static ParticleStorage runtime;

    public GameObject DestroyBubble;
    public GameObject DestroyIce;
    public GameObject DestroyLightning;
    public GameObject DestroyStoneBreaker;
    public GameObject DestroyTnt;
    public GameObject Hit;
    public GameObject IdleBats;
    public GameObject IdleDoom;
    public GameObject IdleIce;
    public GameObject IdlePrison;

    void Awake()
    {
        if (runtime != null)
        {
            Destroy(gameObject);
            return;
        }
        runtime = this;
        DontDestroyOnLoad(gameObject);
    }
}
