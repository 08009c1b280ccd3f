/*
 * Turns either the player or a chosen NPC to face a set direction when triggered. playerFace picks
 * the target.
 */
using UnityEngine;

public class ActionFaceDirection : ActionBase
{
	public ObjectNPC NPC;
	private ObjectPlayer player;
	public DIRECTION direction = DIRECTION.RIGHT;
	public bool playerFace = true;

	public ActionFaceDirection()
	{
	}

	private void Start()
	{
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// When playerFace is true, the NPC field is ignored even if it is set. If no player
		// exists, nothing happens and the action never starts.
		if (playerFace)
		{
			player = ManagerGame.instance.player;
			if ((bool)player)
			{
				StartAction();
				player.FaceDirection(direction);
				FinishAction();
			}
		}
		else if ((bool)NPC)
		{
			StartAction();
			NPC.FaceDirection(direction);
			FinishAction();
		}
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		Gizmos.DrawIcon(position, "ActionRoomTransition.png");
	}
}
