/*
 * Lets the player step into a split mirror once it has appeared and a player stands above or below
 * it. The trigger picks a free direction, turns off the mirror's blocking and sends the player in.
 * FixedUpdate then waits until the player has left both the MIRROR_IN and MIRROR_OUT states. It
 * then restores blocking, switches the mirror to its lower sprite and finishes the action.
 */
using UnityEngine;

public class ActionSplitMirror : ActionConversation
{	
	public ObjectGameSplitMirror mirror;
	
	private ObjectPlayer player;
	
	private void Start() {}
	
	private void FixedUpdate()
	{
		if(ActionRunning())
		{
			// This is checked on each physics step while the action runs; it ends on the first
			// step where the player is in neither mirror state.
			if(player && player.currentState != PLAYER_STATE.MIRROR_IN && player.currentState != PLAYER_STATE.MIRROR_OUT)
			{
				if(mirror)
				{
					mirror.blocking = true;
					mirror.switchToLowerSprite();
				}
				
				FinishAction();
			}
		}
	}

	// Pure Virtual Functions -------------------------------------------------
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Get Player
		player = triggerObject.GetComponent<ObjectPlayer>();
		
		if(mirror)
		{
			// Only APPEARED can start anything; the other three states listed here break without
			// effect.
			switch((ObjectGameSplitMirror.STATE)mirror.GetCurrentState())
			{
				case ObjectGameSplitMirror.STATE.DISAPPEARED:
				case ObjectGameSplitMirror.STATE.APPEAR:
				case ObjectGameSplitMirror.STATE.DISAPPEAR:
				{
					break;
				}
				case ObjectGameSplitMirror.STATE.APPEARED:
				{
					// If there's any player at any directions
					if(mirror.GetObjectPlayer(DIRECTION.UP) || mirror.GetObjectPlayer(DIRECTION.DOWN))
					{
						// Sets to the appropriate direction
						if(mirror.CanMove(DIRECTION.UP))
						{
							StartAction();
							
							mirror.SetDirection(DIRECTION.UP);
							// Blocking stays off until FixedUpdate restores it after the player's
							// mirror states end.
							mirror.blocking = false;
							player.EnterMirror(mirror.gameObject);
						}
						else if(mirror.CanMove(DIRECTION.DOWN))
						{
							StartAction();
							
							mirror.SetDirection(DIRECTION.DOWN);
							mirror.blocking = false;
							player.EnterMirror(mirror.gameObject);
						}
					}
					break;
				}
			}
		}
	}
	
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		// Show that this action is possible with the appropriate contextual icon.
		if(mirror && (mirror.GetObjectPlayer(DIRECTION.UP) || mirror.GetObjectPlayer(DIRECTION.DOWN)))
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
	}
}
