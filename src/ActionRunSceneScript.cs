/*
 * When triggered, starts the action and asks the main script object to run the named scene script
 * on this object; FinishAction is never called in this class.
 */
using UnityEngine;

public class ActionRunSceneScript : ActionBase 
{
	public string scriptName;
	
	private void Start() 	{}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		StartAction();
		
		ScriptMain.instance.RunSceneScript(gameObject, scriptName);
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}

}
