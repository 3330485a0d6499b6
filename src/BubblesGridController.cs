/*
 * Holds the level's bubble grid as a list of rows, where each row is a list of cells and null
 * means empty, and answers neighbor, row and type queries over it. The public init builds the grid
 * from the selected level and hands the same row lists to the queue, enshrined and interaction
 * controllers, so the other methods rely on it having run. addMovingBubble puts a bubble that has
 * stopped moving into the nearest free cell and passes it to the interaction controller. saveState
 * and revertState keep a stack of type-and-distance snapshots for undo, and checkerWinLose is a
 * coroutine that runs the end-of-level sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class BubblesGridController : MonoBehaviour, IUndo
{
    /// <summary>
    /// Enabled while checkerWinLose plays the end-of-level sequence and disabled again after the
    /// popup opens; init only logs an error when it is unassigned.
    /// </summary>
    public BoxCollider _collider;

    /// <summary>
    /// Indexed [row][column]. Rows are appended or trimmed only at the end, so the row count is the
    /// grid height.
    /// </summary>
    private List<List<Bubble>> _bubbles;
    private ScoreStriker _scoreStriker;
    private BubbleCreator _bubbleCreator;

    private LemurController _lemurController;
    private GridScroller _scroleController;
    private EnshrinedBubblesController _enshrinedController;
    private WinLoseController _winLoseController;
    private BirdController _birdController;
    private QueueBubbles _queueBubbles;
    private CounterTypes _counterTypes;
    private UndoController _undoController;

    private GoalsReminderController _goalsReminderController;
    private BubbleInteractionController _bubbleInteractionController;

    /// <summary>
    /// Snapshots with the newest on top: each saveState pushes one and each revertState pops one,
    /// so a revert without a matching save throws InvalidOperationException from Stack.Pop.
    /// </summary>
    private Stack<List<List<BubbleUndoInfo>>> _states = new Stack<List<List<BubbleUndoInfo>>>();

    /// <summary>
    /// One saved cell: index is the integer bubble type and enshrined is the enshrined distance; a
    /// vacant cell is stored as the Empty type with -1.
    /// </summary>
    private struct BubbleUndoInfo
    {
        public int index;
        public int enshrined;
    }

    /// <summary>
    /// Order matters here. The BubbleCreator component is added before the grid is built because
    /// the private init creates every bubble through it. The finished _bubbles list is then shared
    /// with the queue, enshrined and interaction controllers. The score is reset, and the selected
    /// level is also recorded as the last played one.
    /// </summary>
    public void init(LemurController lemurController, BirdController birdController, GridScroller scroleController,
                     QueueBubbles queueBubbles, CounterTypes counterTypes, ScoreStriker scoreStriker, UndoController undoController,
                     GoalsReminderController goalsReminderController)
    {
        _goalsReminderController = goalsReminderController;
        _bubbleCreator = gameObject.AddComponent<BubbleCreator>();
        _birdController = birdController;
        _lemurController = lemurController;
        _scroleController = scroleController;
        _queueBubbles = queueBubbles;
        _counterTypes = counterTypes;
        _scoreStriker = scoreStriker;
        _undoController = undoController;

        if (_collider == null)
        {
            Debug.LogError("not choised BoxCollider in BubbleGridController");
        }

        _winLoseController = new WinLoseController(birdController, counterTypes);
        ScoreController.runtime.resetScore();

        transform.localScale = new Vector3(GameScreenConsts.ScaleBubbleGrid, GameScreenConsts.ScaleBubbleGrid, 1f);
        LevelInfo levelInfo = GlobalDataKeeper.runtime.selectedLevel;
        GlobalDataKeeper.runtime.lastPlayedLevel = levelInfo;
        int width = levelInfo.staticInfo.width;
        int height = levelInfo.staticInfo.height;
        List<List<int>> bubblesField = levelInfo.staticInfo.bubblesField;
        _bubbles = init(bubblesField, height, width);

        _queueBubbles.init(_bubbles);

        _enshrinedController = new EnshrinedBubblesController(_bubbles, this);
        // In a valid starting layout this list comes back empty; if it does not, only an error is
        // logged and play continues.
        List<Bubble> destroyBubble = _enshrinedController.calculateEnshrined();
        if (destroyBubble.Count != 0)
        {
            Debug.LogError("Not enshrined bubbles in start grid");
        }

        _bubbleInteractionController = gameObject.AddComponent<BubbleInteractionController>();
        _bubbleInteractionController.init(_bubbles, this, _counterTypes,
                                       _scroleController, _birdController,
                                       _winLoseController, _enshrinedController,
                                       _queueBubbles, _scoreStriker,
                                       _goalsReminderController);
    }

    /// <summary>
    /// Turns a flying bubble into a grid bubble. It is reparented under the BubbleCreator's
    /// transform with unit scale and z set to 0, loses its UIPanel and Rigidbody, and gets the grid
    /// sprite depth and a collider radius scaled by the sprite's x scale. It is then stored in the
    /// empty cell chosen around bubble, which is the grid bubble it hit, or null to search the top
    /// row.
    /// </summary>
    public void addMovingBubble(MovingBubble movingBubble, Bubble bubble)
    {
        EventDispatcher.Instance.Dispatch("DisableTouchBlock", new System.EventArgs());
        GameObject gameObjectMovingBubble = movingBubble.gameObject;
        Bubble baseBubbleComponent = gameObjectMovingBubble.GetComponent<Bubble>();

        gameObjectMovingBubble.transform.parent = _bubbleCreator.transform;
        gameObjectMovingBubble.transform.localScale = Vector2.one;
        gameObjectMovingBubble.transform.localPosition = new Vector3(gameObjectMovingBubble.transform.localPosition.x,
                                                                     gameObjectMovingBubble.transform.localPosition.y,
                                                                     0f);
        baseBubbleComponent.changeLayer("Bubble");
        baseBubbleComponent.sprite.ParentHasChanged();
        // Unity's Destroy is deferred to the end of the frame, so these components are still
        // attached for the rest of this call.
        Destroy(gameObjectMovingBubble.GetComponent<UIPanel>());
        Destroy(gameObjectMovingBubble.GetComponent<Rigidbody>());
        baseBubbleComponent.sprite.depth = NGUIDepthConsts.BubbleInGridDepth;

        baseBubbleComponent.sprite.MakePixelPerfect();
        gameObjectMovingBubble.GetComponent<SphereCollider>().radius = GameScreenConsts.BubbleColliderRadius * baseBubbleComponent.sprite.transform.localScale.x;
        gameObjectMovingBubble.GetComponent<SphereCollider>().center = Vector3.zero;

        Vector2 position = calculatePositionInGrid(gameObjectMovingBubble, bubble);
        baseBubbleComponent.initInGrid(this, (int)position.x, (int)position.y, true);
        // A chosen cell at a row index equal to height lies just past the last row, so one row of
        // empty cells is appended before the bubble is stored there.
        if ((int)position.x >= height)
        {
            addString();
        }
        _bubbles[(int)position.x][(int)position.y] = baseBubbleComponent;

        // The new bubble's enshrined distance is set from its occupied neighbors before either
        // interaction runs.
        List<Bubble> neighbors = getNeighbors(baseBubbleComponent);
        int minEnshrined = _enshrinedController.getMinEnshrined(neighbors);
        baseBubbleComponent.enshrinedDistance = minEnshrined + 1;

        //Interactions
        _bubbleInteractionController.physicalInteractionBubble(baseBubbleComponent);
        _bubbleInteractionController.logicInteractionBubble(baseBubbleComponent);
    }

    /// <summary>
    /// Records the type and enshrined distance of every cell in rows 0 to height-1, keeping each
    /// row's own length. Bubble objects are not stored, so revertState rebuilds or retypes bubbles
    /// from these values.
    /// </summary>
    public void saveState()
    {
        List<List<BubbleUndoInfo>> store = new List<List<BubbleUndoInfo>>();
        for (int i = 0; i < height; i++)
        {
            store.Add(new List<BubbleUndoInfo>());
            for (int j = 0; j < _bubbles[i].Count; j++)
            {
                Bubble bubble = _bubbles[i][j];
                BubbleUndoInfo undoInfo;
                if (bubble != null)
                {
                    undoInfo.enshrined = bubble.enshrinedDistance;
                    undoInfo.index = (int)bubble.getType();
                }
                else
                {
                    undoInfo.enshrined = -1;
                    undoInfo.index = (int)BubbleTypes.Empty;
                }

                store[i].Add(undoInfo);
            }
        }
        _states.Push(store);
    }

    /// <summary>
    /// Restores the newest snapshot. It first destroys every object under FallingBubblesParent and
    /// grows the rows and cells to the snapshot's shape. Each cell then gets its bubble created,
    /// removed or retyped so that its type matches, and a cell whose type already matches is left
    /// alone. Rows the snapshot did not have are emptied, trailing empty rows are trimmed, and the
    /// scroller is updated at once.
    /// </summary>
    public void revertState()
    {
        // count is read once. Destroy is deferred, so GetChild(i) sees the same children for the
        // whole loop.
        int count = GameObjectStorages.runtime.FallingBubblesParent.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform fallingBubble = GameObjectStorages.runtime.FallingBubblesParent.GetChild(i);
            fallingBubble.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(fallingBubble.gameObject);
        }

        List<List<BubbleUndoInfo>> oldState = _states.Pop();

        for (int lineIndex = 0; lineIndex < oldState.Count; lineIndex++)
        {
            // After trimming, the grid can have fewer rows or cells than the snapshot, so the
            // missing ones are added as null before indexing.
            if(_bubbles.Count <= lineIndex)
            {
                _bubbles.Add(new List<Bubble>());
            }
            for (int bubbleIndex = 0; bubbleIndex < oldState[lineIndex].Count; bubbleIndex++)
            {
                if(_bubbles[lineIndex].Count <= bubbleIndex)
                {
                    _bubbles[lineIndex].Add(null);
                }

                Bubble oldBubble = _bubbles[lineIndex][bubbleIndex];
                int oldBubbleIndex = oldState[lineIndex][bubbleIndex].index;
                int oldEnshrinedDistance = oldState[lineIndex][bubbleIndex].enshrined;

                // There are three cases. A saved bubble over an empty cell is recreated with its
                // saved distance. A saved empty cell over a live bubble removes that bubble from
                // the counters and destroys it. A different saved type retypes the existing object
                // in place.
                if(oldBubble == null && oldBubbleIndex != (int)BubbleTypes.Empty)
                {
                    // Create new bubble
                    Bubble newBubble = _bubbleCreator.createBubble(oldBubbleIndex, "Bubble", true, _counterTypes);
                    newBubble.initInGrid(this, lineIndex, bubbleIndex, false);
                    newBubble.enshrinedDistance = oldEnshrinedDistance;
                    _bubbles[lineIndex][bubbleIndex] = newBubble;
                }else if(oldBubble != null && oldBubbleIndex != (int)oldBubble.getType())
                {
                    if(oldBubbleIndex == (int)BubbleTypes.Empty)
                    {
                        // Destroy bubble
                        _bubbles[lineIndex][bubbleIndex] = null;
                        _counterTypes.removedBubbles(oldBubble);
                        oldBubble.simpleDestroy(0f, false, false, true);
                    }else
                    {
                        // Change bubble
                        BubbleCreator.changeBubble(oldBubble, oldBubbleIndex, true, _counterTypes);
                        oldBubble.enshrinedDistance = oldEnshrinedDistance;
                    }

                }

            }
        }

        // Rows from the snapshot's row count onward were added after the save, so their bubbles
        // are removed from the counters and destroyed.
        for (int i = oldState.Count; i < _bubbles.Count; i++)
        {
            foreach (Bubble bubble in _bubbles[i])
            {
                if (bubble != null)
                {
                    _counterTypes.removedBubbles(bubble);
                    bubble.simpleDestroy(0f, false, false, true);
                }
            }
            // Destroy takes effect at the end of the frame, so the row drops its bubbles now.
            _bubbles[i].Clear();
        }

        stabilizeHeight();
        _scroleController.updateScrollImidiate(0.5f);
    }

    /// <summary>
    /// Takes the coordinates BubbleUtils gives for the bubble's row and column and keeps those
    /// whose row exists and whose cell is filled. ReferenceEquals compares the raw reference and
    /// bypasses Unity's overloaded null test, so a destroyed bubble still stored in a cell is
    /// returned.
    /// </summary>
    public List<Bubble> getNeighbors(Bubble bubble)
    {
        List<Vector2> neighborCoordinats = BubbleUtils.getNeighborsCoordinates(bubble.getNumberString(), bubble.getNumberColumn());
        List<Bubble> neighbors = new List<Bubble>();
        foreach (Vector2 coordinat in neighborCoordinats)
        {
            if (_bubbles.Count > (int)coordinat.x && !ReferenceEquals(_bubbles[(int) coordinat.x][(int) coordinat.y], null))
            {
                neighbors.Add(_bubbles[(int)coordinat.x][(int)coordinat.y]);
            }
        }

        return neighbors;
    }

    /// <summary>
    /// Returns the distinct bubbles next to the group but not in it, compared with BubbleComparer,
    /// in the order they are found. Example: if A touches B and C, and B touches A, C and D, then
    /// the group {A, B} gives C, D.
    /// </summary>
    public List<Bubble> getNeighbors(List<Bubble> bubbles)
    {
        List<Bubble> neighbors = new List<Bubble>();
        foreach (Bubble bubble in bubbles)
        {
            List<Bubble> newNeighbors = getNeighbors(bubble);
            foreach (Bubble newNeighbor in newNeighbors)
            {

                if(!(bubbles.Contains(newNeighbor, new BubbleComparer()) ||
                     neighbors.Contains(newNeighbor, new BubbleComparer())))
                {
                    neighbors.Add(newNeighbor);
                }
            }
        }
        return neighbors;
    }

    /// <summary>
    /// Returns the grid's own row list, so changes to the returned list change the grid.
    /// </summary>
    public List<Bubble> getString(Bubble bubble)
    {
        return _bubbles[bubble.getNumberString()];
    }

    /// <summary>
    /// An out-of-range row gives a new empty list that is not part of the grid.
    /// </summary>
    public List<Bubble> getString(int numberString)
    {
        if (numberString < 0 || numberString >= height)
        {
            return new List<Bubble>();
        }

        return _bubbles[numberString];
    }

    /// <summary>
    /// Scans rows in order and columns within each row, skipping empty cells; returns an empty list
    /// when nothing matches.
    /// </summary>
    public List<Bubble> getBubblesByType(BubbleTypes type)
    {
        List<Bubble> resultBubbles = new List<Bubble>();
        foreach (List<Bubble> row in _bubbles)
        {
            foreach (Bubble bubble in row)
            {
                if(bubble != null && bubble.getType() == type)
                {
                    resultBubbles.Add(bubble);
                }
            }
        }
        return resultBubbles;
    }

    /// <summary>
    /// Both bounds are inclusive and are compared as the enum's integer values.
    /// </summary>
    public List<Bubble> getBubblesByType(BubbleTypes fromType, BubbleTypes toType)
    {
        List<Bubble> resultBubbles = new List<Bubble>();
        foreach (List<Bubble> row in _bubbles)
        {
            foreach (Bubble bubble in row)
            {
                if (bubble != null && (int)bubble.getType() >= (int)fromType && (int)bubble.getType() <= (int)toType)
                {
                    resultBubbles.Add(bubble);
                }
            }
        }
        return resultBubbles;
    }

    public List<Bubble> getBubblesByCollor(Bubble.ColorBubble color)
    {
        List<Bubble> resultBubbles = new List<Bubble>();
        foreach (List<Bubble> row in _bubbles)
        {
            foreach (Bubble bubble in row)
            {
                if (bubble != null && bubble.getColor() == color)
                {
                    resultBubbles.Add(bubble);
                }
            }
        }
        return resultBubbles;
    }

    /// <summary>
    /// Picks the empty neighbor cell of the hit bubble that is closest to the flying bubble's local
    /// position. Neighbor rows at or beyond height count as empty and are not read, because those
    /// rows do not exist yet.
    /// </summary>
    private Vector2 calculatePositionInGrid(GameObject movingBubbleObject, Bubble bubbleReaction)
    {
        if (bubbleReaction == null)
        {
            return calculatePositionInGrid(movingBubbleObject);
        }

        // Get neighbors and select empties.
        List<Vector2> neighborsCoordinats = BubbleUtils.getNeighborsCoordinates(bubbleReaction.getNumberString(),
                                                                                bubbleReaction.getNumberColumn());
        List<Vector2> emptyNeighbors = new List<Vector2>();
        foreach (Vector2 neighbor in neighborsCoordinats)
        {
            if ((int)neighbor.x >= height)
            {
                emptyNeighbors.Add(neighbor);
                continue;
            }

            if (_bubbles[(int)neighbor.x][(int)neighbor.y] == null)
            {
                emptyNeighbors.Add(neighbor);
            }
        }

        // A distance of 0 means nothing has been chosen yet. Later candidates replace the current
        // choice only when strictly closer, so with distances 40 then 25 the cell at 25 wins. With
        // no empty neighbor the result stays (0, 0).
        float distance = 0;
        Vector2 coordinateResult = new Vector2(0, 0);
        foreach (Vector2 neighbor in emptyNeighbors)
        {
            float tempDistance = Vector3.Distance(BubblePosition.getPosition((int)neighbor.x, (int)neighbor.y), movingBubbleObject.transform.localPosition);
            if ( distance == 0 || distance > tempDistance)
            {
                distance = tempDistance;
                coordinateResult = neighbor;
            }
        }

        return coordinateResult;
    }

    /// <summary>
    /// Used when no grid bubble was hit. It picks the row-0 column whose slot position is closest
    /// to the flying bubble, and a tie keeps the lower column.
    /// </summary>
    private Vector2 calculatePositionInGrid(GameObject movingBubbleObject)
    {
        float distance = 0;
        Vector2 coordinateResult = new Vector2(0, 0);
        for (int i = 0; i < GameScreenConsts.CountBubblesInString; i++)
        {
            float tempDistance = Vector3.Distance(BubblePosition.getPosition(0, i), movingBubbleObject.transform.localPosition);
            if (distance == 0 || distance > tempDistance)
            {
                distance = tempDistance;
                coordinateResult = new Vector2(0, i);
            }
        }
        return coordinateResult;
    }

    /// <summary>
    /// Waits for the delay first; a delay of 0 skips the wait. On a win or a loss it plays the
    /// matching animations, applies the score bonus and opens a popup, with _collider enabled for
    /// the duration. Otherwise it only calls ActiveLemur.
    /// </summary>
    public IEnumerator checkerWinLose(float delay)
    {
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        _birdController.completeDeltaLabel();

        if (_winLoseController.isLossing() || _winLoseController.isWinning())
        {
            if (_collider != null)
            {
                _collider.enabled = true;
            }

            _birdController.setActiveButtons(false);

            if (_winLoseController.isLossing())
            {
                _lemurController.activeLose();
                yield return new WaitForSeconds(1f);
            }
            else
            {
                _goalsReminderController.finalShow();
                // Uses the same 1.4 and 0.08 that are passed to fireworks. Example: with 5
                // available bubbles, 0.08 * 4 + 1.4 = 1.72 s; if the win animation reports 1.2 s,
                // the wait is max(1.72, 1.2) + 0.5 = 2.22 s.
                float timeFireworks = 0.08f * (_birdController.getCountAvailableBubble() - 1) + 1.4f;
                _birdController.fireworks(1.4f, 0.5f, 0.08f);

                float timeAnimation;
                _lemurController.activeWin(out timeAnimation);

                float maxTime = Mathf.Max(timeFireworks, timeAnimation) + 0.5f;
                yield return new WaitForSeconds(maxTime);
            }

            // Applied after the animations and before any popup reads the score.
            ScoreController.runtime.scoreMultiplyBonus();

            if (_winLoseController.isLossing())
            {
                // A doom hit or a sludged baby gets the LoseMessage popup with the matching text.
                // Any other loss gets OutOfBubbles, with the lemur's deactiveLose as its complete
                // handler.
                if (_winLoseController.getTouchedDoom() || _winLoseController.getSludgedBaby())
                {
                    PopUpLoseMessageShowEventArgs eventArgs = new PopUpLoseMessageShowEventArgs();
                    eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.None;
                    eventArgs.turnShadow = false;
                    eventArgs.isWin = false;
                    eventArgs.score = ScoreController.runtime.getScore();

                    eventArgs.message = _winLoseController.getTouchedDoom() ? "You hit\na doom bubble" : "A baby bubble\n got sludged!";
                    PopUpManager.Instance.Open("LoseMessage", eventArgs);
                }
                else
                {
                    PopUpOutOfBubblesShowEventArgs eventArgs = new PopUpOutOfBubblesShowEventArgs();
                    eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.None;
                    eventArgs.turnShadow = false;
                    eventArgs.isWin = false;
                    eventArgs.score = ScoreController.runtime.getScore();
                    eventArgs.birdController = _birdController;
                    eventArgs.completeHandler = _lemurController.deactiveLose;
                    PopUpManager.Instance.Open("OutOfBubbles", eventArgs);
                }
            }
            else
            {
                // A completed goal is recorded in the global goals controller before the WinLose
                // popup opens.
                if (GoalsController.runtime.goalIsComplete())
                {
                    _goalsReminderController.finalHide();
                    GoalInfo goal = GoalsController.runtime.getCurrentGoalInfo();
                    GlobalDataKeeper.runtime.globalGoalsController.addCompleteGoal(goal);
                }
                PopUpWinLoseShowEventArgs eventArgs = new PopUpWinLoseShowEventArgs();
                eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;
                eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
                eventArgs.colorShadow = new Color32(0, 0, 0, 180);
                eventArgs.isWin = !_winLoseController.isLossing();
                eventArgs.score = ScoreController.runtime.getScore();
                PopUpManager.Instance.Open("WinLose", eventArgs);
            }
            EventDispatcher.Instance.Dispatch("DisableTouchBlock", new System.EventArgs());
            if (_collider != null)
            {
                _collider.enabled = false;
            }
        }
        else
        {
            _lemurController.ActiveLemur();
        }
    }

    /// <summary>
    /// Builds rows 0 to initHeight-1 with initWidth cells each, read from initBubbles[row][column].
    /// Empty becomes null, and any other value becomes a new bubble of that integer type placed at
    /// its row and column. initBubbles needs at least that many rows and columns.
    /// </summary>
    private List<List<Bubble>> init(List<List<int>> initBubbles, int initHeight, int initWidth)
    {
        List<List<Bubble>> result = new List<List<Bubble>>();
        for (int i = 0; i < initHeight; i++)
        {
            result.Add(new List<Bubble>());
            for (int j = 0; j < initWidth; j++)
            {
                if (initBubbles[i][j] != (int)BubbleTypes.Empty)
                {
                    if (_bubbleCreator == null)
                        Debug.Log("_bubbleCreator");

                    Bubble bubble = _bubbleCreator.createBubble(initBubbles[i][j], "Bubble", true, _counterTypes);
                    bubble.initInGrid(this, i, j, false);
                    result[i].Add(bubble);
                }
                else
                {
                    result[i].Add(null);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Removes empty rows from the end of the grid and stops at the first row that holds a bubble,
    /// so earlier empty rows stay. A row with no cells counts as empty, and an all-empty grid ends
    /// with height 0.
    /// </summary>
    public void stabilizeHeight()
    {
        for (int i = _bubbles.Count - 1; i >= 0; i--)
        {
            bool isEmpty = true;
            for (int j = 0; j < _bubbles[i].Count; j++)
            {
                if (_bubbles[i][j] != null)
                {
                    isEmpty = false;
                    break;
                }
            }

            if (isEmpty)
            {
                _bubbles.RemoveAt(i);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Appends one row of CountBubblesInString empty cells, raising height by one.
    /// </summary>
    private void addString()
    {
        _bubbles.Add(new List<Bubble>());
        for (int i = 0; i < GameScreenConsts.CountBubblesInString; i++)
        {
            _bubbles[_bubbles.Count - 1].Add(null);
        }
    }

    public int height
    {
        get
        {
            return _bubbles.Count;
        }
    }
}
