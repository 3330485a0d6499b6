/*
 * Keeps a reused list of goal items for one level pack. init fetches the goals controller and
 * builds the list. refreshGoals refills the existing items in order, creates new ones from the
 * prefab only when more goals are open than there are items, and hides any surplus items. Items
 * are stacked downward under the object's first child, and isEmpty reports whether the controller
 * was missing or the last refresh found no goals.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Инициализирует и добавляет все загруженные цели в лист целей в интерфейсе.
/// </summary>
public class InterfaceGoalsItems : MonoBehaviour
{
    public GameObject GoalItemPrefab;

    private GlobalGoalsController _goalsController;
    private int _indexLevelPack;

    private bool _isEmpty;

    private System.Collections.Generic.List<GoalsListItem> _listItems = new System.Collections.Generic.List<GoalsListItem>();
    private float _firstPositionY = 150f;
    private float _deltaPositionY = 82f;

    private float _currentPositionY;

    public void init(int indexLevelPack)
    {
        this._goalsController = GlobalDataKeeper.runtime.globalGoalsController;
        this._indexLevelPack = indexLevelPack;

        if(this._goalsController == null)
        {
            Debug.LogError("Not found GlobalGoalsController");
            this._isEmpty = true;
            return;
        }

        this.refreshGoals();
    }

    public bool isEmpty()
    {
        return this._isEmpty;
    }

    public void refreshGoals()
    {
        var goals = this._goalsController.getOnPackOpen(this._indexLevelPack);

        var count = goals.Count;
        // No open goals marks the list empty and returns before any item is touched.
        if (count == 0)
        {
            this._isEmpty = true;
            return;
        }

        this._currentPositionY = this._firstPositionY;

        for (var i = 0; i < count; i++)
        {
            // Reused items keep the positions they were given when they were created; only new
            // items use the current y.
            if (i < this._listItems.Count)
            {
                this._listItems[i].init(goals[i]);
            }
            else
            {
                this.addGoal(goals[i]);
            }

            // The y advances for every goal, reused or new, so a new item lands at its own slot.
            // For example, a new third item sits at 150 - 2 × 82 = -14.
            this._currentPositionY -= this._deltaPositionY;
            this._listItems[i].gameObject.SetActive(true);
        }

        for (var i = count; i < this._listItems.Count; i++)
        {
            this._listItems[i].gameObject.SetActive(false);
        }

        this._isEmpty = count == 0;
    }

    private void addGoal(GoalInfo goal)
    {
        var clone = (GameObject) Instantiate(this.GoalItemPrefab);

        // A panel that comes with the prefab is disabled first so that it stops drawing at once,
        // since Destroy only takes effect at the end of the frame.
        var panel = clone.gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.enabled = false;
            Destroy(panel);
        }

        // Local scale is kept across the reparent, as the parent assignment would otherwise change
        // it.
        var localScale = clone.transform.localScale;
        clone.transform.parent = this.transform.GetChild(0);
        clone.transform.localPosition = new Vector3(0, this._currentPositionY, -3);
        clone.transform.localScale = localScale;

        var scriptGoalItem = clone.GetComponent<GoalsListItem>();
        scriptGoalItem.init(goal);
		this._listItems.Add(scriptGoalItem);
    }
}
