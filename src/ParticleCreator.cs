using System.Collections;
using UnityEngine;

/// <summary>
/// Lazily created singleton that places pooled effect instances. Every overload ignores a null
/// prefab, so missing effect entries are harmless.
/// </summary>
public class ParticleCreator : MonoBehaviour {
    private static ParticleCreator _runtime;
    /// <summary>
    /// Pulls each effect 10 units toward the camera so it draws in front of the bubbles.
    /// </summary>
    private static readonly Vector3 ParticleIndent = new Vector3(0, 0, -10);
    private static ParticlePool _particlePool;


    public void init() {
        
    }


    public GameObject createParticle(GameObject patricle, Transform parent, Vector3 position) {
        if (patricle == null)
            return null;
        return create(patricle, parent, position);
    }

    public void createParticle(GameObject patricle, Transform parent, Vector3 position, float delay) {
        if (patricle == null)
            return;
        StartCoroutine(createWithDelay(patricle, parent, position, delay));
    }

    public void createParticle(GameObject patricle, Transform parent, Transform transformPosition, float delay = 0) {
        if (patricle == null)
            return;
        StartCoroutine(createWithDelay(patricle, parent, transformPosition, delay));
    }

    private IEnumerator createWithDelay(GameObject patricle, Transform parent, Transform transformPosition, float delay) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        // The target may be destroyed during the delay; then nothing is spawned.
        if (transformPosition != null) 
            create(patricle, parent, transformPosition.localPosition);
    }

    private IEnumerator createWithDelay(GameObject patricle, Transform parent, Vector3 position, float delay) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        create(patricle, parent, position);
    }

    private GameObject create(GameObject patricle, Transform parent, Vector3 position) {
        var particle = _particlePool.Pop(patricle);
        // Scale is read before reparenting and written back after it, so the prefab's local scale
        // survives the move into a new parent.
        var scale = particle.transform.localScale;
        particle.transform.parent = parent;
        particle.transform.localScale = scale;
        particle.transform.localPosition = position + ParticleIndent;
        particle.SetActive(true);
        var particleSystem = particle.GetComponent<ParticleSystem>();
        if (particleSystem != null) {
            particleSystem.Play(true);
        } else {
            // Only active children are played, because the false argument leaves out inactive
            // objects.
            var particleSyss = particle.GetComponentsInChildren<ParticleSystem>(false);
            foreach (var ps in particleSyss) {
                ps.Play();
            }
        }
        var particleItem = particle.GetComponent<ParticleItem>();
        // Without ParticleItem the instance is never returned to the pool and stays in the scene.
        if (particleItem == null) {
            Debug.LogError("Particle Item not found!");
        } else {
            particleItem.init(patricle, _particlePool);
        }
        return particle;
    }

    public static ParticleCreator runtime {
        get {
            if (_runtime == null) {
                var go = new GameObject();
                _runtime = go.AddComponent<ParticleCreator>();
                // The pool sits on the same object and is filled at once, so create never sees a
                // null pool.
                _particlePool = go.AddComponent<ParticlePool>();
                _particlePool.init();
                go.name = _runtime.GetType().ToString();
            }
            return _runtime;
        }
    }
}
