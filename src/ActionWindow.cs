/*
 * Lets the LUCAS form climb through an open window. It targets an optional waypoint, or else the
 * window's collider location, and ends the action once the player leaves WINDOW_IN and WINDOW_OUT.
 * Other forms get INTERACT_FAIL and a wolf conversation that plays once, keyed by
 * FirstTimeWolfWindow.
 */
using UnityEngine;

public class ActionWindow : ActionConversation {
	public ObjectGameWindow window;
	public string wolfConversation;
	public Waypoint upWaypoint;
	public Waypoint downWaypoint;
	
	ObjectPlayer player;
	bool windowFail = false;
	
	void Start() {
	}
	
	void FixedUpdate() {
		if (ActionRunning() && player) {
			if (player.currentState != PLAYER_STATE.WINDOW_IN && player.currentState != PLAYER_STATE.WINDOW_OUT) {
				FinishAction();
			}
		}
		// Unlike the panel actions, only HEADSHAKE is tested here before the hint runs.
		if (windowFail && player.currentState != PLAYER_STATE.HEADSHAKE) {
			windowFail = false;
			string firstTime = ScriptMain.instance.Get("FirstTimeWolfWindow");
			if (firstTime == null || firstTime.Length <= 0 || firstTime == "0") {
				RunConversation(player.gameObject, wolfConversation);
				ScriptMain.instance.Set("FirstTimeWolfWindow", "1");
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		player = triggerObject.GetComponent<ObjectPlayer>();
		if (window) {
			switch ((ObjectGameWindow.STATE)window.GetCurrentState()) {
			// A closed window ignores the interaction.
			case ObjectGameWindow.STATE.CLOSED:
				break;
			case ObjectGameWindow.STATE.OPEN:
				if (player.GetForm() == PLAYER_FORM.LUCAS) {
					// Up is tried first, so a window that allows both directions always sends the
					// player up.
					if (window.CanMove(DIRECTION.UP)) {
						StartAction();
						if (upWaypoint) {
							player.EnterWindow(upWaypoint.transform.position);
						}
						else {
							player.EnterWindow(window.GetColliderLocation(DIRECTION.UP));
						}
					}
					else if (window.CanMove(DIRECTION.DOWN)) {
						StartAction();
						if (downWaypoint) {
							player.EnterWindow(downWaypoint.transform.position);
						}
						else {
							// Only this collider-based downward entry passes the extra true
							// argument.
							player.EnterWindow(window.GetColliderLocation(DIRECTION.DOWN), true);
						}
					}
				}
				else {
					windowFail = true;
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
				}
				break;
			}
		}
	}
	
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
		// The icon depends only on whether the window can move, not on the player's form or the
		// window's state.
		if (window.CanMove(DIRECTION.UP) || window.CanMove(DIRECTION.DOWN)) {
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
		}
	}
}
