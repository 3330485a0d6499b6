/*
 * Reads every island's goal chains from the Goals resource into one flat list and keeps each
 * goal's state in step with a saved progress number per chain. init must run first: it loads the
 * goals and then calls refreshStates, which derives every state from PlayerPrefs. addCompleteGoal
 * and acceptCompletedGoal change one goal's state, and save then recounts that whole chain into
 * its number. The query methods only filter this list by state, island, level or type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The goal chains of every island (Resources/Goals) and how far the player is along each. A
/// chain's progress is saved as "GoalsProgress_Pack{island}_Chain{chain}": twice the goals
/// accepted, plus one while its current goal is completed and not yet accepted.
/// </summary>
public class GlobalGoalsController
{
    private List<GoalInfo> _goals = new List<GoalInfo>();

    public void init()
    {
        _goals.Clear();
        XmlDocument document = new XmlDocument();
        document.LoadXml(Resources.Load<TextAsset>("Goals").text);
        XmlNodeList islands = document.DocumentElement.SelectNodes("island");
        // Islands past CountIsland and chains past CountChainsInIsland are skipped; the goals
        // inside a chain have no limit. Island and chain are kept as indexes from 0.
        for (int i = 0; i < islands.Count && i < OverallConsts.CountIsland; i++)
        {
            XmlNodeList chains = islands[i].SelectNodes("chain");
            for (int j = 0; j < chains.Count && j < OverallConsts.CountChainsInIsland; j++)
            {
                XmlNodeList goals = chains[j].SelectNodes("goal");
                for (int k = 0; k < goals.Count; k++)
                {
                    _goals.Add(readGoal(goals[k], i, j, k));
                }
            }
        }
        refreshStates();
    }

    private GoalInfo readGoal(XmlNode node, int island, int chain, int index)
    {
        GoalInfo goal = new GoalInfo();
        goal.island = island;
        goal.chain = chain;
        goal.indexInChain = index;
        goal.kind = node.Attributes["kind"].Value;
        goal.reward = int.Parse(node.Attributes["reward"].Value);
        goal.count = node.Attributes["count"] != null ? int.Parse(node.Attributes["count"].Value) : 0;
        // An island's stars goal belongs to its last level.
        goal.level = node.Attributes["level"] != null ? int.Parse(node.Attributes["level"].Value) : (island + 1) * OverallConsts.CountLevelsInPack;
        // Only these three kinds are enum names; any other kind is a pop goal and must have a
        // "bubbles" attribute. "7-9" gives types 7 to 9, and a single "5" gives 5 to 5, because
        // the first and last parts are the same.
        if (goal.kind == "AllStarsInPack" || goal.kind == "Bounce" || goal.kind == "FewShots")
        {
            goal.type = (GoalInfo.Type)Enum.Parse(typeof(GoalInfo.Type), goal.kind);
        }
        else
        {
            goal.type = GoalInfo.Type.PopBubbles;
            string[] range = node.Attributes["bubbles"].Value.Split('-');
            goal.firstBubbleType = int.Parse(range[0]);
            goal.lastBubbleType = int.Parse(range[range.Length - 1]);
        }
        return goal;
    }

    /// <summary> Reads every chain's progress again, e.g. after it came from the cloud. </summary>
    public void refreshStates()
    {
        foreach (GoalInfo goal in _goals)
        {
            int progress = PlayerPrefs.GetInt(progressKey(goal.island, goal.chain), 0);
            // Example: a saved 5 gives 2 accepted, so goals 0 and 1 are Accepted, goal 2 is
            // Completed (5 is odd), and goal 3 onward is Close. New is never saved, so a reload
            // turns it into Open.
            int accepted = progress / 2;
            if (goal.indexInChain < accepted)
            {
                goal.state = GoalInfo.State.Accepted;
            }
            else if (goal.indexInChain == accepted)
            {
                goal.state = progress % 2 == 1 ? GoalInfo.State.Completed : GoalInfo.State.Open;
            }
            else
            {
                goal.state = GoalInfo.State.Close;
            }
        }
    }

    public void addCompleteGoal(GoalInfo goal)
    {
        // Only an Open or New goal can become Completed, so calling this again for the same goal
        // changes nothing.
        if (goal == null || !goal.isOpen())
        {
            return;
        }
        goal.state = GoalInfo.State.Completed;
        save(goal.island, goal.chain);
    }

    /// <summary> Accepts a completed goal; newGoal is the next goal of its chain, now open, or null. </summary>
    public void acceptCompletedGoal(GoalInfo goal, out GoalInfo newGoal)
    {
        newGoal = null;
        if (goal.state != GoalInfo.State.Completed)
        {
            return;
        }
        goal.state = GoalInfo.State.Accepted;
        // The next goal has the following index in the same island and chain; after the last goal
        // of a chain there is none.
        newGoal = _goals.Find(g => g.island == goal.island && g.chain == goal.chain && g.indexInChain == goal.indexInChain + 1);
        if (newGoal != null)
        {
            newGoal.state = GoalInfo.State.New;
        }
        // Example: accepting goal 2 with goals 0 and 1 already accepted saves 3 * 2 + 0 = 6,
        // because New adds nothing to the count.
        save(goal.island, goal.chain);
    }

    public List<GoalInfo> getAllCompletedGoals()
    {
        return _goals.FindAll(g => g.state == GoalInfo.State.Completed);
    }

    /// <summary> Open stars goals that the islands' stars already meet. </summary>
    public List<GoalInfo> getGlobalCompleteGoals()
    {
        // Full stars means 3 for each level of the pack.
        return _goals.FindAll(g => g.isOpen() && g.type == GoalInfo.Type.AllStarsInPack
            && Common.getGainedStars(g.island) == 3 * OverallConsts.CountLevelsInPack);
    }

    public List<GoalInfo> getAllOpen()
    {
        return _goals.FindAll(g => g.isOpen());
    }

    public List<GoalInfo> getOnPackOpen(int indexLevelPack)
    {
        return _goals.FindAll(g => g.isOpen() && g.island == indexLevelPack);
    }

    /// <summary> The open goal to meet on a level, or null. </summary>
    public GoalInfo getOpenOnLevel(int levelNum)
    {
        // The first match in load order wins. Stars goals are left out because they are met by the
        // island's stars, not on one level.
        return _goals.Find(g => g.isOpen() && g.level == levelNum && g.type != GoalInfo.Type.AllStarsInPack);
    }

    public bool haveComleted()
    {
        return getAllCompletedGoals().Count != 0 || getGlobalCompleteGoals().Count != 0;
    }

    private void save(int island, int chain)
    {
        int accepted = 0;
        bool completed = false;
        foreach (GoalInfo goal in _goals)
        {
            if (goal.island == island && goal.chain == chain)
            {
                accepted += goal.state == GoalInfo.State.Accepted ? 1 : 0;
                // Any completed goal in the chain adds the odd one to the saved number.
                completed |= goal.state == GoalInfo.State.Completed;
            }
        }
        PlayerPrefs.SetInt(progressKey(island, chain), accepted * 2 + (completed ? 1 : 0));
        PlayerPrefs.Save();
    }

    private static string progressKey(int island, int chain)
    {
        return string.Format("GoalsProgress_Pack{0}_Chain{1}", island, chain);
    }
}
