using UnityEngine;

/// <summary>
/// The lemur at the bottom of the game screen: ready to shoot (idle, holding the next bubble), or
/// showing a win or a loss.
/// </summary>
public class LemurController : MonoBehaviour
{
    public IdleVisual idleVisual;
    public GameObject winVisual;
    public GameObject loseVisual;
    /// <summary> Length of the win animation. </summary>
    public float winTime = 1.5f;

    private bool _ready;

    public bool isReady()
    {
        return _ready;
    }

    /// <summary> The lemur takes the next bubble: the player may shoot. </summary>
    public void ActiveLemur()
    {
        _ready = true;
        winVisual.SetActive(false);
        loseVisual.SetActive(false);
        idleVisual.enableVisual();
    }

    /// <summary> The bubble has left the hand; the lemur waits for the move to end. </summary>
    public void throwBubble()
    {
        _ready = false;
    }

    /// <summary> Touches are blocked until the lose pop-up opens (BubblesGridController.checkerWinLose frees them). </summary>
    public void activeLose()
    {
        EventDispatcher.Instance.Dispatch("EnableTouchBlock", new System.EventArgs());
        show(loseVisual);
    }

    public void activeWin(out float timeAnimation)
    {
        show(winVisual);
        timeAnimation = winTime;
    }

    /// <summary> Play goes on after a loss (more bubbles were bought). </summary>
    public void deactiveLose()
    {
        ActiveLemur();
    }

    private void show(GameObject visual)
    {
        _ready = false;
        idleVisual.disableVisual();
        winVisual.SetActive(visual == winVisual);
        loseVisual.SetActive(visual == loseVisual);
    }
}
