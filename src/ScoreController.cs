using UnityEngine;

/// <summary>
/// The score of the level being played, shown on labelScore.
/// </summary>
public class ScoreController : MonoBehaviour
{
    public static ScoreController runtime;

    public UILabel labelScore;

    private int _score;
    private bool _bonusApplied;

    void Awake()
    {
        runtime = this;
    }

    public void addScore(int score)
    {
        _score += score;
        refreshLabel();
    }

    public int getScore()
    {
        return _score;
    }

    public void resetScore()
    {
        _score = 0;
        _bonusApplied = false;
        refreshLabel();
    }

    /// <summary> Super Scorer doubles the score once, at the end of the level. </summary>
    public void scoreMultiplyBonus()
    {
        if (!_bonusApplied && BoostController.boostIsBought(BoostInfo.Type.B_SUPER_SCORER))
        {
            _bonusApplied = true;
            _score *= 2;
            refreshLabel();
        }
    }

    private void refreshLabel()
    {
        labelScore.text = _score.ToString();
    }
}
