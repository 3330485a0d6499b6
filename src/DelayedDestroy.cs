/*
 * Destroys its own GameObject delay seconds after Awake; changing delay after Awake has no effect.
 */
using UnityEngine;

public class DelayedDestroy : MonoBehaviour
{
    public float delay;

    void Awake()
    {
        Destroy(gameObject, delay);
    }
}
