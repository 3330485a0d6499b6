/*
 * Once neighbors are destroyed, takes a color from them, plays the ice particle at the bubble's
 * position, adds the current type to forChangeType and changes the bubble to the index
 * getWantIndex gives. A Nonreacting or Universal color leaves the bubble untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceBabyNeighborsDestroyedBehaviour : NeighborsDestroyedBehaviour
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
        forChangeType.Add(bubble.getType());
        BubbleCreator.changeBubble(bubble, index, true, counterTypes);
    }

    /// <summary>
    /// Maps each color value from 0 to 6 to a fixed type index; any other value logs an error and
    /// falls back to the index used for 0.
    /// </summary>
    private int getWantIndex(Bubble.ColorBubble color)
    {
        int colorInt = (int)color;
        if (colorInt == 0)
            return 17;

        if (colorInt == 1)
            return 22;

        if (colorInt == 2)
            return 21;

        if (colorInt == 3)
            return 18;

        if (colorInt == 4)
            return 19;

        if (colorInt == 5)
            return 16;

        if (colorInt == 6)
            return 20;

        Debug.LogError("Not Correct COLOR");
        return 17;
    }
}
