/*
 * A lazily created singleton that spawns pooled particle effects under a given parent. Each
 * createParticle overload ignores a null prefab, and the delayed overloads run a coroutine that
 * waits before calling create. create takes an instance from the pool and reparents it while
 * keeping its scale. It then offsets the instance toward negative z, starts its particle systems
 * and gives it the pool so it can return itself.
 */
using System.Collections;
using UnityEngine;

public class ParticleCreator : MonoBehaviour {
    private static ParticleCreator _runtime;
    /// <summary>
    /// This offset is added to every spawn position, in the parent's local space.
    /// </summary>
    private static readonly Vector3 ParticleIndent = new Vector3(0, 0, -10);
    private static ParticlePool _particlePool;


    public void init() {
        
    }


    public GameObject createParticle(GameObject prefab, Transform parent, Vector3 position) {
        if (prefab == null)
            return null;
        return create(prefab, parent, position);
    }

    public void createParticle(GameObject prefab, Transform parent, Vector3 position, float delay) {
        if (prefab == null)
            return;
        StartCoroutine(createWithDelay(prefab, parent, position, delay));
    }

    public void createParticle(GameObject prefab, Transform parent, Transform transformPosition, float delay = 0) {
        if (prefab == null)
            return;
        StartCoroutine(createWithDelay(prefab, parent, transformPosition, delay));
    }

    private IEnumerator createWithDelay(GameObject prefab, Transform parent, Transform transformPosition, float delay) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        // The position is read after the delay, so a transform that moved spawns at its new place
        // and a destroyed one spawns nothing.
        if (transformPosition != null) 
            create(prefab, parent, transformPosition.localPosition);
    }

    private IEnumerator createWithDelay(GameObject prefab, Transform parent, Vector3 position, float delay) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        create(prefab, parent, position);
    }

    private GameObject create(GameObject prefab, Transform parent, Vector3 position) {
        var particle = _particlePool.Pop(prefab);
        var scale = particle.transform.localScale;
        // The transform.parent setter keeps world scale, so the prefab's local scale is restored
        // afterwards.
        particle.transform.parent = parent;
        particle.transform.localScale = scale;
        particle.transform.localPosition = position + ParticleIndent;
        particle.SetActive(true);
        var particleSystem = particle.GetComponent<ParticleSystem>();
        if (particleSystem != null) {
            // Play(true) also plays child systems. Without a root system, each active child system
            // is played one by one.
            particleSystem.Play(true);
        } else {
            var particleSystems = particle.GetComponentsInChildren<ParticleSystem>(false);
            foreach (var ps in particleSystems) {
                ps.Play();
            }
        }
        var particleItem = particle.GetComponent<ParticleItem>();
        if (particleItem == null) {
            // Without a ParticleItem, the instance is never pushed back to the pool.
            Debug.LogError("Particle Item not found!");
        } else {
            particleItem.init(prefab, _particlePool);
        }
        return particle;
    }

    public static ParticleCreator runtime {
        get {
            if (_runtime == null) {
                var go = new GameObject();
                _runtime = go.AddComponent<ParticleCreator>();
                // The pool lives on the same GameObject and is prewarmed before the first spawn
                // can use it.
                _particlePool = go.AddComponent<ParticlePool>();
                _particlePool.init();
                go.name = _runtime.GetType().ToString();
            }
            return _runtime;
        }
    }
}
