using UnityEngine;

/// <summary>
/// Shows or hides every listed split mirror, behind an optional control panel. An ACTIVE panel used
/// in the LUCAS form plays TRANSFORM; FixedUpdate then flips the panel and calls ToggleHidden on
/// each mirror. Other forms get INTERACT_FAIL and, after it ends, the wolf conversation. No
/// first-time flags are kept here, so both conversations play on every attempt. Without a panel,
/// the mirrors toggle immediately.
/// </summary>
public class ActionToggleSplitMirror : ActionConversation {
	public enum TYPE {
		SHOW_HIDE,
		ACTIVE_INACTIVE,
		ACTIVE,
		INACTIVE
	}
	public TYPE type;
	public ObjectGameControlPanel controlPanel;
	public ObjectGameSplitMirror[] splitMirrors;
	public string inactiveConversation;
	public string wolfConversation;
	
	/// <summary>
	/// Pending toggle, applied by FixedUpdate once TRANSFORM has ended.
	/// </summary>
	bool toggling = false;
	bool toggleFail = false;
	ObjectPlayer player;
	
	void Start() {
	}
	
	void FixedUpdate() {
		if (ActionRunning() && toggling) {
			// Holding the change until TRANSFORM ends keeps it from preceding the animation.
			if (player.GetCurrentState() != (int)PLAYER_STATE.TRANSFORM) {
				toggling = false;
				controlPanel.ToggleState();
				ToggleSplitMirrors();
				FinishAction();
			}
		}
		
		if (toggleFail) {
			// Waits until neither HEADSHAKE nor INTERACT_FAIL is active, so the conversation
			// follows the fail animation.
			if (player.GetCurrentState() != (int)PLAYER_STATE.HEADSHAKE && 
			    player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL) {
				toggleFail = false;
				RunConversation(player.gameObject, wolfConversation);
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		player = triggerObject.GetComponent<ObjectPlayer>();

		if (controlPanel) {
			// Only ACTIVE and INACTIVE panel states react.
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
			// An inactive panel changes nothing and always runs its conversation. For non-LUCAS
			// forms it also passes LUCAS and WOLFLUCAS.
			case ObjectGameControlPanel.STATE.INACTIVE:
				if (player.GetForm() == PLAYER_FORM.LUCAS) {
					RunConversation(triggerObject, inactiveConversation);
				}
				else {
					RunConversation(triggerObject, inactiveConversation, new string[]{ "LUCAS", "WOLFLUCAS" });
				}
				break;
			}
		}
		else {
			ToggleSplitMirrors();
		}
	}

	/// <summary>
	/// Each call inverts every mirror's hidden state, whatever the type field holds.
	/// </summary>
	void ToggleSplitMirrors() {
		foreach (ObjectGameSplitMirror splitMirror in splitMirrors) {
			splitMirror.ToggleHidden();
		}
	}
	
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
		ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
	}
	
	/// <summary>
	/// Cyan line to the panel and green lines to each non-null mirror, with x and y rounded.
	/// </summary>
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		
		Vector3 theCenter = transform.position;
		
		Transform cp = null;
		if (controlPanel) {
			cp = controlPanel.GetComponent<Transform>();
		}
		
		if (cp) {
			Vector3 theControlPanel = cp.position;
			theControlPanel.x = Mathf.Round(theControlPanel.x);
			theControlPanel.y = Mathf.Round(theControlPanel.y);
			
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(theCenter, theControlPanel);
		}
		
		foreach (ObjectGameSplitMirror splitMirror in splitMirrors) {
			if (splitMirror != null) {
				Transform tempTransform = splitMirror.GetComponent<Transform>();
				Vector3 theSplitMirror = tempTransform.position;
				theSplitMirror.x = Mathf.Round(theSplitMirror.x);
				theSplitMirror.y = Mathf.Round(theSplitMirror.y);
				
				Gizmos.color = Color.green;
				Gizmos.DrawLine(theCenter, theSplitMirror);
			}
		}
	}
}
