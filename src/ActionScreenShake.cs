/*
 * Each trigger asks the game manager to shake the screen using this object's duration and per-axis
 * limits, without calling StartAction or FinishAction around the request.
 */
using UnityEngine;

public class ActionScreenShake : ActionBase {

	/// <summary>
	/// These three values are passed unchanged to ManagerGame.ScreenShake.
	/// </summary>
	public float time = 1.0f;
	public float maxX = 1.0f;
	public float maxY = 1.0f;
	
	private void Start() {}


	// Pure Virtual Functions -------------------------------------------------
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		ManagerGame.instance.ScreenShake(time, maxX, maxY);
	}
	
	// In Editor ------------------------------------------------
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		
		Vector3 pos = transform.position;

		Gizmos.DrawIcon(pos, "ActionConversation.png");
	}
}
