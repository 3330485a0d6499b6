using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bubbles to shoot: the current one (in the lemur's hand) and the next. Plain bubbles are
/// dealt from the level's colours still in the grid; the special bubbles of bought boosts (Rainbow,
/// Bomb, Stone Breaker) go first.
/// </summary>
public class QueueBubbles : MonoBehaviour
{
    public UISprite current;
    public UISprite next;

    private List<List<Bubble>> _bubbles;
    private List<int> _queue = new List<int>();

    /// <summary> bubbles is the grid's own row list, so the queue sees every later change. </summary>
    public void init(List<List<Bubble>> bubbles)
    {
        _bubbles = bubbles;
        _queue.Clear();
        foreach (Boost boost in GlobalDataKeeper.runtime.selectedLevel.buyedBoosts)
        {
            int special = getSpecialBubble(boost.getType());
            if (special != -1)
            {
                _queue.Add(special);
            }
        }
        fill();
    }

    /// <summary> The bubble a boost puts in the hand, or -1. </summary>
    public static int getSpecialBubble(BoostInfo.Type type)
    {
        switch (type)
        {
            case BoostInfo.Type.B_RAINBOW:
                return (int)BubbleTypes.Mathcing;
            case BoostInfo.Type.B_BOMB:
                return (int)BubbleTypes.TNT;
            case BoostInfo.Type.B_STONE_BREAKER:
                return (int)BubbleTypes.StoneBreaker;
            default:
                return -1;
        }
    }

    public int getCurrent()
    {
        return _queue[0];
    }

    public Bubble.ColorBubble getCurrentColor()
    {
        return BubbleCreator.getColor(_queue[0]);
    }

    /// <summary> The current bubble was shot: the next one comes into the hand. </summary>
    public void shift()
    {
        _queue.RemoveAt(0);
        fill();
    }

    /// <summary> A special bubble goes into the hand at once. </summary>
    public void addSpecial(int index)
    {
        _queue.Insert(0, index);
        refreshSprites();
    }

    /// <summary> After a move: plain bubbles of a colour no longer in the grid are dealt again. </summary>
    public void refreshQueue()
    {
        List<int> colors = getColors();
        for (int i = 0; i < _queue.Count; i++)
        {
            if (_queue[i] <= (int)BubbleTypes.Pink && !colors.Contains(_queue[i]))
            {
                _queue[i] = colors.randomElement();
            }
        }
        refreshSprites();
    }

    private void fill()
    {
        while (_queue.Count < 2)
        {
            _queue.Add(getColors().randomElement());
        }
        refreshSprites();
    }

    /// <summary> The level's colours that the grid still holds, or all of them if it holds none. </summary>
    private List<int> getColors()
    {
        List<int> levelColors = GlobalDataKeeper.runtime.selectedLevel.staticInfo.colors;
        List<int> colors = new List<int>();
        foreach (List<Bubble> row in _bubbles)
        {
            foreach (Bubble bubble in row)
            {
                int color = bubble != null ? (int)bubble.getColor() : -1;
                if (levelColors.Contains(color) && !colors.Contains(color))
                {
                    colors.Add(color);
                }
            }
        }
        return colors.Count > 0 ? colors : levelColors;
    }

    private void refreshSprites()
    {
        current.spriteName = BubbleCreator.getSpriteName(_queue[0]);
        next.spriteName = BubbleCreator.getSpriteName(_queue[1]);
    }
}
