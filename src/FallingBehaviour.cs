/*
 * Abstract hook that decides what happens to a bubble when it falls.
 */
using UnityEngine;

public abstract class FallingBehaviour
{
    public abstract void falling(Bubble bubble);
}
