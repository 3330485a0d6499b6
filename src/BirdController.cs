using System.Collections;
using UnityEngine;

/// <summary>
/// The bubbles the player may still shoot: the level's shots (plus Extra Bubbles), shown on
/// labelCount. Bubbles won or lost during a move (plus, bats, toxic) show on labelDelta and count
/// once the move is over. At a win the bubbles left fly off as fireworks.
/// </summary>
public class BirdController : MonoBehaviour
{
    public UILabel labelCount;
    public UILabel labelDelta;
    /// <summary> The buttons of the game screen (pause, boost wheel), off once the level is over. </summary>
    public GameObject[] buttons;

    private int _count;
    private int _used;
    private int _delta;
    private BubbleCreator _bubbleCreator;

    public void init(BubbleCreator bubbleCreator)
    {
        _bubbleCreator = bubbleCreator;
        _count = GlobalDataKeeper.runtime.selectedLevel.staticInfo.shots;
        foreach (Boost boost in GlobalDataKeeper.runtime.selectedLevel.buyedBoosts)
        {
            if (boost.getType() == BoostInfo.Type.B_EXTRA_BUBBLES)
            {
                _count += GameScreenConsts.CountExtraBubble;
            }
        }
        _used = 0;
        _delta = 0;
        labelDelta.enabled = false;
        refreshLabel();
    }

    /// <summary> A bubble has been shot. </summary>
    public void shot()
    {
        _count--;
        _used++;
        refreshLabel();
    }

    /// <summary> Also gives the buttons back, as play goes on after bubbles bought at a loss. </summary>
    public void addExtraBubbles(int count)
    {
        _count += count;
        setActiveButtons(true);
        refreshLabel();
    }

    public int getCountAvailableBubble()
    {
        return _count;
    }

    public int getCountUsedBubbles()
    {
        return _used;
    }

    public void updateDeltaLabels(int delta)
    {
        _delta += delta;
        labelDelta.text = (_delta > 0 ? "+" : "") + _delta;
        labelDelta.enabled = _delta != 0;
    }

    /// <summary> The move is over: the bubbles won or lost are counted. </summary>
    public void completeDeltaLabel()
    {
        _count = Mathf.Max(0, _count + _delta);
        _delta = 0;
        labelDelta.enabled = false;
        refreshLabel();
    }

    public void setActiveButtons(bool active)
    {
        foreach (GameObject button in buttons)
        {
            Collider collider = button.GetComponent<Collider>();
            if (collider != null)
            {
                collider.enabled = active;
            }
        }
    }

    /// <summary>
    /// Launches the bubbles left one by one, every step seconds, each living lifeTime seconds; so
    /// the last is gone after lifeTime + step * (count - 1). scale is their size against a grid
    /// bubble.
    /// </summary>
    public void fireworks(float lifeTime, float scale, float step)
    {
        StartCoroutine(launchFireworks(lifeTime, scale, step));
    }

    private IEnumerator launchFireworks(float lifeTime, float scale, float step)
    {
        Transform parent = GameObjectStorages.runtime.FallingBubblesParent;
        for (int index = 0; _count > 0; index++)
        {
            Bubble bubble = _bubbleCreator.createBubble(GlobalDataKeeper.runtime.selectedLevel.staticInfo.colors.randomElement());
            bubble.transform.parent = parent;
            bubble.transform.localScale = new Vector3(scale, scale, 1f) * GameScreenConsts.ScaleBubbleGrid;
            Vector3 start = parent.InverseTransformPoint(transform.position);
            bubble.transform.localPosition = new Vector3(start.x, start.y, 0f);
            bubble.changeLayer("Falling");
            bubble.sprite.depth = NGUIDepthConsts.FallingBubble;
            bubble.gameObject.AddComponent<FireworkBubble>().init(lifeTime, index);
            _count--;
            refreshLabel();
            yield return new WaitForSeconds(step);
        }
    }

    private void refreshLabel()
    {
        labelCount.text = _count.ToString();
    }
}
