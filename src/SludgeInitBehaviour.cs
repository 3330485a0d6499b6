/*
 * Creates the idle particle the same way as the other init behaviours, then enables the bubble's
 * label with the starting text 5.
 */
using UnityEngine;

public class SludgeInitBehaviour : InitBehaviour
{
    public override void init(Bubble bubble, out GameObject activeParticle)
    {
        activeParticle = ParticleCreator.runtime.createParticle(bubble.particleIdle, bubble.transform, new Vector3(0, 0, 5));

        bubble.label.text = 5.ToString();
        bubble.label.enabled = true;
    }
}
