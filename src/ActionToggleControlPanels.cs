using UnityEngine;

/// <summary>
/// Changes a group of child control panels from one parent panel. The type field picks the change:
/// toggle hidden, toggle active, force active or force inactive. Every child must first pass
/// CanToggle, and one refusal cancels the whole trigger. With a parent panel and a player, the same
/// flow as the bridge action applies: an ACTIVE parent used by LUCAS plays TRANSFORM and then flips
/// the parent and children. Other forms get a fail state and a one-time wolf hint. Without either,
/// the children change at once.
/// </summary>
public class ActionToggleControlPanels : ActionConversation {
	public enum TYPE {
		SHOW_HIDE,
		ACTIVE_INACTIVE,
		ACTIVE,
		INACTIVE
	}
	/// <summary>
	/// Read per child in ToggleControlPanels; any value other than the first three falls through to
	/// SetInactive.
	/// </summary>
	public TYPE type;
	public ObjectGameControlPanel controlPanelParent;
	public ObjectGameControlPanel[] controlPanelChildren;
	public string inactiveConversation;
	public string wolfConversation;
	
	/// <summary>
	/// True from the start of a LUCAS interaction until FixedUpdate applies the changes after
	/// TRANSFORM.
	/// </summary>
	bool toggling = false;
	bool toggleFail = false;
	ObjectPlayer player;
	
	void Start() {
	}
	
	void FixedUpdate() {
		if (ActionRunning() && toggling) {
			if (player.GetCurrentState() != (int)PLAYER_STATE.TRANSFORM) {
				toggling = false;
				// The parent is flipped before the children, inside the same physics step.
				controlPanelParent.ToggleState();
				ToggleControlPanels();
				FinishAction();
			}
		}
		
		if (toggleFail) {
			if (player.GetCurrentState() != (int)PLAYER_STATE.HEADSHAKE &&
			    player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL) {
				toggleFail = false;
				string firstTime = ScriptMain.instance.Get("FirstTimeWolfControlPanel");
				// Shares the key FirstTimeWolfControlPanel with the bridge and laser-bar actions,
				// so the hint plays at most once across them.
				if (firstTime == null || firstTime.Length <= 0 || firstTime == "0") {
					RunConversation(player.gameObject, wolfConversation);
					ScriptMain.instance.Set("FirstTimeWolfControlPanel", "1");
				}
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		player = triggerObject.GetComponent<ObjectPlayer>();
		// This gate runs before the swimming and form checks, so a refusing child also blocks the
		// inactive-panel conversation and the fail state.
		if (!CanToggleControlPanels()) {
			return;
		}
		if (controlPanelParent && player) {
			if (player.swimming) {
				return;
			}
			else {
				// Only ACTIVE and INACTIVE react; other parent states do nothing.
				switch ((ObjectGameControlPanel.STATE)controlPanelParent.GetCurrentState()) {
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
				// An inactive parent changes nothing and plays its explanation only the first time
				// FirstControlPanelInactive is unset.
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
		else {
			ToggleControlPanels();
		}
	}
	
	/// <summary>
	/// Returns true for an empty array because the loop never runs.
	/// </summary>
	bool CanToggleControlPanels() {
		foreach (ObjectGameControlPanel controlPanel in controlPanelChildren) {
			if (!controlPanel.CanToggle()) {
				return false;
			}
		}
		return true;
	}
		
	void ToggleControlPanels() {
		foreach (ObjectGameControlPanel controlPanel in controlPanelChildren) {
			if (type == TYPE.SHOW_HIDE) {
				controlPanel.ToggleHidden();
			}
			else if (type == TYPE.ACTIVE_INACTIVE) {
				controlPanel.ToggleActive();
			}
			else if (type == TYPE.ACTIVE) {
				controlPanel.SetActive();
			}
			else {
				controlPanel.SetInactive();
			}
		}
	}

	/// <summary>
	/// Uses the game's player when none has been captured; the icon is hidden while swimming.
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
	/// Cyan line to the parent panel and green lines to each non-null child, with x and y rounded
	/// to whole units.
	/// </summary>
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		Vector3 theCenter = transform.position;
		Transform cp = null;
		if (controlPanelParent) {
			cp = controlPanelParent.GetComponent<Transform>();
		}
		if (cp) {
			Vector3 theControlPanel = cp.position;
			theControlPanel.x = Mathf.Round(theControlPanel.x);
			theControlPanel.y = Mathf.Round(theControlPanel.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(theCenter, theControlPanel);
		}
		foreach (ObjectGameControlPanel controlPanel in controlPanelChildren) {
			if (controlPanel != null) {
				Transform tempTransform = controlPanel.GetComponent<Transform>();
				Vector3 thePanel = tempTransform.position;
				thePanel.x = Mathf.Round(thePanel.x);
				thePanel.y = Mathf.Round(thePanel.y);
				Gizmos.color = Color.green;
				Gizmos.DrawLine(theCenter, thePanel);
			}
		}
	}
}
