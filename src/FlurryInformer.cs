/*
 * Builds analytics event parameters by mapping each Parameter value to a getter that returns its
 * current value as a string. Subclasses add getters for more parameters through their own
 * initGeters, reusing the same map. getValues asks the map for the requested parameters in order,
 * and getDictionaryParametersAndValues pairs them with their enum names for logging. Currency,
 * energy and level getters read GlobalDataKeeper when it exists and fall back to PlayerPrefs
 * otherwise, so values are available before game data loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parameters without a registered getter come back as empty strings.
/// </summary>
public class FlurryInformer
{
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each parameter can be registered only once
    /// across base and subclass setup.
    /// </summary>
    protected Dictionary<FlurryInformer.Parameter, FlurryInformer.getValueDelegate> _valueGeters = new Dictionary<FlurryInformer.Parameter, FlurryInformer.getValueDelegate>();
    protected FlurryTimers _timers;

    /// <summary>
    /// Leaves the map empty and _timers unset; subclasses using it must register getters and set
    /// timers themselves.
    /// </summary>
    public FlurryInformer()
    {
    }

    public FlurryInformer(FlurryTimers timers)
    {
        this._timers = timers;
        this.initGeters();
    }

    /// <summary>
    /// Must run exactly once per instance, because adding an already present key throws.
    /// </summary>
    protected void initGeters()
    {
        this._valueGeters.Add(FlurryInformer.Parameter.Soft_Currency, new FlurryInformer.getValueDelegate(this.getSoftCurrency));
        this._valueGeters.Add(FlurryInformer.Parameter.Hard_Currency, new FlurryInformer.getValueDelegate(this.getHardCurrency));
        this._valueGeters.Add(FlurryInformer.Parameter.Energy, new FlurryInformer.getValueDelegate(this.getEnergyCurrency));
        this._valueGeters.Add(FlurryInformer.Parameter.Level, new FlurryInformer.getValueDelegate(this.getCurrentLevelNumber));
        this._valueGeters.Add(FlurryInformer.Parameter.Progress_Level, new FlurryInformer.getValueDelegate(this.getProgressLevelNumber));
        this._valueGeters.Add(FlurryInformer.Parameter.Refill, new FlurryInformer.getValueDelegate(this.getRefilCount));
        this._valueGeters.Add(FlurryInformer.Parameter.Between_Lvl_Time, new FlurryInformer.getValueDelegate(this.getBetweenTime));
        this._valueGeters.Add(FlurryInformer.Parameter.Time, new FlurryInformer.getValueDelegate(this.getTime));
    }

    /// <summary>
    /// Output is index-aligned with the input array.
    /// </summary>
    public virtual string[] getValues(FlurryInformer.Parameter[] parameters)
    {
        int length = parameters.Length;
        string[] values = new string[length];
        for (int index = 0; index < length; ++index)
        {
            FlurryInformer.Parameter parameter = parameters[index];
            // An unmapped parameter logs an error and yields "" instead of failing the whole
            // event.
            if (this._valueGeters.ContainsKey(parameter))
                values[index] = this._valueGeters[parameter]();
            else
            {
                Debug.LogError("Not choise Get method for parameter: " + parameter.ToString());
                values[index] = string.Empty;
            }
        }
        return values;
    }

    public virtual Dictionary<string, string> getDictionaryParametersAndValues(FlurryInformer.Parameter[] parameters)
    {
        string[] values = this.getValues(parameters);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        int length = parameters.Length;
        // Keys are enum names such as "Soft_Currency"; a parameter listed twice makes Add throw.
        for (int index = 0; index < length; ++index)
            dictionary.Add(parameters[index].ToString(), values[index]);
        return dictionary;
    }

    public virtual void setUpOnFirstWinning()
    {
    }

    private string getSoftCurrency()
    {
        string str;
        // Values are passed through MathUtil.roundOff with 500 for soft currency and 10 for hard
        // currency before reporting.
        if (GlobalDataKeeper.runtime == null)
            str = MathUtil.roundOff(PlayerPrefs.GetInt("bananas", 0), 500).ToString();
        else
            str = MathUtil.roundOff(GlobalDataKeeper.runtime.bananas, 500).ToString();
        return str;
    }

    private string getHardCurrency()
    {
        string str;
        if (GlobalDataKeeper.runtime == null)
            str = MathUtil.roundOff(PlayerPrefs.GetInt("gems", 0), 10).ToString();
        else
            str = MathUtil.roundOff(GlobalDataKeeper.runtime.gems, 10).ToString();
        return str;
    }

    /// <summary>
    /// Falls back to a stored energy value that defaults to 5.
    /// </summary>
    private string getEnergyCurrency()
    {
        string str;
        if (GlobalDataKeeper.runtime == null)
            str = PlayerPrefs.GetInt("energy", 5).ToString();
        else
            str = GlobalDataKeeper.runtime.energy.ToString();
        return str;
    }

    /// <summary>
    /// Progress level is the next level to play; the current level below is the selected one. Both
    /// default to 1 from PlayerPrefs.
    /// </summary>
    private string getProgressLevelNumber()
    {
        string str;
        if (GlobalDataKeeper.runtime == null || GlobalDataKeeper.runtime.levelToPlay == null)
            str = PlayerPrefs.GetInt("levelToPlay", 1).ToString();
        else
            str = GlobalDataKeeper.runtime.levelToPlay.num.ToString();
        return str;
    }

    private string getCurrentLevelNumber()
    {
        string str;
        if (GlobalDataKeeper.runtime == null || GlobalDataKeeper.runtime.selectedLevel == null)
            str = PlayerPrefs.GetInt("levelToPlay", 1).ToString();
        else
            str = GlobalDataKeeper.runtime.selectedLevel.num.ToString();
        return str;
    }

    private string getTime()
    {
        // Reported in minutes, as FlurryTimers divides seconds by 60.
        return this._timers.getTimeFromFirstAwake().ToString();
    }

    private string getBetweenTime()
    {
        return MathUtil.roundOff(this._timers.getTimeFromBetweenLevel(), 10).ToString();
    }

    /// <summary>
    /// Counted as 5 minus current energy. For example, energy 3 gives "2", and energy above 5 gives
    /// a negative count.
    /// </summary>
    private string getRefilCount()
    {
        return (5 - int.Parse(this.getEnergyCurrency())).ToString();
    }

    public enum Parameter
    {
        Bubbles_Used,
        Time_Spent,
        Between_Lvl_Time,
        Score,
        Soft_Currency,
        Hard_Currency,
        Energy,
        Attempts,
        GoalAttempts,
        Progress_Level,
        Bubbles_Left,
        Level,
        Pop_Bubbles_Left,
        Time,
        Screen_Reference,
        Bought,
        Price,
        Refill,
        Currency,
        Jewels_Given,
    }

    /// <summary>
    /// Getters take no arguments and read live game state at call time.
    /// </summary>
    protected delegate string getValueDelegate();
}
