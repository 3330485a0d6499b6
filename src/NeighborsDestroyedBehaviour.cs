/*
 * Base for a bubble's reaction when its neighbors are destroyed; subclasses add to forChangeType
 * any type they change away from.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class NeighborsDestroyedBehaviour
{
    public abstract void neighborsDestroyed(Bubble bubble, List<Bubble> destroyedBubble, CounterTypes counterTypes, List<BubbleTypes> forChangeType);

    /// <summary>
    /// Takes the first neighbor, in getNeighbors order, that is in destroyedBubble. A Universal one
    /// is looked through to the first destroyed bubble next to it, whose color is returned; if it
    /// has none, Nonreacting is returned without trying the remaining neighbors. With no destroyed
    /// neighbor, a warning is logged and Nonreacting is returned.
    /// </summary>
    protected Bubble.ColorBubble getWantColor(Bubble bubble, List<Bubble> destroyedBubble)
    {
        BubblesGridController gridController = bubble.getGridController();
        List<Bubble> neighbors = gridController.getNeighbors(bubble);
        foreach (Bubble neighbor in neighbors)
        {
            if (!destroyedBubble.Contains(neighbor))
                continue;

            if (neighbor.getColor() == Bubble.ColorBubble.Universal)
            {
                List<Bubble> neighborsUniversal = gridController.getNeighbors(neighbor);
                foreach (Bubble n in neighborsUniversal)
                {
                    if (!destroyedBubble.Contains(n))
                        continue;

                    return n.getColor();
                }

                Debug.LogWarning("Color Not Found");
                return Bubble.ColorBubble.Nonreacting;
            }else
            {
                return neighbor.getColor();
            }
        }
        Debug.LogWarning("Color Not Found");
        return Bubble.ColorBubble.Nonreacting;
    }
}
