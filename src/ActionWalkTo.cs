/*
 * Puts the player or an NPC into cutscene mode and walks it to walkToPoint. FixedUpdate finishes
 * the action once the mover's mode changes back, then restores INTERACTIVE.
 */
using UnityEngine;

public class ActionWalkTo : ActionBase {
	public bool playerWalkTo = true;
	public GameObject walkToPoint;
	public ObjectNPC NPC;
	
	ObjectPlayer player;
	
	void Start() {
	}
	
	void FixedUpdate() {
		if (ActionRunning()) {
			// Player mode dropping from WALKTO_CUTSCENE to CUTSCENE marks the end of the walk.
			if (playerWalkTo && player && player.GetMode() == ObjectPlayer.MODE.CUTSCENE) {
				player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
				FinishAction();
			}
			else if (NPC && NPC.GetMode() == ObjectNPC.MODE.DEFAULT) {
				NPC.SetMode(ObjectNPC.MODE.INTERACTIVE);
				FinishAction();
			}
		}
	}
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject) {
		// When playerWalkTo is true, the NPC is ignored even if one is set.
		if (playerWalkTo) {
			player = ManagerGame.instance.player;
			if (player) {
				player.SetMode(ObjectPlayer.MODE.CUTSCENE);
				// Without a point, the mode still becomes CUTSCENE, but no action starts, so
				// FixedUpdate never restores INTERACTIVE.
				if (walkToPoint != null) {
					StartAction();
					player.WalkTo(walkToPoint, true);
				}
			}
			return;
		}
		if (NPC) {
			NPC.SetMode(ObjectNPC.MODE.CUTSCENE);
			if (walkToPoint != null) {
				StartAction();
				NPC.WalkTo(walkToPoint, true);
			}
		}
	}
	
	/// <summary>
	/// Draws an icon here and a cyan line to walkToPoint, with x and y rounded.
	/// </summary>
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		
		Vector3 theCenter = transform.position;
		Gizmos.DrawIcon(theCenter, "ActionRoomTransition.png");
		if (walkToPoint) {
			Transform tempTransform = walkToPoint.GetComponent<Transform>();
			Vector3 theWalkToPoint = tempTransform.position;
			theWalkToPoint.x = Mathf.Round(theWalkToPoint.x);
			theWalkToPoint.y = Mathf.Round(theWalkToPoint.y);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(theCenter, theWalkToPoint);
		}
	}
}
