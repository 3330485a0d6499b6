/*
 * Neighbors-destroyed reaction that does nothing, so the bubble, the counters and forChangeType
 * stay unchanged.
 */
using System.Collections.Generic;

public class NoneNeighborsDestroyedBehaviour : NeighborsDestroyedBehaviour
{
    public override void neighborsDestroyed(Bubble bubble, List<Bubble> destroyedBubbles, CounterTypes counterTypes, List<BubbleTypes> forChangeType)
    {
    }
}
