/*
 * Creates the bubble's idle particle as a child of the bubble, offset 5 along z, and returns it
 * through the out parameter.
 */
using UnityEngine;

public class PrisonInitBehaviour : InitBehaviour
{
    public override void init(Bubble bubble, out GameObject activeParticle)
    {
        activeParticle = ParticleCreator.runtime.createParticle(bubble.particleIdle, bubble.transform, new Vector3(0, 0, 5));
    }
}
