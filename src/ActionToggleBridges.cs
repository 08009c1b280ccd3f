/*
 * Toggles every listed bridge, gated by a control panel, by a pressure switch, or by nothing when
 * neither is set. With a panel, an ACTIVE panel used in the LUCAS form starts the action and puts
 * the player in TRANSFORM. FixedUpdate waits for that state to end, then flips the panel and all
 * bridges and finishes. Any other form gets INTERACT_FAIL and, once that animation ends, a
 * one-time wolf conversation. With a switch, OnTriggerAction toggles the bridges and
 * OnTriggerActionPost applies the same enter/exit test to flip the switch itself.
 */
using UnityEngine;

public class ActionToggleBridges : ActionConversation {
	public ObjectGameControlPanel controlPanel;
	public ObjectGamePressureSwitch pressureSwitch;
	public ObjectGameBridge[] bridges;
	public string inactiveConversation;
	public string wolfConversation;
	
	/// <summary>
	/// Set only by a successful LUCAS interaction; FixedUpdate acts on it only while the action is
	/// also running.
	/// </summary>
	bool toggling = false;
	/// <summary>
	/// Set after a failed, non-LUCAS interaction and cleared once the fail animation has ended.
	/// </summary>
	bool toggleFail = false;
	ObjectPlayer player;
	
	void Start() {
	}
	
