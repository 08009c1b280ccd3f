/*
 * Switches the player's form while a linked moonlight is ON, limited by the moonlight's type. When
 * waitFinish is true, the action stays running until the player leaves both TRANSFORM_WOLF and
 * TRANSFORM_HUMAN; otherwise it finishes right after ChangeForm. OnUpdateActionContext repeats the
 * same checks to decide whether to show the CHANGE icon.
 */
using UnityEngine;

public class ActionTransform : ActionBase {
	public bool waitFinish = true;
	public ObjectGameMoonlight objectGameMoonlight;
	
	private ObjectPlayer player;
	
	void Start () {
	}
	
	void FixedUpdate() {
		if (ActionRunning()) {
			// Clearing player afterwards stops this check from running again for the same
			// interaction.
			if (player && player.GetCurrentState() != (int)PLAYER_STATE.TRANSFORM_WOLF && player.GetCurrentState() != (int)PLAYER_STATE.TRANSFORM_HUMAN) {
				if (waitFinish) {
					FinishAction();
				}
				player = null;
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		player = triggerObject.GetComponent<ObjectPlayer>();
		if (player && player.CanChangeForm()) {
			// Without a linked moonlight that is ON, the trigger does nothing.
			if (objectGameMoonlight && objectGameMoonlight.GetCurrentState() == (int)ObjectGameMoonlight.STATE.ON) {
				ObjectGameMoonlight.TYPE refType = objectGameMoonlight.GetMoonlightType();
				// LUCAS_ONLY requires the LUCAS form and WOLF_ONLY requires WOLF; any other type
				// allows either form.
				if (refType == ObjectGameMoonlight.TYPE.LUCAS_ONLY && player.GetForm() != PLAYER_FORM.LUCAS) {
					return;
				}
				else if (refType == ObjectGameMoonlight.TYPE.WOLF_ONLY && player.GetForm() != PLAYER_FORM.WOLF) {
					return;
				}
				StartAction();
				player.ChangeForm();
				if (!waitFinish) {
					FinishAction();
				}
			}
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
		// This overwrites the same field that FixedUpdate polls during a running action.
		player = ManagerGame.instance.player;
		if (player && player.CanChangeForm()) {
			if (objectGameMoonlight && objectGameMoonlight.GetCurrentState() == (int)ObjectGameMoonlight.STATE.ON) {
				ObjectGameMoonlight.TYPE refType = objectGameMoonlight.GetMoonlightType();
				if (refType == ObjectGameMoonlight.TYPE.LUCAS_ONLY && player.GetForm() != PLAYER_FORM.LUCAS) {
					return;
				}
				else if (refType == ObjectGameMoonlight.TYPE.WOLF_ONLY && player.GetForm() != PLAYER_FORM.WOLF) {
					return;
				}
				ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.CHANGE);
			}
		}
	}
	
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		Vector3 theCenter = transform.position;
		Gizmos.DrawIcon(theCenter, "ActionConversation.png");
	}
}
