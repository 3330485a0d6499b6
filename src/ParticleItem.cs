/*
 * Tags a pooled particle with its prefab key and pool, and after timeLife seconds pushes it back
 * to that pool; with timeLife of 0 or less it stays out until destroy is called.
 */
using UnityEngine;

public class ParticleItem : MonoBehaviour {
    public float timeLife = 0;

    private ParticlePool _particlePool;
    private GameObject _type;

    public void init(GameObject type, ParticlePool particlePool) {
        _type = type;
        _particlePool = particlePool;
        if (timeLife > 0) {
            Invoke("destroy", timeLife);
        }
    }

    public void destroy() {
        _particlePool.Push(_type, gameObject);
    }
}
