/*
 * Brings in each assigned panel forward in order, two seconds apiece, then switches the game state
 * to the menu.
 */
using UnityEngine;
using System.Collections;

public class ScriptIntro : ScriptBase
{
	public UIPanelManager panelManager;
	public UIPanel[] panels;

	void Start()
	{
		StartCoroutine(ScrollScreens());
	}

	IEnumerator ScrollScreens()
	{
		foreach (UIPanel panel in panels)
		{
			panelManager.BringIn(panel, UIPanelManager.MENU_DIRECTION.Forwards);
			yield return new WaitForSeconds(2);
		}
		scriptMain.ChangeState(ScriptMain.GAME_STATE.MENU);
	}
}
