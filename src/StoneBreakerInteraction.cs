/*
 * Returns the bubble itself plus the neighbors whose type is Stone or StonePrison; all other
 * neighbors are left out.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoneBreakerInteraction : InteractionBehaviour
{
    public override List<Bubble> interaction(Bubble bubble, BubblesGridController gridController)
    {
        List<Bubble> destroyedList = new List<Bubble>();
        destroyedList.Add(bubble);
        List<Bubble> neighbors = gridController.getNeighbors(bubble);
        foreach (Bubble neighbor in neighbors)
        {
            BubbleTypes typeNeighbor = neighbor.getType();
            // The list already starts with the bubble, so it is never empty even when no neighbor
            // qualifies.
            if(typeNeighbor == BubbleTypes.Stone || typeNeighbor == BubbleTypes.StonePrison)
            {
                destroyedList.Add(neighbor);
            }
        }
        return destroyedList;
    }
}
