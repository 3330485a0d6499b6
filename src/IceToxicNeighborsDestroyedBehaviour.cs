/*
 * Follows the same steps as the other ice behaviours, but the new type index is the color value
 * plus 40, so color value 2 gives index 42. Nothing happens when the color is Nonreacting or
 * Universal.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceToxicNeighborsDestroyedBehaviour : NeighborsDestroyedBehaviour
{
    public override void neighborsDestroyed(Bubble bubble, List<Bubble> destroyedBubble, CounterTypes counterTypes, List<BubbleTypes> forChangeType)
    {
        Bubble.ColorBubble wantColor = getWantColor(bubble, destroyedBubble);
        if (wantColor == Bubble.ColorBubble.Nonreacting || wantColor == Bubble.ColorBubble.Universal)
        {
            return;
        }

        int index = getWantIndex(wantColor);
        ParticleCreator.runtime.createParticle(ParticleReferantial.getDestroyParticle("ice"),
                                               bubble.getGridController().transform,
                                               bubble.transform.localPosition);
        // The type is read before changeBubble is called, so the list gets the type the bubble had
        // going in.
        forChangeType.Add(bubble.getType());
        BubbleCreator.changeBubble(bubble, index, true, counterTypes);
    }

    private int getWantIndex(Bubble.ColorBubble color)
    {
        return (int)color + 40;
    }
}
