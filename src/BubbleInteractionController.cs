/*
 * Resolves what happens around a bubble in the grid. physicalInteractionBubble pushes the bubble's
 * neighbours outward. logicInteractionBubble handles shots and matches: it gathers the bubbles to
 * destroy, clears their grid cells and finds the bubbles left hanging. It then passes these lists
 * to logicInteractionBubblePart2, which drops or destroys bubbles, updates counters, score and
 * goals, and schedules the win/lose check. When the PrefsAsunc preference is nonzero, the hanging
 * search goes through Loom.RunAsync, and part two is stored in mainThreadAction for the next
 * Update to run. init must run first, because every method reads the collaborators it stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubbleInteractionController : MonoBehaviour
{
    /// <summary>
    /// Holds one pending continuation. Each assignment replaces the previous one, and Update runs
    /// it once and then clears it.
    /// </summary>
    private System.Action mainThreadAction;
    
    void Update()
    {
        if (mainThreadAction != null)
        {
            mainThreadAction();
            mainThreadAction = null;
        }
    }
    
	/// <summary>
	/// This is the reference given to init, not a copy, so cells set to null here change the
	/// caller's grid. It is indexed [row][column], and null means an empty cell.
	/// </summary>
	private List<List<Bubble>> _bubbles;
	
	private CounterTypes _counterTypes;
	private BubblesGridController _bubbleGridController;
	private GridScroller _scroleController;
	private BirdController _birdController;
	private WinLoseController _winLoseController;
	private EnshrinedBubblesController _enshrinedController;
	private QueueBubbles _queueBubbles;
	private ScoreStriker _scoreStriker;
	private GoalsReminderController _goalsReminderController;
	
	/// <summary>
	/// Nothing here is checked for null, so each interaction method relies on init having stored
	/// every collaborator.
	/// </summary>
	public void init (List<List<Bubble>> bubbles, BubblesGridController bubbleGridController, CounterTypes counterTypes, GridScroller scroleController, BirdController birdController, WinLoseController winLoseController, EnshrinedBubblesController enshrinedController, QueueBubbles queueBubbles, ScoreStriker scoreStriker, GoalsReminderController goalsReminderController)
	{
		_bubbles = bubbles;
		
		_bubbleGridController = bubbleGridController;
		_counterTypes = counterTypes;
		_scroleController = scroleController;
		_birdController = birdController;
		_winLoseController = winLoseController;
		_enshrinedController = enshrinedController;
		_queueBubbles = queueBubbles;
		_scoreStriker = scoreStriker;
		_goalsReminderController = goalsReminderController;
	}

	//for spring
	public void physicalInteractionBubble (Bubble springBubble)
	{
		// Sets both push strengths: direct neighbours get 1 * 2 = 2, and the second ring gets 0.35
		// * 2 = 0.7.
		float factor = 2f;
		
		RepulsionBubble repulsionBubble = new RepulsionBubble();
		List<Bubble> bufferSpring = _bubbleGridController.getNeighbors(springBubble);
		// Records every bubble already pushed, starting with the spring bubble itself. The second
		// ring skips anything listed here, so no bubble is pushed twice.
		List<Bubble> saveInWholeBuffer = new List<Bubble>();
		//для автора пуска и его соседей
		saveInWholeBuffer.Add(springBubble);
		foreach (Bubble bubble in bufferSpring)
		{
            // Both rings are pushed relative to the spring bubble's local position, not to each
            // neighbour's own position.
            repulsionBubble.getRepulsion(bubble, springBubble.gameObject.transform.localPosition, 1 * factor);
			saveInWholeBuffer.Add(bubble);
		}
		
		//для соседей соседей автора пуска и .т.д
		foreach (Bubble bubble in bufferSpring)
		{
			// Only one further ring is reached: the neighbours of neighbours, and nothing deeper.
			List<Bubble> bufferBubble = _bubbleGridController.getNeighbors(bubble);
			foreach (Bubble bub in bufferBubble)
			{
				if (!saveInWholeBuffer.Contains(bub))
				{
                    repulsionBubble.getRepulsion(bub, springBubble.gameObject.transform.localPosition, 0.35f * factor);
					saveInWholeBuffer.Add(bub);
				}
			}
		}
	}
	
	//для выстрелов и матчей
	
	public void logicInteractionBubble (Bubble bubble)
	{
		//добавили пузырей
		_counterTypes.addedBubbles(bubble);
		
		// The bubble's own interaction gives the first destroy list. It is extended below with
		// contiguity results, and later with the bubble itself if it turns out to be hanging.
		List<Bubble> forDestroyer = bubble.interaction();
		List<BubbleTypes> forChangeType = new List<BubbleTypes>();
		
		// Nonreacting bubbles skip neighbour reactions. Otherwise each neighbour of the destroyed
		// set is told which bubbles went and may append to forChangeType.
		if (bubble.getColor() != Bubble.ColorBubble.Nonreacting)
		{
			List<Bubble> needReactingNeighbors = _bubbleGridController.getNeighbors(forDestroyer);
			foreach (Bubble bub in needReactingNeighbors)
			{
				bub.destoyedNeighborsReaction(forDestroyer, _counterTypes, forChangeType);
			}
		}
		
		//для удаления запускаем поиск на контигуальность
		//(больше всякой лабудени но зато всё заработает)
		List<Bubble> neigBubbles = _bubbleGridController.getNeighbors(bubble);
		foreach (Bubble bub in neigBubbles)
		{
			// Contiguity is asked of each neighbour of the landed bubble, and the results are
			// merged into forDestroyer without duplicates.
			List<Bubble> contiguousBubbles = bub.contiguity(bubble, _scroleController, _birdController, _winLoseController);
			foreach (Bubble forBub in contiguousBubbles)
			{
				if (!forDestroyer.Contains(forBub))
				{
					forDestroyer.Add(forBub);
				}
			}
		}
		
		//удаляем из решётки
		foreach (Bubble bub in forDestroyer)
		{
			// The cells are cleared before the hanging search below. The bubbles stay in
			// forDestroyer for counters, scoring and the destroy animation.
			_bubbles[bub.getNumberString()][bub.getNumberColumn()] = null;
		}
		//если несвязанные, то убираем класс
		if (bubble.getColor() == Bubble.ColorBubble.Nonreacting)
		{
			foreach (Bubble bub in forDestroyer)
			{
				bub.activeDestroyEffect(false);
			}
		}
		
		// The preference defaults to 1, so the deferred path is taken unless PrefsAsunc is stored
		// as 0.
		var isAsunc = PlayerPrefs.GetInt("PrefsAsunc", 1);
		if ( isAsunc != 0)
	    {
			Loom.RunAsync(() =>
			{
				List<Bubble> forFalling = new List<Bubble>();
				//расчитать энширины для bubbles
					int minEnshrined = _enshrinedController.getMinEnshrined(forDestroyer);
					if (minEnshrined != -1)
					{
						forFalling = _enshrinedController.recalculateEnshrined(minEnshrined);
					}
                // The continuation is not run here. Update runs it, so part two happens on a later
                // frame than the first half.
                mainThreadAction = () =>
		        {
		            logicInteractionBubblePart2(bubble,forDestroyer,forFalling, forChangeType);
					
		            return;
		        };
		        return;
		    });
		}
	    else
	    {
	        List<Bubble> forFalling = new List<Bubble>();
	        //расчитать энширины для bubbles
	            int minEnshrined = _enshrinedController.getMinEnshrined(forDestroyer);
	            if (minEnshrined != -1)
	            {
	                forFalling = _enshrinedController.recalculateEnshrined(minEnshrined);
	            }
	        logicInteractionBubblePart2(bubble,forDestroyer,forFalling, forChangeType);
	    }
	}
	private void logicInteractionBubblePart2(Bubble bubble,List<Bubble> forDestroyer, List<Bubble> forFalling, List<BubbleTypes> forChangeType)
	{
		// Falling bubbles lose any running position tween and their grid cell before the grid
		// height is stabilized.
		foreach (Bubble bub in forFalling)
		{
			TweenPosition twP = bub.GetComponent<TweenPosition>();
			if (twP != null)
			{
				twP.enabled = false;
			}
			_bubbles[bub.getNumberString()][bub.getNumberColumn()] = null;
		}
		
		// This must run before the scans below, which read height from the grid controller.
		_bubbleGridController.stabilizeHeight();
		_scroleController.updateScroll();
		
		//call after stabilizeHeight
		for (int  i = _bubbleGridController.height - 1; i >= 0; --i)
		{
			for (int j = 0; j < GameScreenConsts.CountBubblesInString; ++j)
			{
				if (_bubbles[i][j] != null)
				{
					_bubbles[i][j].messageStrokeCompleted(_counterTypes, _winLoseController);
				}
			}
		}
		
		// If the shot bubble itself was found hanging, it is moved to the destroy list, so it gets
		// the destroy animation instead of falling.
		if (forFalling.Contains(bubble))
		{
			forDestroyer.Add(bubble);
			forFalling.Remove(bubble);
		}
		
		//удаляем из счётчика
        _counterTypes.removedBubbles(forDestroyer);
        _counterTypes.removedBubbles(forFalling);
		
		//обновить очередь
		_queueBubbles.refreshQueue();
		
		// On a win that is not also a loss, every bubble left in the grid joins forFalling and is
		// subtracted from the counters at once, and touch is blocked. Their cells are not nulled
		// here.
		if (_winLoseController.isWinning() && !_winLoseController.isLossing())
		{
			for (int  i = _bubbleGridController.height - 1; i >= 0; --i)
			{
				for (int j = 0; j < GameScreenConsts.CountBubblesInString; ++j)
				{
					if (_bubbles[i][j] != null)
					{
						TweenPosition twP = _bubbles[i][j].GetComponent<TweenPosition>();
						if (twP != null)
						{
							twP.enabled = false;
						}
						forFalling.Add(_bubbles[i][j]);
						_counterTypes.removedBubbles(_bubbles[i][j]);
					}
				}
			}
			EventDispatcher.Instance.Dispatch("EnableTouchBlock", new System.EventArgs());
		}
		
		float deltaTime = GameScreenConsts.TimeBetweenGenerationDestroy;
		// Covers the deepest generation: for example, a max generation of 2 gives 3 * deltaTime.
		float forDestroyTime = (BubbleUtils.getMaxGeneration(forDestroyer) + 1) * deltaTime;
		// Fewer than 50 falling bubbles fall physically. With 50 or more, they are destroyed in
		// place with staggered delays instead.
		if (forFalling.Count < 50)
		{
			foreach (Bubble bub in forFalling)
			{
				bub.falling();
			}
		}
		else
		{
			// Each bubble adds 0.35 * deltaTime; for example, 60 bubbles stretch over 21 *
			// deltaTime, and the win/lose wait grows to cover that.
			forDestroyTime = Mathf.Max(forDestroyTime, forFalling.Count * deltaTime * 0.35f);
			// Sorts by descending row number, so the lowest rows on screen are destroyed first.
			forFalling.Sort((Bubble first, Bubble second) => { return second.getNumberString().CompareTo(first.getNumberString()); });
			int count = 0;
			foreach (Bubble bub in forFalling)
			{
				float timeForDestroy = (count + 1) * deltaTime * 0.35f;
				bub.simpleDestroy(timeForDestroy, true, false, false);
			    count++;
			}
		}
		foreach (Bubble bub in forDestroyer)
		{
			// Each bubble waits according to its own generation: generation 0 goes at deltaTime,
			// and generation 1 at 2 * deltaTime.
			float timeForDestroy = (bub.getDestroyGeneration() + 1) * deltaTime;
			bub.destoy(timeForDestroy, _birdController);
		}
		
		//show reminder
		_scoreStriker.refreshStrike(forDestroyer, forFalling);
		
		//check goals
		GoalsController.runtime.getGoal().destroyBubblesEvent(forDestroyer, forFalling, forChangeType, _counterTypes);
		_goalsReminderController.check();
		//the end of game
		StartCoroutine(_bubbleGridController.checkerWinLose(forDestroyTime + deltaTime));
	}
}
