/*
 * Extends the analytics informer with in-level values: bubbles left, used and remaining in the
 * grid, time spent on the level, score and attempt counts. Getters are registered by running the
 * base initGeters and then this class's own, which has a disjoint set of keys. Attempt counts are
 * per level and kept in PlayerPrefs. Each construction, which happens when a game scene starts,
 * increments both the attempt and goal-attempt counters for the selected level.
 */
using UnityEngine;

public class FlurryInformerGame : FlurryInformer
{
  private BirdController _birdController;
  private CounterTypes _counterTypes;

  /// <summary>
  /// Needs GlobalDataKeeper.runtime.selectedLevel to be set, because setUpAttempt reads it.
  /// </summary>
  public FlurryInformerGame(FlurryTimers timers, BirdController birdController, CounterTypes counterTypes)
  {
    // Base getters first, then game getters; their key sets are disjoint, so Add does not throw.
    base.initGeters();
    this.initGeters();
    this._birdController = birdController;
    this._counterTypes = counterTypes;
    this._timers = timers;
    // Counts this scene start as one more attempt, both overall and for goals.
    this.setUpAttempt(string.Empty, false);
    this.setUpAttempt("Goal", false);
  }

  /// <summary>
  /// Hides the base method, so the base version must be called explicitly, as the constructor does.
  /// </summary>
  protected new void initGeters()
  {
    this._valueGeters.Add(FlurryInformer.Parameter.Pop_Bubbles_Left, new FlurryInformer.getValueDelegate(this.getPopBubblesLeft));
    this._valueGeters.Add(FlurryInformer.Parameter.Bubbles_Left, new FlurryInformer.getValueDelegate(this.getBubblesLeft));
    this._valueGeters.Add(FlurryInformer.Parameter.Bubbles_Used, new FlurryInformer.getValueDelegate(this.getBubblesUsed));
    this._valueGeters.Add(FlurryInformer.Parameter.Time_Spent, new FlurryInformer.getValueDelegate(this.getSpentOnLevelTime));
    this._valueGeters.Add(FlurryInformer.Parameter.Score, new FlurryInformer.getValueDelegate(this.getScore));
    this._valueGeters.Add(FlurryInformer.Parameter.Attempts, new FlurryInformer.getValueDelegate(this.getAttempts));
    this._valueGeters.Add(FlurryInformer.Parameter.GoalAttempts, new FlurryInformer.getValueDelegate(this.getGoalAttempts));
  }

  public override void setUpOnFirstWinning()
  {
    this.setUpAttempt(string.Empty, true);
  }

  /// <summary>
  /// Keys look like "AttemptNum7" or "GoalAttemptNum7". With withDelete the key is removed first,
  /// so the count restarts at 1.
  /// </summary>
  private void setUpAttempt(string prefix = "", bool withDelete = false)
  {
    int levelNumber = GlobalDataKeeper.runtime.selectedLevel.num;
    string key = prefix + "AttemptNum" + levelNumber.ToString();
    if (withDelete)
      PlayerPrefs.DeleteKey(key);
    int val = PlayerPrefs.GetInt(key, 0) + 1;
    PlayerPrefs.SetInt(key, val);
  }

  private string getPopBubblesLeft()
  {
    return this._counterTypes.getCountBubblesInGrid().ToString();
  }

  private string getBubblesLeft()
  {
    return this._birdController.getCountAvailableBubble().ToString();
  }

  private string getBubblesUsed()
  {
    return this._birdController.getCountUsedBubbles().ToString();
  }

  private string getSpentOnLevelTime()
  {
      return MathUtil.roundOff(this._timers.getTimeSpentOnLevel(), 10).ToString();
  }

  private string getScore()
  {
    return MathUtil.roundOff(ScoreController.runtime.getScore(), 500).ToString();
  }

  /// <summary>
  /// Defaults to 1 if no attempt was stored yet.
  /// </summary>
  private string getAttempts()
  {
    int levelNumber = GlobalDataKeeper.runtime.selectedLevel.num;
    string key = "AttemptNum" + levelNumber.ToString();
    return PlayerPrefs.GetInt(key, 1).ToString();
  }

  private string getGoalAttempts()
  {
    int levelNumber = GlobalDataKeeper.runtime.selectedLevel.num;
    string key = "GoalAttemptNum" + levelNumber.ToString();
    return PlayerPrefs.GetInt(key, 1).ToString();
  }
}
