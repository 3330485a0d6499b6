/*
 * A static lookup of particle prefabs by string key, split into idle, destroy, falling and other
 * tables. The static constructor fills them once from the particle storage. fictiveCreate spawns
 * one of each far off to the side, and the getters return the stored prefab, which is null for
 * keys registered without an effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleReferantial : MonoBehaviour {
    private static Dictionary<string, GameObject> particlesIdle;
    private static Dictionary<string, GameObject> particlesDestroy;
    private static Dictionary<string, GameObject> particlesFalling;
    private static Dictionary<string, GameObject> particlesOther;

    static ParticleReferantial() {
        particlesIdle = new Dictionary<string, GameObject>();
        particlesDestroy = new Dictionary<string, GameObject>();
        particlesFalling = new Dictionary<string, GameObject>();
        particlesOther = new Dictionary<string, GameObject>();
        
        // If the storage is missing, every table stays empty and every getter throws
        // KeyNotFoundException.
        if (ParticleStorage.runtime == null) {
            Debug.LogError("Particle Storage Not create!");
            return;
        }

        
        // The empty key, steel and sludge map to null, so the lookup succeeds but createParticle
        // ignores the null prefab and shows nothing.
        particlesIdle.Add(string.Empty, null);
        particlesIdle.Add("ice", ParticleStorage.runtime.IdleIce);
        particlesIdle.Add("bat", ParticleStorage.runtime.IdleBats);
        particlesIdle.Add("doom", ParticleStorage.runtime.IdleDoom);
        particlesIdle.Add("steel", null);
        particlesIdle.Add("sludge", null);
        particlesIdle.Add("prison", ParticleStorage.runtime.IdlePrison);
        
        // The falling table holds only the empty key.
        particlesFalling.Add(string.Empty, ParticleStorage.runtime.DestroyBubble);

        particlesDestroy.Add(string.Empty, ParticleStorage.runtime.DestroyBubble);
        particlesDestroy.Add("ice", ParticleStorage.runtime.DestroyIce);
        particlesDestroy.Add("tnt", ParticleStorage.runtime.DestroyTnt);
        particlesDestroy.Add("stonebreaker", ParticleStorage.runtime.DestroyStoneBreaker);
        particlesDestroy.Add("lightning", ParticleStorage.runtime.DestroyLightning);
        particlesDestroy.Add("mathing", null);

        particlesOther.Add("hit", ParticleStorage.runtime.Hit);

    }


    public static void fictiveCreate() {
        // Spawns one instance of each registered prefab at x 10000 under the UI camera.
        // createParticle skips the null entries.
        foreach (var particle in particlesDestroy) {
            ParticleCreator.runtime.createParticle(particle.Value, UICamera.mainCamera.transform,
                                                   new Vector3(10000, 0, 0));
        }
        foreach (var particle in particlesFalling) {
            ParticleCreator.runtime.createParticle(particle.Value, UICamera.mainCamera.transform,
                                                   new Vector3(10000, 0, 0));
        }
        foreach (var particle in particlesIdle) {
            ParticleCreator.runtime.createParticle(particle.Value, UICamera.mainCamera.transform,
                                                   new Vector3(10000, 0, 0));
        }
        foreach (var particle in particlesOther) {
            ParticleCreator.runtime.createParticle(particle.Value, UICamera.mainCamera.transform,
                                                   new Vector3(10000, 0, 0));
        } 
    }

    public static GameObject getIdleParticle(string type) {
        // The indexer throws for any key not registered above; for example, getOtherParticle
        // accepts only "hit".
        return particlesIdle[type];
    }

    public static GameObject getDestroyParticle(string type) {
        return particlesDestroy[type];
    }

    public static GameObject getFallingParticle(string type) {
        return particlesFalling[type];
    }

    public static GameObject getOtherParticle(string type) {
        return particlesOther[type];
    }
}
