/*
 * Once neighbors are destroyed, takes a color from them and, unless that color is Nonreacting or
 * Universal, plays the ice particle and changes the bubble to the type whose index equals the
 * color value. The current type is added to forChangeType before the change is made.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceNeighborsDestroyedBehaviour : NeighborsDestroyedBehaviour
{
    public override void neighborsDestroyed(Bubble bubble, List<Bubble> destroyedBubble, CounterTypes counterTypes, List<BubbleTypes> forChangeType)
    {
        Bubble.ColorBubble wantColor = getWantColor(bubble, destroyedBubble);
        if(wantColor == Bubble.ColorBubble.Nonreacting || wantColor == Bubble.ColorBubble.Universal)
        {
            return;
        }

        int index = getWantIndex(wantColor);
        ParticleCreator.runtime.createParticle(ParticleReferantial.getDestroyParticle("ice"),
                                               bubble.getGridController().transform,
                                               bubble.transform.localPosition);
        forChangeType.Add(bubble.getType());
        BubbleCreator.changeBubble(bubble, index, true, counterTypes);
    }

    private int getWantIndex(Bubble.ColorBubble color)
    {
        return (int)color;
    }
}
