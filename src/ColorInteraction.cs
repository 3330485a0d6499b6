/*
 * Finds the bubbles that react by color with a bubble placed in the grid. For each neighbor
 * compatible with the placed bubble, the pair's reaction color from BubbleUtils.checkCompatibility
 * drives a ring-by-ring search of the surrounding bubbles. Each added bubble gets a destroy
 * generation equal to its ring number. A pair that gathers nothing more is dropped unless the
 * placed bubble is Universal, and a lone non-Universal placed bubble gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorInteraction : InteractionBehaviour
{
    private BubblesGridController _gridController;

    public override List<Bubble> interaction(Bubble bubble, BubblesGridController gridController)
    {
        _gridController = gridController;
        List<Bubble> neighbors = _gridController.getNeighbors(bubble);
        List<Bubble> interactionBubbles = new List<Bubble>();
        List<Bubble> bubblesForChecker = new List<Bubble>();
        interactionBubbles.Add(bubble);
        bubble.setDestroyGeneration(0);
        foreach (Bubble secondBubble in neighbors)
        {
            Bubble.ColorBubble colorReaction = BubbleUtils.checkCompatibility(secondBubble.getColor(), bubble.getColor());
            if(!(interactionBubbles.Contains(secondBubble) || colorReaction == Bubble.ColorBubble.Nonreacting))
            {
                interactionBubbles.Add(secondBubble);
                secondBubble.setDestroyGeneration(0);

                // The checked list starts over for each pair with just the two bubbles, so bubbles
                // checked for one pair can still be reached by the next.
                bubblesForChecker.Clear();
                bubblesForChecker.Add(bubble);
                bubblesForChecker.Add(secondBubble);

                // The search starts from every other neighbor of the placed bubble plus the second
                // bubble's neighbors other than the placed one, with no duplicates.
                List<Bubble> needToCheck = new List<Bubble>(neighbors);
                needToCheck.Remove(secondBubble);
                List<Bubble> neighborsSecondBubble = _gridController.getNeighbors(secondBubble);
                neighborsSecondBubble.Remove(bubble);
                foreach (Bubble neighbor in neighborsSecondBubble)
                {
                    if (!needToCheck.Contains(neighbor))
                    {
                        needToCheck.Add(neighbor);
                    }
                }

                int countBubblesBeforeInteraction = interactionBubbles.Count;
                getInteractionGroup(colorReaction, ref interactionBubbles, bubblesForChecker, needToCheck, 1);
                int countBubblesAfterInteraction = interactionBubbles.Count;
                // If the search adds nothing, the pair alone does not react and the neighbor is
                // taken back out, unless the placed bubble is Universal.
                if (countBubblesBeforeInteraction == countBubblesAfterInteraction && bubble.getColor() != Bubble.ColorBubble.Universal)
                {
                    interactionBubbles.Remove(secondBubble);
                }
            }
        }

        if(interactionBubbles.Count == 1 && interactionBubbles[0].getColor() != Bubble.ColorBubble.Universal)
        {
            interactionBubbles.Remove(bubble);
        }

        return interactionBubbles;
    }

    /// <summary>
    /// Each call handles one ring. Bubbles whose compatibility with color returns color itself join
    /// the group with this generation, every bubble in the ring is marked checked, and the
    /// unchecked neighbors of the joined bubbles form the next ring. Recursion stops when a ring
    /// yields no new neighbors, so ring 1 surrounds the pair and ring 2 lies beyond it.
    /// </summary>
    private void getInteractionGroup(Bubble.ColorBubble color, ref List<Bubble> interactionBubbles, List<Bubble> wereChecked,
                                    List<Bubble> needToCheck, int generation)
    {
        List<Bubble> bubbleNeedForContinued = new List<Bubble>();
        foreach (Bubble bubble in needToCheck)
        {
            Bubble.ColorBubble colorReaction = BubbleUtils.checkCompatibility(color, bubble.getColor());
            if (colorReaction == color)
            {
                interactionBubbles.Add(bubble);
                bubble.setDestroyGeneration(generation);
                bubbleNeedForContinued.Add(bubble);
            }
            wereChecked.Add(bubble);
        }

        needToCheck.Clear();
        foreach (Bubble bubble in bubbleNeedForContinued)
        {
            List<Bubble> neighbors = _gridController.getNeighbors(bubble);
            foreach (Bubble neighbor in neighbors)
            {
                if (!(wereChecked.Contains(neighbor) || needToCheck.Contains(neighbor)))
                {
                    needToCheck.Add(neighbor);
                }
            }
        }

        if (needToCheck.Count == 0)
        {
            return;
        }

        getInteractionGroup(color, ref interactionBubbles, wereChecked, needToCheck, generation + 1);
    }
}
