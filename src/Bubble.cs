using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bubble of the grid, in the lemur's hand or in flight. What it does is delegated to the
/// behaviours BubbleCreator picks for its type. Row, column, type and enshrinedDistance are plain
/// fields, because the attachment pass reads them on a worker thread.
/// </summary>
public class Bubble : MonoBehaviour
{
    /// <summary>
    /// The colours count 0 to 6 in the plain order of BubbleTypes (Cyan = 0 ... Pink = 6), which
    /// the ice behaviours turn back into type numbers.
    /// </summary>
    public enum ColorBubble
    {
        Cyan,
        Yellow,
        Red,
        Green,
        Orange,
        Blue,
        Pink,
        Nonreacting,
        Universal
    }

    /// <summary> Score of a bubble popped in the grid. </summary>
    private const int ScorePop = 10;

    public UISprite sprite;
    public UILabel label;
    public GameObject particleIdle;
    public GameObject particleDestroy;
    public GameObject particleFalling;
    public int enshrinedDistance = -1;

    private BubbleTypes _type;
    private ColorBubble _color;
    private int _numberString;
    private int _numberColumn;
    private int _destroyGeneration;
    private bool _destroying;
    private BubblesGridController _gridController;
    private GameObject _activeParticle;

    private InteractionBehaviour _interactionBehaviour;
    private NeighborsDestroyedBehaviour _neighborsDestroyedBehaviour;
    private ContiguityBehaviour _contiguityBehaviour;
    private DestroyBehaviour _destroyBehaviour;
    private FallingBehaviour _fallingBehaviour;

    /// <summary> Gives the bubble a type, or a new one; the sprite and particles must be set first. </summary>
    public void init(BubbleTypes type, ColorBubble color, InitBehaviour initBehaviour, InteractionBehaviour interactionBehaviour,
                     NeighborsDestroyedBehaviour neighborsDestroyedBehaviour, ContiguityBehaviour contiguityBehaviour,
                     DestroyBehaviour destroyBehaviour, FallingBehaviour fallingBehaviour)
    {
        _type = type;
        _color = color;
        _interactionBehaviour = interactionBehaviour;
        _neighborsDestroyedBehaviour = neighborsDestroyedBehaviour;
        _contiguityBehaviour = contiguityBehaviour;
        _destroyBehaviour = destroyBehaviour;
        _fallingBehaviour = fallingBehaviour;
        releaseIdleParticle();
        label.enabled = false;
        initBehaviour.init(this, out _activeParticle);
    }

    public void initInGrid(BubblesGridController gridController, int stringNumber, int columnNumber, bool withAnimation)
    {
        _gridController = gridController;
        _numberString = stringNumber;
        _numberColumn = columnNumber;
        BubblePosition.setBubbleInGrid(this, stringNumber, columnNumber, withAnimation);
    }

    public BubbleTypes getType()
    {
        return _type;
    }

    public ColorBubble getColor()
    {
        return _color;
    }

    public int getNumberString()
    {
        return _numberString;
    }

    public int getNumberColumn()
    {
        return _numberColumn;
    }

    public BubblesGridController getGridController()
    {
        return _gridController;
    }

    public void setGridController(BubblesGridController gridController)
    {
        _gridController = gridController;
    }

    public int getDestroyGeneration()
    {
        return _destroyGeneration;
    }

    public void setDestroyGeneration(int generation)
    {
        _destroyGeneration = generation;
    }

    public void changeLayer(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }

    public List<Bubble> interaction()
    {
        return _interactionBehaviour.interaction(this, _gridController);
    }

    public List<Bubble> contiguity(Bubble newBubble, GridScroller gridScroller, BirdController birdController, WinLoseController winLoseController)
    {
        return _contiguityBehaviour.contiguity(this, newBubble, gridScroller, birdController, winLoseController);
    }

