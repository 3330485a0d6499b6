/*
 * Shows info about the selected level's shop boosts. Awake stretches the BoxCollider to the screen
 * size and adds a BoostInfoPanel row for each of the first three boosts, stacking rows downward.
 * On 3:4 or 2:3 screens the root is rescaled by screen height. Closing by button, or by Escape
 * when this window is on top of the MenuController stack, destroys the window and pops the stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinBoostInfo : BaseWindow 
{
	public GameObject pref_boostInfoPanel;
	public GameObject parent_boostInfo;

	private float betweenDistance = 175;
	private float curPosition = 175;
	
	void Awake()
	{
		BoxCollider boxCol = GetComponent<BoxCollider>();
		boxCol.size = new Vector3(Screen.width, Screen.height, 1);
		
		List<Boost> list = GlobalDataKeeper.runtime.selectedLevel.staticInfo.levelShopBoosts;
		
		// The list is the level's own list and not a copy, so the level keeps at most three shop
		// boosts after this.
		if (list.Count > 3) { list.RemoveRange(3, list.Count - 3); } 
		
		foreach (Boost boost in list)
		{
			addInfo(boost);
		}
	}
	
	protected override void Start()
	{
		base.Start();
		setUpScale();
	}
	
	protected override void setUpScale()
	{
		if (CheckerAspectRatio.isThreeByFour() || CheckerAspectRatio.isTwoByThree())
		{
			Transform root = transform.FindChild("root");
			
			if (root == null)
				return;
			
			UIAnchor anchor = root.GetComponent<UIAnchor>();
			
			if (anchor == null)
				return;
			
			// E.g. a screen height of 1140 gives delta 2 and a root scale of 1. A missing root or
			// anchor leaves the scale unchanged.
			float delta = Screen.height / 570f;
			
			anchor.relativeOffset = new Vector2(0, 0.08f);
			root.localScale = new Vector3(0.5f * delta, 0.5f * delta, 1);
		}
		else
		{
			base.setUpScale();
		}
	}
	
	private void addInfo(Boost boost)
	{
		GameObject panelGO = Instantiate(pref_boostInfoPanel) as GameObject;
		// The prefab's local scale is saved before reparenting and set again after, so the panel
		// keeps it under the new parent.
		Vector3 scale = panelGO.transform.localScale;
		
		panelGO.transform.parent = parent_boostInfo.transform;
		panelGO.transform.localPosition = new Vector3(0, curPosition, -1);
		panelGO.transform.localScale = scale;
		
		BoostInfoPanel panel = panelGO.GetComponent<BoostInfoPanel>();
		panel.init(boost);
		
		// Rows land at y 175, 0, -175 and so on.
		curPosition -= betweenDistance;
		
	}
	
	void btnCloseClick(BaseButton btn)
	{
		Destroy(gameObject);
		MenuController.runtime.openedWindows.Pop();
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && MenuController.runtime.openedWindows.Peek() == this.transform)
		{
			btnCloseClick(null);
		}
	}
}
