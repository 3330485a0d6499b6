/*
 * Counts seconds since first launch, since the last level was opened, and within the current
 * level. Once init() runs, a one-second Invoke loop drives all three counters. The first-launch
 * and between-level counters persist in PlayerPrefs when the component is destroyed. Getters and
 * resets do nothing useful before init(), and getters log an error and return 0.
 */
using UnityEngine;

public class FlurryTimers : MonoBehaviour
{
  private int _timeSpent;
  private int _timeFirstAwake;
  private int _timeBetweenLevel;
  private bool _alredyInit;

  /// <summary>
  /// Repeat calls are ignored, so the tick loop is never scheduled twice.
  /// </summary>
  public void init()
  {
    if (this._alredyInit)
      return;
    this._alredyInit = true;
    this.initFirstAwake();
    this.initBetweenLevel();
    this.initSpent();
    // Starts the tick loop; OnOneSecond re-schedules itself.
    this.Invoke("OnOneSecond", 1f);
  }

  /// <summary>
  /// Cancelling first keeps at most one pending tick, then all three counters advance by one
  /// second.
  /// </summary>
  private void OnOneSecond()
  {
    this.CancelInvoke("OnOneSecond");
    ++this._timeSpent;
    ++this._timeFirstAwake;
    ++this._timeBetweenLevel;
    this.Invoke("OnOneSecond", 1f);
  }

  private void OnDestroy()
  {
    if (!this._alredyInit)
      return;
    // First-awake time is saved in whole minutes, and initFirstAwake multiplies back by 60, so
    // leftover seconds are dropped. For example, 150 s is saved as 2 and restored as 120 s.
    PlayerPrefs.SetInt("timeonfirstawake", this._timeFirstAwake / 60);
    PlayerPrefs.SetInt("timebetweenlvl", this._timeBetweenLevel);
  }

  /// <summary>
  /// Returns minutes, while the other two getters return seconds.
  /// </summary>
  public int getTimeFromFirstAwake()
  {
    if (!this._alredyInit)
    {
      Debug.LogError("Class FlurryTimer not init");
      return 0;
    }
    return this._timeFirstAwake / 60;
  }

  public int getTimeFromBetweenLevel()
  {
    if (!this._alredyInit)
    {
      Debug.LogError("Class FlurryTimer not init");
      return 0;
    }
    return this._timeBetweenLevel;
  }

  public int getTimeSpentOnLevel()
  {
    if (!this._alredyInit)
    {
      Debug.LogError("Class FlurryTimer not init");
      return 0;
    }
    return this._timeSpent;
  }

  /// <summary>
  /// Called after a win, so the between-level time measures time until the next level is opened.
  /// </summary>
  public void openedNewLevel()
  {
    if (!this._alredyInit)
      return;
    this._timeBetweenLevel = 0;
  }

  /// <summary>
  /// Resets only the in-level timer; the between-level time keeps counting.
  /// </summary>
  public void startLevel()
  {
    if (!this._alredyInit)
      return;
    this._timeSpent = 0;
  }

  private void initFirstAwake()
  {
    this._timeFirstAwake = PlayerPrefs.GetInt("timeonfirstawake", 0) * 60;
  }

  private void initBetweenLevel()
  {
    this._timeBetweenLevel = PlayerPrefs.GetInt("timebetweenlvl", 0);
  }

  private void initSpent()
  {
    this._timeSpent = 0;
  }
}
