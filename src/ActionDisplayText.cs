/*
 * Displays a one-off text message at a set position when triggered. The action starts and finishes
 * in the same call, so nothing waits for the text to close.
 */
using UnityEngine;

public class ActionDisplayText : ActionBase
{
	public enum TEXT_TYPE
	{
		NORMAL,
		AMULET
	}

	public TEXT_TYPE textType;
	public string message;
	public Vector3 textPosition = Vector3.zero;

	public ActionDisplayText()
	{
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		StartAction();
		// The third argument is true only for AMULET text; NORMAL passes false.
		ScriptMenuGame.instance.DisplayText(textPosition, message, textType == TEXT_TYPE.AMULET, false);
		FinishAction();
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		Gizmos.DrawIcon(position, "ActionConversation.png");
	}
}
