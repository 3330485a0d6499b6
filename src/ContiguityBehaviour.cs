/*
 * Decides, for a special bubble that was hit, which bubbles are removed along with it and what
 * side effect fires, and returns those bubbles to the caller. The arguments are the hit bubble,
 * the bubble that just arrived, and the scroller and controllers a behaviour may act on. Lightning
 * returns the hit bubble's whole row with generations that grow with distance, and Star returns
 * every bubble of the arriving bubble's colour. Bats and Doom apply penalties unless the arrival
 * is TNT or a boost is bought, SneakPeek scrolls the grid, and None removes nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ContiguityBehaviour {
    public abstract List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                            BirdController birdController, WinLoseController winLoseController);

    
}

public class LightningContiguityBehaviour : ContiguityBehaviour {
    public override List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                            BirdController birdControlle, WinLoseController winLoseController) {
        var gridController = bubble.getGridController();
        // The loops below index this array by column, from 0 up to CountBubblesInString - 1, and a
        // null entry marks an empty cell.
        var contigBubbles = gridController.getString(bubble);

        int countGeneration = 0;
        // The hit bubble is given generation 0, and its neighbours get even generations that grow
        // with distance, so the row clears outward from the impact. Example: a hit at column 3
        // gives columns 2 and 4 generation 2, and columns 1 and 5 generation 4.
        bubble.setDestroyGeneration(countGeneration);

        countGeneration = 1;
        for (int i = bubble.getNumberColumn() + 1; i < GameScreenConsts.CountBubblesInString; i++) {
            if (contigBubbles[i] != null) {
                contigBubbles[i].setDestroyGeneration(countGeneration * 2);
            }
            // The counter also advances past empty cells, so a bubble's generation reflects its
            // distance in columns, not how many bubbles lie between.
            countGeneration++;
        }

        countGeneration = 1;
        for (int i = bubble.getNumberColumn() - 1; i >= 0; i--) {
            if (contigBubbles[i] != null) {
                contigBubbles[i].setDestroyGeneration(countGeneration * 2);
            }
            countGeneration++;
        }

        var result = new List<Bubble>();
        foreach (var contigBubble in contigBubbles) {
            if (contigBubble != null) {
                // Every bubble removed by the lightning plays the lightning bubble's destroy
                // particle instead of its own.
                contigBubble.particleDestroy = bubble.particleDestroy;
                result.Add(contigBubble);
            }
        }
        return result;
    }
}

public class BatsContiguityBehaviour : ContiguityBehaviour {
    public override List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                            BirdController birdControlle, WinLoseController winLoseController) {
        bubble.setDestroyGeneration(1);

        //for tnt
        if (newBubble.getType() != BubbleTypes.TNT && !BoostController.boostIsBought(BoostInfo.Type.B_ANTI_BATS)) {
            // A regular shot costs 3 on the bird's delta labels unless the anti-bats boost is
            // owned; a TNT arrival clears the bats without that cost.
            birdControlle.updateDeltaLabels(-3);
        }

        var result = new List<Bubble>();
        // Only the bats bubble is returned, with destroy generation 1.
        result.Add(bubble);
        return result;
    }
}

public class StarContiguityBehaviour : ContiguityBehaviour {
    public override List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                                   BirdController birdControlle, WinLoseController winLoseController) {
        // An arrival with no real colour (Nonreacting or Universal) gets an empty list, so the
        // star stays in the grid.
        if ((newBubble.getColor() == Bubble.ColorBubble.Nonreacting)
            ||
            (newBubble.getColor() == Bubble.ColorBubble.Universal)) {
            return new List<Bubble>();
        }
        var gridController = bubble.getGridController();
        var bubbles = gridController.getBubblesByCollor(newBubble.getColor());
        foreach (var contigBubble in bubbles) {
            // The destroy effect is switched on for every matching bubble. The star is appended
            // afterwards and is not flagged.
            contigBubble.activeDestroyEffect(true);
        }
        bubbles.Add(bubble);
        return bubbles;
    }
}

public class SneakPeekContiguityBehaviour : ContiguityBehaviour {
    public override List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                               BirdController birdControlle, WinLoseController winLoseController) {
        var result = new List<Bubble>();
        result.Add(bubble);
        // Open pop-ups are closed before the grid scrolls up and back down.
        MenuController.runtime.CloseAllGameScenePopUp();
        gridScroller.scrollUpAndBackDown();
        return result;
    }
}

public class DoomContiguityBehaviour : ContiguityBehaviour {
    public override List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                            BirdController birdControlle, WinLoseController winLoseController) {
        var result = new List<Bubble>();

        //if tnt
        if (newBubble.getType() != BubbleTypes.TNT && !BoostController.boostIsBought(BoostInfo.Type.B_DOOM_PROOF)) {
            // This follows the same TNT and boost rule as the bats. The result stays empty, so the
            // doom bubble is not removed here.
            winLoseController.touchDoom();
        }
        return result;
    }
}

public class NoneContiguityBehaviour : ContiguityBehaviour {
    public override List<Bubble> contiguity(Bubble bubble, Bubble newBubble, GridScroller gridScroller,
                                               BirdController birdControlle, WinLoseController winLoseController) {
        return new List<Bubble>();
    }

    
}
