/*
 * Each use flips the stored UseSidMusic flag between "1" and "0", grants an achievement, reloads
 * the level music and puts the player into TRANSFORM.
 */
using UnityEngine;

public class ActionToggleSID : ActionBase {
	void Start () {
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		string useSid = ScriptMain.instance.Get("UseSidMusic");
		ObjectPlayer thePlayer = ManagerGame.instance.player;	
		// Anything other than exactly "1", including null or empty, counts as off, so the first
		// use turns it on.
		if (useSid != null && useSid.Length > 0 && useSid == "1") {
			ScriptMain.instance.Set("UseSidMusic", "0");
		}
		else {
			ScriptMain.instance.Set("UseSidMusic", "1");
		}
		
		// achievement
		ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.WITH_TIMES);
		// The music is reloaded after the flag is written, so the new value takes effect at once.
		ManagerGame.instance.LoadLevelMusic();
		thePlayer.ChangeState((int)PLAYER_STATE.TRANSFORM);
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject) {
		ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
	}
	
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		
		Vector3 theCenter = transform.position;
		
		Gizmos.DrawIcon(theCenter, "ActionConversation.png");
	}
}
