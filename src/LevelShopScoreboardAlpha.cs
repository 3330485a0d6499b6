/*
 * Sets the scoreboard panel's opacity when the shop opens and closes: hidden while the goals list
 * is open, otherwise visible, and always fully visible once the given delay has passed.
 */
using UnityEngine;

public class LevelShopScoreboardAlpha : MonoBehaviour
{
	public InterfaceGoalsList interfaceGoalsList;
	private UIPanel _panel;
	
	public void init()
	{
		this._panel = base.GetComponent<UIPanel>();
	}
	
	public void start(float duration)
	{
		if (this.interfaceGoalsList.isOpen())
		{
			this._panel.alpha = 0f;
		}
		else
		{
			this._panel.alpha = 1f;
		}
		// Invoke calls upAlpha by name, so renaming that method breaks the delayed fade-in.
		base.Invoke("upAlpha", duration);
	}
	
	public void finish()
	{
		if (this.interfaceGoalsList.isOpen())
		{
			this._panel.alpha = 0f;
		}
		else
		{
			this._panel.alpha = 1f;
		}
	}
	
	private void upAlpha()
	{
		this._panel.alpha = 1f;
	}
}
