/*
 * Runs a lock-pick door as a per-physics-step state machine. OnTriggerAction picks a path from the
 * door state, the player form and whether the PRO_THIEF_KIT is held. It either sets openingDoor
 * and starts an interact animation, or sets openFail and plays a fail animation. FixedUpdate opens
 * the door after the interaction, triggers the linked room transition, and after arrival closes
 * the door and marks it UNLOCKED. Fail paths end in one of three optional conversations.
 */
using UnityEngine;

public class ActionLockPickDoor : ActionConversation
{
	public ObjectGameLockPickDoor lockPickDoor;
	public ActionRoomTransition roomTransition;
	public string lockedConversation;
	public string lockedWolfConversation;
	public string lockpickWolfConversation;
	private bool openingDoor;
	private bool enteringDoor;
	private bool openFail;
	private bool startedSound;
	private bool transitioning;
	private ObjectPlayer player;

	public ActionLockPickDoor()
	{
	}

	private void Start()
	{
		// When the scene was entered from this door's target room, outside a level transition, the
		// door starts open. transitioning is set so the close step below runs once the player
		// regains control.
		if ((bool)roomTransition && roomTransition.nextRoom == ScriptMain.instance.GetLastRoom() && !ScriptMain.instance.levelTransitioning)
		{
			player = ManagerGame.instance.player;
			if (ManagerGame.instance.IsTransitioning() && (ManagerGame.instance.IsInitialised() || ScriptMain.instance.levelTransitioning))
			{
				if ((bool)lockPickDoor)
				{
					lockPickDoor.ChangeState((int)ObjectGameLockPickDoor.STATE.OPEN);
				}
				transitioning = true;
			}
		}
	}

	private void FixedUpdate()
	{
		if (ActionRunning())
		{
			// The player must first leave both begin states. INTERACT_MID plays the dial sound
			// once, guarded by startedSound, and any later state opens the door.
			if (openingDoor && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_BEGIN && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_SHORT_BEGIN)
			{
				if (player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_MID)
				{
					if (!startedSound)
					{
						startedSound = true;
						ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_dial");
					}
				}
				else
				{
					startedSound = false;
					openingDoor = false;
					enteringDoor = true;
					// The unlock sound plays only when the door was locked beforehand.
					if (lockPickDoor.GetCurrentState() == (int)ObjectGameLockPickDoor.STATE.LOCKED)
					{
						ScriptMain.instance.managerAudio.PlaySFX("sfx_mechanical_unlock");
					}
					ScriptMain.instance.managerAudio.PlaySFX("sfx_metal_door_open");
					lockPickDoor.ChangeState((int)ObjectGameLockPickDoor.STATE.OPEN);
				}
			}
			// Once the end animation is over, the room transition is triggered if one is linked.
			// Otherwise the action finishes here and the door stays open.
			if (enteringDoor && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_END && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_SHORT_END)
			{
				print(player.GetCurrentState());
				enteringDoor = false;
				if ((bool)roomTransition)
				{
					roomTransition.Trigger(null, player.gameObject, ACTION_TYPE.PLAYER_ENTER);
					transitioning = true;
				}
				else
				{
					FinishAction();
				}
			}
		}
		// Closing sets the door to UNLOCKED, so the next form-zero interaction takes the short
		// animation path instead of needing the kit.
		if (transitioning && !ManagerGame.instance.IsTransitioning() && (bool)player && player.GetMode() == ObjectPlayer.MODE.INTERACTIVE)
		{
			ScriptMain.instance.managerAudio.PlaySFX("sfx_metal_door_close");
			lockPickDoor.ChangeState((int)ObjectGameLockPickDoor.STATE.UNLOCKED);
			player = null;
			transitioning = false;
			FinishAction();
		}
		// Conversations wait for the fail animation to end. Form zero uses the two-part fail
		// states, and any other form uses INTERACT_FAIL. A null or empty conversation field is
		// skipped.
		if (openFail)
		{
			if ((int)player.GetForm() == 0)
			{
				if (player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_BEGIN && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_END)
				{
					openFail = false;
					if (lockedConversation != null && lockedConversation.Length > 0)
					{
						RunConversation(player.gameObject, lockedConversation);
					}
				}
			}
			else if (player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL)
			{
				openFail = false;
				if (ScriptInventory.HasInventory(ScriptInventory.INVENTORY.PRO_THIEF_KIT))
				{
					if (lockpickWolfConversation != null && lockpickWolfConversation.Length > 0)
					{
						RunConversation(player.gameObject, lockpickWolfConversation);
					}
				}
				else if (lockedWolfConversation != null && lockedWolfConversation.Length > 0)
				{
					RunConversation(player.gameObject, lockedWolfConversation);
				}
			}
		}
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		player = triggerObject.GetComponent<ObjectPlayer>();
		if ((bool)lockPickDoor)
		{
			// Only LOCKED with the kit, or UNLOCKED, starts the action for form zero. Any other
			// form always fails, and an OPEN door ignores the trigger.
			switch ((ObjectGameLockPickDoor.STATE)lockPickDoor.GetCurrentState())
			{
			case ObjectGameLockPickDoor.STATE.LOCKED:
				if ((int)player.GetForm() == 0)
				{
					if (ScriptInventory.HasInventory(ScriptInventory.INVENTORY.PRO_THIEF_KIT))
					{
						StartAction();
						openingDoor = true;
						player.ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
					}
					else
					{
						openFail = true;
						player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
					}
				}
				else
				{
					openFail = true;
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
				}
				break;
			case ObjectGameLockPickDoor.STATE.UNLOCKED:
				if ((int)player.GetForm() == 0)
				{
					StartAction();
					openingDoor = true;
					player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
				}
				else
				{
					openFail = true;
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
				}
				break;
			case ObjectGameLockPickDoor.STATE.OPEN:
				break;
			}
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		if ((bool)lockPickDoor && lockPickDoor.GetCurrentState() != (int)ObjectGameLockPickDoor.STATE.OPEN)
		{
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
		}
	}
}
