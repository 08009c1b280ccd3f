/*
 * Runs the hand-scanner door interaction as a per-physics-step state machine driven by public
 * flags. OnTriggerAction reads the door state and player form, puts the player into a scan or fail
 * animation and raises one flag. FixedUpdate then advances that flag as the player's state
 * changes. On success the chain runs scanning, opening, successdance, then transitioning, and ends
 * by triggering the linked room or level transition. Failure paths raise failTriggering,
 * scanFailTriggering, or the scanningFailBegin, scanningFailEnd and scanningFailTriggered chain,
 * each ending in a conversation. Some of these conversations are shown only the first time,
 * tracked by keys stored in ScriptMain.
 */
using UnityEngine;

public class ActionHandScannerDoor : ActionConversation
{
	public ObjectGameHandScannerDoor handScannerDoor;
	public ActionRoomTransition roomTransition;
	public ActionLevelTransition levelTransition;
	public string inactiveConversation;
	public string wolfConversation;
	public string onConversation;
	public string failConversation;
	public bool scanning;
	public bool opening;
	public bool successdance;
	public bool transitioning;
	public bool failTriggering;
	public bool scanFailTriggering;
	public bool scanningFailBegin;
	public bool scanningFailEnd;
	public bool scanningFailTriggered;
	private ObjectPlayer player;

	public ActionHandScannerDoor()
	{
	}

