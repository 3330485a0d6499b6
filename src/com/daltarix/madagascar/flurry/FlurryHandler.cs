/*
 * Singleton that collects and sends Flurry analytics events. init() attaches FlurryTimers, starts
 * the default informer and opens the session. Game scenes swap in a FlurryInformerGame that can
 * report in-level values, and endGameScene swaps back. Event methods gather parameters from the
 * current informer and log them through FlurryWrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.daltarix.madagascar.flurry
{
    /// <summary>
    /// Several event hooks are empty, so calling them has no effect.
    /// </summary>
    public class FlurryHandler : Singleton<FlurryHandler>
    {
        private FlurryInformer _flurryInformer;
        private FlurryTimers _timers;

        /// <summary>
        /// Must run before any event or scene call, because they use _timers and _flurryInformer.
        /// </summary>
        public void init()
        {
            this._timers = base.gameObject.AddComponent<FlurryTimers>();
            this._timers.init();
            this._flurryInformer = new FlurryInformer(this._timers);
            // 600000 ms is ten minutes.
            FlurryWrapper.setContinueSessionMillis(600000L);
            FlurryWrapper.StartSession();
        }

        /// <summary>
        /// The game informer counts a new attempt as it is constructed, so this runs once per level
        /// start.
        /// </summary>
        public void startGameScene(BirdController birdController, CounterTypes counterTypes)
        {
            this._timers.startLevel();
            this._flurryInformer = new FlurryInformerGame(this._timers, birdController, counterTypes);
        }

        public void endGameScene()
        {
            this._flurryInformer = new FlurryInformer(this._timers);
        }

        /// <summary>
        /// Waits the given number of seconds before logging the event.
        /// </summary>
        private IEnumerator SendLogWithDelay(string nameLog, Dictionary<string, string> dictionary, float delay)
        {
            yield return new WaitForSeconds(delay);
            FlurryWrapper.LogEventWithParametrs(nameLog, dictionary);
        }

        public void BuyCurrency(string purchaceName, int index)
        {
        }

        /// <summary>
        /// Logs First_launch only once per install; the PlayerPrefs key marks that it was sent and
        /// is saved at once.
        /// </summary>
        public void EventStartGame()
        {
            string key = "Flurry:first_launch";
            if (PlayerPrefs.HasKey(key))
                return;
            PlayerPrefs.SetInt(key, 0);
            PlayerPrefs.Save();
            FlurryWrapper.LogEvent("First_launch");
            return;
        }

        /// <summary>
        /// Only "win" passes the guard at the top.
        /// </summary>
        public void EventPlayedLevel(string nameEvent)
        {
            if (nameEvent != "win")
                return;

            FlurryInformer.Parameter[]  parameters = new FlurryInformer.Parameter[8]
            {
                FlurryInformer.Parameter.Bubbles_Used,
                FlurryInformer.Parameter.Time_Spent,
                FlurryInformer.Parameter.Between_Lvl_Time,
                FlurryInformer.Parameter.Score,
                FlurryInformer.Parameter.Soft_Currency,
                FlurryInformer.Parameter.Hard_Currency,
                FlurryInformer.Parameter.Energy,
                FlurryInformer.Parameter.Attempts
            };

            // Values are collected before the attempt counter and timer resets below, so the event
            // reports the attempts and time of the run that just ended.
            Dictionary<string, string> dictionary = this._flurryInformer.getDictionaryParametersAndValues(parameters);
            int levelNumber = GlobalDataKeeper.runtime.selectedLevel.num;
            string eventName;
            if (nameEvent == "win")
            {
                eventName = "finish_lvl_";
                // Restarts the level's attempt count after a win.
                this._flurryInformer.setUpOnFirstWinning();
                // Restarts the between-level timer for the next level.
                this._timers.openedNewLevel();
            }
            else if (nameEvent == "lose")
            {
                eventName = "lose_level_";
                dictionary.Remove(FlurryInformer.Parameter.Attempts.ToString());
            }
            else
                eventName = "replay_finish_lvl_";
            // The level number is appended, so a win on level 12 logs "finish_lvl_12".
            FlurryWrapper.LogEventWithParametrs(eventName + levelNumber.ToString(), dictionary);
        }

        public void BuyBoost(BoostInfo.Type boost, string NameOfWindow)
        {
        }

        public void BuyEnergy()
        {
        }

        public void TatJoy(int points)
        {
        }

        public void BuyMoreBubble()
        {
        }

        public void ConnectFB()
        {
        }

        public void GetGoalCompleted(int NumOfLvl)
        {
        }

        public void GetChestCompleted()
        {
        }
    }
}