    public void destoyedNeighborsReaction(List<Bubble> destroyed, CounterTypes counterTypes, List<BubbleTypes> forChangeType)
    {
        _neighborsDestroyedBehaviour.neighborsDestroyed(this, destroyed, counterTypes, forChangeType);
    }

    public void destoy(float delay, BirdController birdController)
    {
        _destroyBehaviour.destroy(this, delay, birdController);
    }

    public void falling()
    {
        _fallingBehaviour.falling(this);
    }

    /// <summary> Turns the side effect of this bubble's destruction (e.g. the toxic penalty) on or off. </summary>
    public void activeDestroyEffect(bool active)
    {
        _destroyBehaviour.turnOnEffect(active);
    }

    /// <summary>
    /// Called on every bubble left in the grid after a move. A sludge bubble counts its label down;
    /// at 0 it sludges a baby, unless the Baby Barrier boost is bought.
    /// </summary>
    public void messageStrokeCompleted(CounterTypes counterTypes, WinLoseController winLoseController)
    {
        if (_type != BubbleTypes.Sludge)
        {
            return;
        }
        int left = Mathf.Max(0, int.Parse(label.text) - 1);
        label.text = left.ToString();
        if (left == 0 && counterTypes.getCount(GroupTypes.prison) > 0 && !BoostController.boostIsBought(BoostInfo.Type.B_BABY_BARRIER))
        {
            winLoseController.sludgedBaby();
        }
    }

    /// <summary> A pop in the grid: it scores, with effect and score label. </summary>
    public void simpleDestroy(float delay)
    {
        startDestroy(ScorePop, gameObject.layer, delay, true, true, false, true);
    }

    /// <summary> A removal that scores as a falling bubble does, unless quiet (an undone move). </summary>
    public void simpleDestroy(float delay, bool withEffect, bool withScoreLabel, bool quiet)
    {
        startDestroy(OverallConsts.ScoreSimpleDestroy, gameObject.layer, delay, withEffect, withScoreLabel, quiet, !quiet);
    }

    /// <summary>
    /// Removes the bubble after delay. The score is only shown here (a falling bubble has added it
    /// already); quiet (an undone move) also frees no baby.
    /// </summary>
    public void simpleDestroy(int score, int scoreLayer, float delay, bool withEffect, bool withScoreLabel, bool quiet)
    {
        startDestroy(score, scoreLayer, delay, withEffect, withScoreLabel, quiet, false);
    }

    private void startDestroy(int score, int scoreLayer, float delay, bool withEffect, bool withScoreLabel, bool quiet, bool addScore)
    {
        if (_destroying)
        {
            return;
        }
        _destroying = true;
        // Out of reach of shots and of the aiming line from now on.
        GetComponent<Collider>().enabled = false;
        StartCoroutine(destroyAfter(score, scoreLayer, delay, withEffect, withScoreLabel, quiet, addScore));
    }

    private IEnumerator destroyAfter(int score, int scoreLayer, float delay, bool withEffect, bool withScoreLabel, bool quiet, bool addScore)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        if (addScore)
        {
            ScoreController.runtime.addScore(score);
        }
        if (withEffect)
        {
            ParticleCreator.runtime.createParticle(particleDestroy, transform.parent, transform.localPosition);
            SoundController.SoundPlay("bubble_pop", false, false);
        }
        if (withScoreLabel)
        {
            ScoreCreator.runtime.createSimpleScore(score, scoreLayer, transform.parent, transform.localPosition);
        }
        if (!quiet)
        {
            _destroyBehaviour.releasePrison(this);
        }
        releaseIdleParticle();
        Destroy(gameObject);
    }

    /// <summary> Gives the idle particle back to its pool if it is still on this bubble. </summary>
    private void releaseIdleParticle()
    {
        if (_activeParticle != null && _activeParticle.transform.parent == transform)
        {
            ParticleItem item = _activeParticle.GetComponent<ParticleItem>();
            if (item != null)
            {
                item.destroy();
            }
            else
            {
                Destroy(_activeParticle);
            }
        }
        _activeParticle = null;
    }
}
