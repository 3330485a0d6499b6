/*
 * Shows or hides this object; showing it also snaps the hands to their tween's start position and
 * refreshes the sprite's panel.
 */
using UnityEngine;

public class IdleVisual : MonoBehaviour {
    public UISprite lemureSprite;
    public GameObject hands;

    public void enableVisual() {
        gameObject.SetActive(true);
        hands.transform.localPosition = hands.GetComponent<TweenPosition>().from;
        lemureSprite.panel.Refresh();
    }

    public void disableVisual() {
        gameObject.SetActive(false);
    }
}