	void FixedUpdate() {
		// The panel and bridges change only after TRANSFORM ends, so the toggle lands after the
		// animation rather than when the button is pressed.
		if (ActionRunning() && toggling) {
			if (player.GetCurrentState() != (int)PLAYER_STATE.TRANSFORM) {
				toggling = false;
				controlPanel.ToggleState();
				ToggleBridges();
				FinishAction();
			}
		}
		
		if (toggleFail) {
			if (player.GetCurrentState() != (int)PLAYER_STATE.HEADSHAKE &&
			    player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL) {
				toggleFail = false;
				string firstTime = ScriptMain.instance.Get("FirstTimeWolfControlPanel");
				// Null, empty or "0" all count as not yet shown; writing "1" keeps the hint from
				// repeating. ActionToggleControlPanels and ActionToggleLaserBars use the same key,
				// so a hint seen at one is not shown at the others.
				if (firstTime == null || firstTime.Length <= 0 || firstTime == "0") {
					RunConversation(player.gameObject, wolfConversation);
					ScriptMain.instance.Set("FirstTimeWolfControlPanel", "1");
				}
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type) {
		// If the object has no ObjectPlayer, the panel branch is skipped even when controlPanel is
		// set, and control falls to the pressure-switch or unconditional toggle below.
		player = triggerObject.GetComponent<ObjectPlayer>();
		if (controlPanel && player) {
			if (player.swimming) {
				return;
			}
			else {
				// Only ACTIVE and INACTIVE are handled; any other panel state ignores the
				// interaction.
				switch ((ObjectGameControlPanel.STATE)controlPanel.GetCurrentState()) {
				case ObjectGameControlPanel.STATE.ACTIVE:
					if (player.GetForm() == PLAYER_FORM.LUCAS) {
						toggling = true;
						StartAction();
						player.ChangeState((int)PLAYER_STATE.TRANSFORM);
					}
					else {
						player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
						toggleFail = true;
					}
					break;
				// An inactive panel toggles nothing and only plays its explanation once. The
				// non-LUCAS call also passes the names LUCAS and WOLFLUCAS.
				case ObjectGameControlPanel.STATE.INACTIVE:
					if (player.GetForm() == PLAYER_FORM.LUCAS) {
						string firstTime = ScriptMain.instance.Get("FirstControlPanelInactive");
						if (firstTime == null || firstTime.Length <= 0 || firstTime == "0") {
							RunConversation(triggerObject, inactiveConversation);
							ScriptMain.instance.Set("FirstControlPanelInactive", "1");
						}
					}
					else {
						string firstTime = ScriptMain.instance.Get("FirstControlPanelInactive");
						if (firstTime == null || firstTime.Length <= 0 || firstTime == "0") {
							RunConversation(triggerObject, inactiveConversation, new string[]{ "LUCAS", "WOLFLUCAS" });
							ScriptMain.instance.Set("FirstControlPanelInactive", "1");
						}
					}
					break;
				}
			}
		}
		else if (pressureSwitch) {
			// Toggles on a release of an ACTIVE switch or a press of an INACTIVE one. Example:
			// INACTIVE with OBJECT_GAME_ENTER toggles; INACTIVE with PLAYER_EXIT does nothing.
			if ((pressureSwitch.GetCurrentState() == (int)ObjectGamePressureSwitch.STATE.ACTIVE && (type == ACTION_TYPE.OBJECT_GAME_EXIT || type == ACTION_TYPE.PLAYER_EXIT)) ||
				(pressureSwitch.GetCurrentState() == (int)ObjectGamePressureSwitch.STATE.INACTIVE && (type == ACTION_TYPE.OBJECT_GAME_ENTER || type == ACTION_TYPE.TRIGGER_ENTER))) {
				ToggleBridges();
			}
		}
		else {
			ToggleBridges();
		}
	}
	
	/// <summary>
	/// Uses the same test as OnTriggerAction but flips the switch, so the pair of calls keeps the
	/// bridges and the switch state changing together.
	/// </summary>
	protected override void OnTriggerActionPost(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type) {
		player = triggerObject.GetComponent<ObjectPlayer>();
		if (pressureSwitch) {
			if ((pressureSwitch.GetCurrentState() == (int)ObjectGamePressureSwitch.STATE.ACTIVE && (type == ACTION_TYPE.OBJECT_GAME_EXIT || type == ACTION_TYPE.PLAYER_EXIT)) ||
				(pressureSwitch.GetCurrentState() == (int)ObjectGamePressureSwitch.STATE.INACTIVE && (type == ACTION_TYPE.OBJECT_GAME_ENTER || type == ACTION_TYPE.TRIGGER_ENTER))) {
				pressureSwitch.ToggleState();
			}	
		}
	}
	
	/// <summary>
	/// Each entry is toggled once per call, so toggling twice restores the bridges.
	/// </summary>
	void ToggleBridges() {
		foreach (ObjectGameBridge bridge in bridges) {
			bridge.ToggleState();	
		}
	}

	/// <summary>
	/// Falls back to the game's player when no interaction has captured one yet; no icon is shown
	/// while swimming.
	/// </summary>
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
		if (!player) {
			player = ManagerGame.instance.player;	
		}
		if (player && !player.swimming) {
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
		}
	}
	
	/// <summary>
	/// Draws a cyan line to the switch, or else to the panel (the switch wins if both are set), and
	/// green lines to each non-null bridge. X and y are rounded to whole units; z is kept.
	/// </summary>
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		
		Vector3 theCenter = transform.position;
		
		Transform cp = null;
		if (controlPanel) {
			cp = controlPanel.GetComponent<Transform>();
		}
		if (pressureSwitch) {
			cp = pressureSwitch.GetComponent<Transform>();
		}
		
		if (cp) {
			Vector3 theControlPanel = cp.position;
			theControlPanel.x = Mathf.Round(theControlPanel.x);
			theControlPanel.y = Mathf.Round(theControlPanel.y);
			
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(theCenter, theControlPanel);
		}
		
		foreach (ObjectGameBridge bridge in bridges) {
			if (bridge != null) {
				Transform tempTransform = bridge.GetComponent<Transform>();
				Vector3 theBridge = tempTransform.position;
				theBridge.x = Mathf.Round(theBridge.x);
				theBridge.y = Mathf.Round(theBridge.y);
				
				Gizmos.color = Color.green;
				Gizmos.DrawLine(theCenter, theBridge);
			}
		}
	}
}
