using UnityEngine;

/// <summary>
/// Toggles every listed laser bar, behind either a control panel or a pressure switch, or directly
/// when neither is set. An ACTIVE panel used in the LUCAS form starts the action and plays
/// TRANSFORM; FixedUpdate then flips the panel and the bars once that state ends. Other forms get
/// INTERACT_FAIL followed by a one-time wolf conversation. With a pressure switch, OnTriggerAction
/// toggles the bars and OnTriggerActionPost flips the switch under the same enter/exit test.
/// </summary>
public class ActionToggleLaserBars : ActionConversation {
	public ObjectGameControlPanel controlPanel;
	public ObjectGamePressureSwitch pressureSwitch;
	public ObjectGameLaserBar[] laserBars;
	public string inactiveConversation;
	public string wolfConversation;
	
	/// <summary>
	/// Marks a pending toggle that FixedUpdate applies after the player leaves TRANSFORM.
	/// </summary>
	bool toggling = false;
	bool toggleFail = false;
	/// <summary>
	/// Captured from the triggering object, or from the game manager in OnUpdateActionContext when
	/// still unset.
	/// </summary>
	ObjectPlayer player;
	
	void Start() {
	}
	
	void FixedUpdate() {
		// Deferring the toggle until TRANSFORM ends lets the animation play before the bars
		// change.
		if (ActionRunning() && toggling) {
			if (player.GetCurrentState() != (int)PLAYER_STATE.TRANSFORM) {
				toggling = false;
				controlPanel.ToggleState();
				ToggleLaserBars();
				FinishAction();
			}
		}
		
		// The hint waits until the player is out of both HEADSHAKE and INTERACT_FAIL, so it starts
		// after the fail animation.
		if (toggleFail) {
			if (player.GetCurrentState() != (int)PLAYER_STATE.HEADSHAKE &&
			    player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL) {
				toggleFail = false;
				string firstTime = ScriptMain.instance.Get("FirstTimeWolfControlPanel");
				// Null, empty or "0" mean the hint has not run; setting "1" stops it from
				// repeating. The key is shared with the bridge and control-panel actions.
				if (firstTime == null || firstTime.Length <= 0 || firstTime == "0") {
					RunConversation(player.gameObject, wolfConversation);
					ScriptMain.instance.Set("FirstTimeWolfControlPanel", "1");
				}
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type) {
		// Without an ObjectPlayer on the triggering object, the panel branch is skipped and the
		// switch or unconditional toggle runs instead.
		player = triggerObject.GetComponent<ObjectPlayer>();
		if (controlPanel && player) {
			// A swimming player cannot use the panel, and nothing else runs for this trigger.
			if (player.swimming) {
				return;
			}
			else {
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
				case ObjectGameControlPanel.STATE.INACTIVE:
					// An inactive panel only explains itself once, keyed by
					// FirstControlPanelInactive. For non-LUCAS forms, LUCAS and WOLFLUCAS are
					// passed as well.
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
			// Fires on an exit while the switch is ACTIVE or an enter while it is INACTIVE.
			// Example: ACTIVE with OBJECT_GAME_EXIT toggles; ACTIVE with TRIGGER_ENTER does not.
			if ((pressureSwitch.GetCurrentState() == (int)ObjectGamePressureSwitch.STATE.ACTIVE && (type == ACTION_TYPE.OBJECT_GAME_EXIT || type == ACTION_TYPE.PLAYER_EXIT)) ||
				(pressureSwitch.GetCurrentState() == (int)ObjectGamePressureSwitch.STATE.INACTIVE && (type == ACTION_TYPE.OBJECT_GAME_ENTER || type == ACTION_TYPE.TRIGGER_ENTER))) {
				ToggleLaserBars();
			}
		}
		else {
			ToggleLaserBars();
		}
	}

	/// <summary>
	/// Applies the same test as OnTriggerAction, but flips the switch's own state.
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
	/// Each bar's state is inverted, so two calls return every bar to where it was.
	/// </summary>
	void ToggleLaserBars() {
		foreach (ObjectGameLaserBar laserBar in laserBars) {
			laserBar.ToggleState();	
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
		if (!player) {
			player = ManagerGame.instance.player;
		}
		if (player && !player.swimming) {
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
		}
	}
	
	/// <summary>
	/// Cyan line to the switch, or else to the panel (the switch takes precedence), and green lines
	/// to each non-null bar, with x and y rounded.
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
		
		foreach (ObjectGameLaserBar laserBar in laserBars) {
			if (laserBar != null) {
				Transform tempTransform = laserBar.GetComponent<Transform>();
				Vector3 theLaserBar = tempTransform.position;
				theLaserBar.x = Mathf.Round(theLaserBar.x);
				theLaserBar.y = Mathf.Round(theLaserBar.y);
				
				Gizmos.color = Color.green;
				Gizmos.DrawLine(theCenter, theLaserBar);
			}
		}
	}
}
