/*
 * Destroys the bubble after the given delay, then calls the bird controller's updateDeltaLabels
 * with 3.
 */
using UnityEngine;

public class BonusBubblesBehaviour : DestroyBehaviour
{
    public override void destroy(Bubble bubble, float delay, BirdController birdCntroller)
    {
        bubble.simpleDestroy(delay, true, false, false);
        birdCntroller.updateDeltaLabels(3);
    }
}
