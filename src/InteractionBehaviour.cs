/*
 * Abstract hook that returns the bubbles a given bubble interacts with in the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class InteractionBehaviour
{
    public abstract List<Bubble> interaction(Bubble bubble, BubblesGridController gridController);
}
