/*
 * When triggered, switches the music to the named track through the audio manager, without
 * starting or finishing the action.
 */
using UnityEngine;

public class ActionSwitchMusic : ActionBase 
{
	public string music = "pausemenu";
	
	private void Start()	{}

	// Pure Virtual Functions -------------------------------------------------
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// A null or empty name leaves the current music unchanged.
		if(music != null && music.Length > 0)
		{
			ScriptMain.instance.managerAudio.SwitchMusic(music);
		}
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}

}
