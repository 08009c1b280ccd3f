using UnityEngine;

/// <summary>
/// Runs the one-way door: a human facing a door that swings away from them unlocks or pushes it,
/// while any other case bumps the player and may play a first-time hint conversation.
/// </summary>
public class ActionOneWayDoor : ActionConversation
{
	// Public Variables ------------------------------------------------------------
	public ObjectGameOneWayDoor oneWayDoor;		//holds reference of the object that it is related
	
	// Private Variables
	private bool triggeringDoor;
	private bool openingDoor;
	private bool failClosedTriggering;
	private bool failOpenTriggering;
	
	private ObjectPlayer player;
	
	private void Start()
	{	
	}
	
	/// <summary>
	/// Polls each physics step so the door moves and hints play only after the player's animation
	/// state has moved on.
	/// </summary>
	private void FixedUpdate()
	{
		// Trigger Door
		if (triggeringDoor)
		{
			// Once the player has finished unlocking or interacting with the door then trigger the door
			if(player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_BEGIN && 
				player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_SHORT_BEGIN)
			{
				// openingDoor was set at trigger time, so the door's direction is decided by its
				// state then, not now.
				if (openingDoor)
					oneWayDoor.ChangeState ((int)ObjectGameOneWayDoor.STATE.UNLOCK);
				else
				{
					ScriptMain.instance.managerAudio.PlaySFX("sfx_door_close");
					oneWayDoor.ChangeState ((int)ObjectGameOneWayDoor.STATE.CLOSED);
				}
				// Both flags are cleared before FinishAction so the next step does not act on the
				// door again.
				triggeringDoor = false;
				openingDoor = false;
				
				FinishAction();
			}
		}
		
		// Player Fail Check
		if (failClosedTriggering || failOpenTriggering)
		{
			// Human and wolf get different hints; the form is read when the hit-wall recovery
			// ends, not when the door was hit.
			if(player.GetForm() == PLAYER_FORM.HUMAN)
			{				
				// Once the player has recovered from hitting the door then display the fail text
				if(player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_BEGIN && 
					player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_END)
				{
					if (failClosedTriggering)	// closed door
					{
						string counted = ScriptMain.instance.Get("FirstTimeUsedDoorHumanClosed");
						
						// A missing, empty or "0" variable means the hint has not been shown;
						// setting "1" makes it play only once per saved state.
						if (counted == null || counted.Length <= 0 || counted == "0")
						{
							RunConversation(player.gameObject, "conv_lucas_oneway_door_opened");
							ScriptMain.instance.Set("FirstTimeUsedDoorHumanClosed", "1");
						}
					}
					else					// open door
					{
						string counted = ScriptMain.instance.Get("FirstTimeUsedDoorHumanOpened");
						
						if (counted == null || counted.Length <= 0 || counted == "0")
						{
							RunConversation(player.gameObject, "conv_lucas_oneway_door_cantopen");
							ScriptMain.instance.Set("FirstTimeUsedDoorHumanOpened", "1");
						}
					}
					
					// Cleared only once the hit-wall states are over, so the hint waits for the
					// player to recover.
					failClosedTriggering = false;
					failOpenTriggering = false;
				}
			}
			else
			{
				// Once the player has recovered from hitting the door
				// then display the fail text
				if(player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_BEGIN && 
					player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_END)
				{
					string counted = ScriptMain.instance.Get("FirstTimeUsedDoorWolf");
						
					if (counted == null || counted.Length <= 0 || counted == "0")
					{
						RunConversation(player.gameObject, "conv_wolf_oneway_door_cantopen");
						ScriptMain.instance.Set("FirstTimeUsedDoorWolf", "1");
					}
					
					failClosedTriggering = false;
					failOpenTriggering = false;
				}
			}
		}
	}

	// Pure Virtual Functions -------------------------------------------------
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		// Get Player
		player = triggerObject.GetComponent<ObjectPlayer>();
		
		// Determines the action depending on the object's state
		if (oneWayDoor)
		{
			// Only CLOSED and OPEN respond; a door mid-swing ignores the trigger.
			switch((ObjectGameOneWayDoor.STATE)oneWayDoor.GetCurrentState())
			{
				// A closed door opens only if it swings LEFT with room DOWN and RIGHT, or swings
				// RIGHT with room DOWN and LEFT.
				case ObjectGameOneWayDoor.STATE.CLOSED:
				{
					// Checks if player is human
					if(player.GetForm() == PLAYER_FORM.HUMAN)
					{
						// Check if door swing direction is away from player and it's possible to move away from the door
						if( (oneWayDoor.open == ObjectGameOneWayDoor.OPEN.LEFT && 
							oneWayDoor.CanMove(DIRECTION.DOWN) && oneWayDoor.CanMove(DIRECTION.RIGHT)) || 
							(oneWayDoor.open == ObjectGameOneWayDoor.OPEN.RIGHT && oneWayDoor.CanMove(DIRECTION.DOWN) && 
							oneWayDoor.CanMove(DIRECTION.LEFT)) )
						{
							// StartAction runs before the player state changes so the action
							// counts as running while FixedUpdate waits.
							StartAction();
							openingDoor = true;
							// triggers the door via FixedUpdate, after the Player action has completed
							triggeringDoor = true;
							
							// Player then interacts with door depending whether it's locked or not
							if (oneWayDoor.IsLocked())
							{
								player.ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
							}
							else
							{
								player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
							}
						}
						else	// player cannot move away, displays error 
						{
							failClosedTriggering = true;
							player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
						}
					}
					else	// player is not human, which makes the door considered as impassible so it displays error
					{
						failClosedTriggering = true;
						player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
					}
					break;
				}
				// An open door closes with the same test but needs room UP instead of DOWN.
				case ObjectGameOneWayDoor.STATE.OPEN:
				{
					// Check if player is human
					if(player.GetForm() == PLAYER_FORM.HUMAN)
					{
						// Check if door swing direction is away from player and it's possible to move away from the door
						if( (oneWayDoor.open == ObjectGameOneWayDoor.OPEN.LEFT && 
							oneWayDoor.CanMove(DIRECTION.UP) && oneWayDoor.CanMove(DIRECTION.RIGHT)) || 
							(oneWayDoor.open == ObjectGameOneWayDoor.OPEN.RIGHT && oneWayDoor.CanMove(DIRECTION.UP) && 
							oneWayDoor.CanMove(DIRECTION.LEFT)) )
						{
							StartAction();
							openingDoor = false;
							// triggers the door via FixedUpdate, after the Player action has completed
							triggeringDoor = true;
							
							// Player then interacts with the door
							player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
						}
						else	// player cannot move away, display error
						{
							failOpenTriggering = true;
							player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
						}
					}
					else	// player is not human, which makes the door considered as impassible so it displays error
					{
						failOpenTriggering = true;
						player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
					}
					break;
				}
			}
		}
	}
	
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		// Show this icon whenever you can interact with it
		ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
	}
}
