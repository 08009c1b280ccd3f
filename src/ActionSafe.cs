using UnityEngine;

/// <summary>
/// Runs a safe: a human facing the front cracks a NORMAL safe, pulls the lever and loots it, while
/// vaults and other cases give conversations or a hit-wall bump.
/// </summary>
public class ActionSafe : ActionConversation 
{
	public ObjectGameSafe safe;
	
	public string wolfConversation;
	public string postLootConversation;
	
	private bool openingSafe;		// Player is opening the safe
	private bool openedSafe;		// Player has opened the safe
	private bool lootingSafe;		// Player is looting it 
	private bool triggering;
	
	private ObjectPlayer player;		
	
	private void Start() 	{	}
	
	/// <summary>
	/// Steps through unlock, lever and loot in order, each stage moving on once the player leaves
	/// that animation state.
	/// </summary>
	private void FixedUpdate()	{
		if(ActionRunning() && triggering)	{
			if(openingSafe)	{
				// Waits until player is done opening safe and waits 
				if(player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_BEGIN)	{
					openingSafe = false;
					openedSafe = true;
					ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_dial");
				}
			}
			else if(openedSafe)	{// Waits until player finishes pulling lever and opens safe door
				if(player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_MID)	{
					openedSafe = false;
					lootingSafe = true;
					safe.Open();
					
				}
			}
			else if(lootingSafe)	{// Loots safe and waits until player finish reaching for the candy
				if(player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_END)	{
					safe.Loot();
					
					// Ignores the DeferredActionBase check 
					triggering = false;
					lootingSafe = false;
					
					// shows post loot conversation
					if(postLootConversation != null && postLootConversation.Length > 0)	{
						RunConversation(null, postLootConversation);	
					}
					else	{
						// finish action after every loot condition is checked
						FinishAction();
					}
					
				}
			}
			else if(player.GetMode() == ObjectPlayer.MODE.INTERACTIVE)	{
				// finish action if player can control again and player is not opening and looting the safe
				safe.Loot();
				
				// Ignores the DeferredActionBase check 
				triggering = false;
				
				// shows post loot conversation
				if(postLootConversation != null && postLootConversation.Length > 0)	{
					if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.HUMAN)
						RunConversation(null, postLootConversation);	
					else	
						RunConversation(null, postLootConversation, new string[] { "LUCAS", "WOLFLUCAS" });	
				}
				else	{
					// finish action after every loot condition is checked
					FinishAction();
				}
			}
		}
	}
	
	
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
	{
		// Get Player
		player = triggerObject.GetComponent<ObjectPlayer>();
		
		// Determines the action depending on the object's state
		if (safe)	
		{
			// By precedence this reads (player && not swimming && not pushing) || NEXT_ACTION, so
			// a chained action skips the player checks.
			if(player && !player.swimming && !player.pushing || type == ACTION_TYPE.NEXT_ACTION)
			{
				switch((ObjectGameSafe.STATE)safe.GetCurrentState())
				{
					case ObjectGameSafe.STATE.CLOSED:
					{
						// A chained action opens the safe at once, with no animation or
						// conversation.
						if(type == ACTION_TYPE.NEXT_ACTION)	
						{
							StartAction();
							safe.Open();
							
							FinishAction();
							return;
						}
					
						if(safe.type == ObjectGameSafe.TYPE.VAULT)
						{
							if(player.GetForm() == PLAYER_FORM.HUMAN)
							{
								RunConversation(triggerObject, firstStringID);
							}
							else if(wolfConversation == null || wolfConversation.Length <= 0 )	
							{
								RunConversation(triggerObject, firstStringID, new string[]{"LUCAS", "WOLFLUCAS"});
							}
							else	
							{
								RunConversation(triggerObject, wolfConversation);
							}
						}
						else if(player.currentDirection == MovementBase.OppositeDirection(safe.direction))
						{
							// Checks if player is Human
							if(player.GetForm() == PLAYER_FORM.HUMAN)
							{
								// Checks the safe type; Type.Normal automatically opens the safe
								// Type.Moneybag conversation dictates that player can't open the safe using bare hands
								if(safe.type == ObjectGameSafe.TYPE.NORMAL)
								{
									StartAction();
									openingSafe = true;
									triggering = true;
									player.ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
								}
								else	
								{
									RunConversation(triggerObject, firstStringID);
								}
							}
							else	// if wolf then do wolf truth and consequence convo
							{
								string counted = ScriptMain.instance.Get("FirstTimeWolfSafe");
						
								// The wolf conversation plays only the first time; after that the
								// wolf gets no feedback here.
								if (counted == null || counted.Length <= 0 || counted == "0")
								{
									RunConversation(triggerObject, wolfConversation);
									ScriptMain.instance.Set("FirstTimeWolfSafe", "1");
								}
							}
						}
						else	
						{
							// if player is Human then hit the wall!!
							if(player.GetForm() == PLAYER_FORM.HUMAN)
							{
								player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
							}
						}
						
						break;
					}
					case ObjectGameSafe.STATE.OPEN:
					{
						// Checks if player is Human
						if(player.GetForm() == PLAYER_FORM.HUMAN)
						{
							// Checks if safe is not looted then be able to loot it
							if(!safe.IsLooted())	
							{
								// Only an unlooted safe can be looted; looting starts from the
								// INTERACT state.
								StartAction();
								openingSafe = false;
								triggering = true;
								player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
							}
							else	
							{
								player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
							}
						}
						else	
						{
							// Then if safe is not looted then be able to loot it
							if(!safe.IsLooted())	
							{
								StartAction();
								openingSafe = false;
								triggering = true;
								
								// if safe type is a Normal then the player is warned (with hit wall state)
								// otherwise the player interacts with the safe
								if(safe.type == ObjectGameSafe.TYPE.NORMAL)
								{
									player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
								}
								else	
								{
									player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
								}
							}
							else	// warns player that the safe is looted
							{
								player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
							}
						}
						break;
					}
				}
			}
		}
	}
	
	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		ObjectPlayer player = triggerObject.GetComponent<ObjectPlayer>();
		
		// Shows the appropriate contextual icon for this action
		if(safe && player && !player.swimming)
		{
			// A closed vault shows LOOK from any side; open vaults and other safes show INTERACT
			// only when faced from the front.
			if(safe.type == ObjectGameSafe.TYPE.VAULT)
			{
				if(safe.GetCurrentState() == (int)ObjectGameSafe.STATE.CLOSED)
				{
					ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.LOOK);	
				}
				else if(player.currentDirection == MovementBase.OppositeDirection(safe.direction))
				{
					ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
				}
			}
			else if(player.currentDirection == MovementBase.OppositeDirection(safe.direction))
			{
				ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
			}
		}
	}
}
