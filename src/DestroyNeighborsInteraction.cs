/*
 * Returns every occupied neighbor of the bubble followed by the bubble itself, whatever their
 * color or type.
 */
using System.Collections.Generic;

public class DestroyNeighborsInteraction : InteractionBehaviour
{
    public override List<Bubble> interaction(Bubble bubble, BubblesGridController gridController)
    {
        List<Bubble> neighbors = gridController.getNeighbors(bubble);
        List<Bubble> destroyedList = new List<Bubble>(neighbors);
        destroyedList.Add(bubble);
        return destroyedList;
    }
}
