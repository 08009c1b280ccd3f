/*
 * Teleports the player or a chosen NPC to a target object's position, flattened to z = 0, in a
 * single call that starts and finishes the action. playerJumpTo picks the target, and nothing
 * happens without a jump point.
 */
using UnityEngine;

public class ActionJumpTo : ActionBase
{
	public GameObject jumpToPoint;
	public bool playerJumpTo;
	public ObjectNPC NPC;
	private ObjectPlayer player;

	public ActionJumpTo()
	{
	}

	private void Start()
	{
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		if (playerJumpTo)
		{
			player = ManagerGame.instance.player;
			if ((bool)player && jumpToPoint != null)
			{
				StartAction();
				Vector3 position = jumpToPoint.transform.position;
				position.z = 0f;
				// After the teleport, WalkTo is called on the same point the player now stands on.
				player.gameObject.transform.position = position;
				player.WalkTo(jumpToPoint, false);
				FinishAction();
			}
		}
		else if ((bool)NPC && jumpToPoint != null)
		{
			StartAction();
			Vector3 position2 = jumpToPoint.transform.position;
			position2.z = 0f;
			NPC.gameObject.transform.position = position2;
			FinishAction();
		}
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		// The target line is drawn to the jump point rounded to whole units on x and y.
		Gizmos.DrawIcon(position, "ActionRoomTransition.png");
		if ((bool)jumpToPoint)
		{
			Transform component = jumpToPoint.GetComponent<Transform>();
			Vector3 position2 = component.position;
			position2.x = Mathf.Round(position2.x);
			position2.y = Mathf.Round(position2.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(position, position2);
		}
	}
}