	private void Start()
	{
		// This detects arrival through this door's own transition. Either the room transition
		// leads to the room just left, outside a level transition, or the level transition's
		// nextLevel equals the last level plus one, during a level transition or reset. For
		// nextLevel 3, the level case holds when GetLastLevel returns 2.
		if ((bool)roomTransition && roomTransition.nextRoom == ScriptMain.instance.GetLastRoom() && !ScriptMain.instance.levelTransitioning || (bool)levelTransition && levelTransition.nextLevel == ScriptMain.instance.GetLastLevel() + 1 && (ScriptMain.instance.levelTransitioning || ManagerGame.instance.IsResetting()))
		{
			player = ManagerGame.instance.player;
			if (ManagerGame.instance.IsTransitioning() && (ManagerGame.instance.IsInitialised() || ScriptMain.instance.levelTransitioning))
			{
				// The door is shown open and transitioning is set, so FixedUpdate closes it once
				// the player becomes interactive again.
				if ((bool)handScannerDoor)
				{
					handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPEN);
				}
				transitioning = true;
			}
		}
	}

	private void FixedUpdate()
	{
		// Leaving both scan states before the door reaches OPEN opens it directly. While looping,
		// a CLOSED or LOCKED door is moved to SCAN_SUCCESS, and the player is ended out of the
		// loop once the door reads OPEN.
		if (scanning)
		{
			if (player.GetCurrentState() != (int)PLAYER_STATE.SCAN_BEGIN && player.GetCurrentState() != (int)PLAYER_STATE.SCAN_LOOP)
			{
				handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPEN);
				scanning = false;
				opening = true;
			}
			if (player.GetCurrentState() == (int)PLAYER_STATE.SCAN_LOOP)
			{
				if (handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.CLOSED || handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.LOCKED)
				{
					handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.SCAN_SUCCESS);
				}
				else if (handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.OPEN)
				{
					player.ChangeState((int)PLAYER_STATE.SCAN_END);
					scanning = false;
					opening = true;
				}
			}
		}
		// A scan with no unlock allowed waits until the player is looping on a LOCKED door, then
		// flips the door to SCAN_FAIL. It then hands over to the end stage.
		if (scanningFailBegin && player.GetCurrentState() == (int)PLAYER_STATE.SCAN_LOOP && handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.LOCKED)
		{
			handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.SCAN_FAIL);
			scanningFailBegin = false;
			scanningFailEnd = true;
		}
		// The fail scan ends when the player leaves the scan states, which relocks the door, or
		// loops while the door is LOCKED again, which forces SCAN_END. Both paths queue the fail
		// conversation.
		if (scanningFailEnd)
		{
			if (player.GetCurrentState() != (int)PLAYER_STATE.SCAN_BEGIN && player.GetCurrentState() != (int)PLAYER_STATE.SCAN_LOOP)
			{
				handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
				scanningFailEnd = false;
				scanningFailTriggered = true;
			}
			if (player.GetCurrentState() == (int)PLAYER_STATE.SCAN_LOOP && handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.LOCKED)
			{
				player.ChangeState((int)PLAYER_STATE.SCAN_END);
				scanningFailEnd = false;
				scanningFailTriggered = true;
			}
		}
		// The dance state is requested only on the door's first unlock. Otherwise successdance
		// passes through immediately on the next check.
		if (opening && player.GetCurrentState() != (int)PLAYER_STATE.SCAN_END)
		{
			opening = false;
			successdance = true;
			if (handScannerDoor.IsFirstUnlock())
			{
				player.ChangeState((int)PLAYER_STATE.SUCCESS_DANCE);
			}
		}
		// The room transition wins when both are assigned. With neither assigned, successdance
		// stays set and the action keeps running.
		if (successdance && player.GetCurrentState() != (int)PLAYER_STATE.SUCCESS_DANCE)
		{
			if ((bool)roomTransition)
			{
				successdance = false;
				roomTransition.Trigger(null, player.gameObject, ACTION_TYPE.PLAYER_ENTER);
				transitioning = true;
			}
			else if ((bool)levelTransition)
			{
				successdance = false;
				levelTransition.Trigger(null, player.gameObject, ACTION_TYPE.PLAYER_ENTER);
				transitioning = true;
			}
		}
		// The door is closed only after the transition has completed and control is back with the
		// player. This also clears the player reference and finishes the action.
		if (transitioning && !ManagerGame.instance.IsTransitioning() && (bool)player && player.GetMode() == ObjectPlayer.MODE.INTERACTIVE)
		{
			if (handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.OPEN || handScannerDoor.GetCurrentState() == (int)ObjectGameHandScannerDoor.STATE.OPENED)
			{
				handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSE);
			}
			player = null;
			transitioning = false;
			FinishAction();
		}
		// The conversation waits until the fail animation ends. Form zero uses the two-part fail
		// animation, and any other form uses the single INTERACT_FAIL state. Each branch is gated
		// by its own first-time key.
		if (failTriggering)
		{
			if ((int)player.GetForm() == 0)
			{
				if (player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_BEGIN && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL_END)
				{
					failTriggering = false;
					string value = ScriptMain.instance.Get("FirstTimeUsedHandScannerDoor");
					if (value == null || value.Length <= 0 || value == "0")
					{
						RunConversation(player.gameObject, inactiveConversation);
						ScriptMain.instance.Set("FirstTimeUsedHandScannerDoor", "1");
					}
				}
			}
			else if (player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL)
			{
				failTriggering = false;
				string value2 = ScriptMain.instance.Get("FirstTimeFailedHandScannerDoor");
				if (value2 == null || value2.Length <= 0 || value2 == "0")
				{
					RunConversation(player.gameObject, inactiveConversation, new string[2]
					{
						"LUCAS",
						"WOLFLUCAS"
					});
					ScriptMain.instance.Set("FirstTimeFailedHandScannerDoor", "1");
				}
			}
		}
		// Raised when a non-zero form touches a CLOSED door. The wolfConversation runs once, gated
		// by its own first-time key.
		if (scanFailTriggering && player.GetCurrentState() != (int)PLAYER_STATE.INTERACT_FAIL)
		{
			scanFailTriggering = false;
			string value3 = ScriptMain.instance.Get("FirstTimeScanFailedHandScannerDoor");
			if (value3 == null || value3.Length <= 0 || value3 == "0")
			{
				RunConversation(player.gameObject, wolfConversation);
				ScriptMain.instance.Set("FirstTimeScanFailedHandScannerDoor", "1");
			}
		}
		// Runs after the player leaves SCAN_END. The null check lets an empty field skip the
		// conversation, but an empty string still reaches RunConversation.
		if (scanningFailTriggered && player.GetCurrentState() != (int)PLAYER_STATE.SCAN_END)
		{
			scanningFailTriggered = false;
			if (failConversation != null)
			{
				RunConversation(player.gameObject, failConversation);
			}
		}
	}

	/// <summary>
	/// StartAction is called only on the scan paths. The pure fail paths leave the action idle and
	/// rely on FixedUpdate flags alone. An OPEN door ignores the trigger.
	/// </summary>
	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		player = triggerObject.GetComponent<ObjectPlayer>();
		if ((bool)handScannerDoor)
		{
			switch ((ObjectGameHandScannerDoor.STATE)handScannerDoor.GetCurrentState())
			{
			case ObjectGameHandScannerDoor.STATE.CLOSED:
				if ((int)player.GetForm() == 0)
				{
					StartAction();
					scanning = true;
					player.ChangeState((int)PLAYER_STATE.SCAN_BEGIN);
				}
				else
				{
					scanFailTriggering = true;
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
				}
				break;
			case ObjectGameHandScannerDoor.STATE.OPEN:
				break;
			case ObjectGameHandScannerDoor.STATE.INACTIVE:
				if ((int)player.GetForm() == 0)
				{
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
				}
				else
				{
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
				}
				failTriggering = true;
				break;
			case ObjectGameHandScannerDoor.STATE.LOCKED:
				// Form zero always scans here. CanUnlock chooses between the success chain and the
				// fail-scan chain, so the animation looks the same until the door reacts.
				if ((int)player.GetForm() == 0)
				{
					if (handScannerDoor.CanUnlock())
					{
						StartAction();
						scanning = true;
						player.ChangeState((int)PLAYER_STATE.SCAN_BEGIN);
					}
					else
					{
						StartAction();
						scanningFailBegin = true;
						player.ChangeState((int)PLAYER_STATE.SCAN_BEGIN);
					}
				}
				else
				{
					player.ChangeState((int)PLAYER_STATE.INTERACT_FAIL);
					failTriggering = true;
				}
				break;
			}
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject)
	{
		ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
	}
}
