using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts shots in a row that cleared bubbles, and from the second on shows the strike on label
/// for a moment.
/// </summary>
public class ScoreStriker : MonoBehaviour
{
    private const float ShowTime = 1f;

    public UILabel label;

    private int _strike;

    void Start()
    {
        label.enabled = false;
    }

    public void refreshStrike(List<Bubble> destroyed, List<Bubble> falling)
    {
        if (destroyed.Count + falling.Count == 0)
        {
            _strike = 0;
            return;
        }
        _strike++;
        if (_strike >= 2)
        {
            label.text = "Strike x" + _strike;
            label.enabled = true;
            CancelInvoke("hide");
            Invoke("hide", ShowTime);
        }
    }

    private void hide()
    {
        label.enabled = false;
    }
}
