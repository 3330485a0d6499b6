/*
 * Keeps inactive particle instances per prefab so effects are reused instead of instantiated each
 * time. init prewarms a set number of copies for each listed prefab. Pop hands out the last free
 * instance or makes a new one, and Push deactivates an instance, parks it under the pool and
 * stores it again under its prefab key.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticlePool : MonoBehaviour {
    /// <summary>
    /// The key is the prefab reference, and the value holds that prefab's idle instances.
    /// </summary>
    private Dictionary<GameObject, List<GameObject>> freeParticles = new Dictionary<GameObject, List<GameObject>>();


    public void init() {
        var prefabs = new GameObject[]{
            ParticleStorage.runtime.DestroyLightning,
            ParticleStorage.runtime.DestroyIce,
            ParticleStorage.runtime.DestroyBubble,
            ParticleStorage.runtime.DestroyStoneBreaker,
            ParticleStorage.runtime.DestroyTnt,
            ParticleStorage.runtime.Hit,
            ParticleStorage.runtime.IdleBats,
            ParticleStorage.runtime.IdleDoom,
            ParticleStorage.runtime.IdleIce,
            ParticleStorage.runtime.IdlePrison
        };
        // The counts pair with the prefabs above by index; for example, 121 copies of
        // DestroyBubble are made.
        var counts = new int[]{11, 22, 121, 3, 1, 2, 1, 1, 1, 1};

        // If the lengths differ, an error is logged and only the shorter length is prewarmed.
        var len = Mathf.Min(prefabs.Length, counts.Length);

        if (prefabs.Length!=counts.Length) {
            Debug.LogError("Not valide array lengthes");
        }
        for (int i = 0; i < len; i++) {
            GameObject particle = prefabs[i];
            // A prefab that appears twice adds to the same list.
            if (!freeParticles.ContainsKey(particle)) {
                freeParticles.Add(particle, new List<GameObject>());
            }
            for (int j = 0; j < counts[i]; j++) {
                var go = create(particle);
                freeParticles[particle].Add(go);
            }
        }
    }

    public GameObject Pop(GameObject type) {
        if (freeParticles.ContainsKey(type) && (freeParticles[type].Count > 0)) {
            // Taking from the end avoids shifting the list's elements.
            var lastIndex = freeParticles[type].Count - 1;
            var instance = freeParticles[type][lastIndex];
            freeParticles[type].RemoveAt(lastIndex);
            return instance;
        } else {
            return create(type);
        }
    }

    public void Push(GameObject type, GameObject instance) {
        instance.SetActive(false);
        // The scale is saved because reparenting keeps world scale and would change the local
        // scale.
        var scale = instance.transform.localScale;
        instance.transform.parent = transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = scale;

        // A kind made only through Pop gets its list on its first return.
        if (!freeParticles.ContainsKey(type)) {
            freeParticles.Add(type, new List<GameObject>());
        }
        freeParticles[type].Add(instance);
    }



    private GameObject create(GameObject prefab) {
        var particle = Instantiate(prefab) as GameObject;
        var scale = particle.transform.localScale;
        particle.transform.parent = transform;
        particle.transform.localScale = scale;
        particle.transform.localPosition = Vector3.zero;
        // New instances stay inactive until a caller activates them, as create in ParticleCreator
        // does.
        particle.SetActive(false);
        return particle;
    }
}
