/*
 * Interaction that involves no bubbles: it always returns a new empty list.
 */
using System.Collections.Generic;

public class NoneInteraction : InteractionBehaviour
{
    public override List<Bubble> interaction(Bubble bubble, BubblesGridController gridController)
    {
        return new List<Bubble>();
    }
}
