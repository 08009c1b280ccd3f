using UnityEngine;

/// <summary>
/// Drives a hand scanner door through flag stages polled in FixedUpdate: scanning, then opening,
/// then successdance, then transitioning, then finished. A parallel path handles a failed scan and
/// the one-time hint conversations.
/// </summary>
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
		// Runs when the scene was entered through this door's own room or level transition. The
		// door is then set to state 1 and transitioning is armed, so FixedUpdate closes it behind
		// the player once control returns.
		if ((bool)roomTransition && roomTransition.nextRoom == ScriptMain.instance.GetLastRoom() && !ScriptMain.instance.levelTransitioning || (bool)levelTransition && levelTransition.nextLevel == ScriptMain.instance.GetLastLevel() + 1 && (ScriptMain.instance.levelTransitioning || ManagerGame.instance.IsResetting()))
		{
			player = ManagerGame.instance.player;
			if (ManagerGame.instance.IsTransitioning() && (ManagerGame.instance.IsInitialised() || ScriptMain.instance.levelTransitioning))
			{
				if ((bool)handScannerDoor)
				{
					handScannerDoor.ChangeState(1);
				}
				transitioning = true;
			}
		}
	}

	private void FixedUpdate()
	{
		if (scanning)
		{
			// If the player leaves the scan states 17/18 early, the door is forced to 1 and the
			// flow moves on to opening.
			if (player.GetCurrentState() != 17 && player.GetCurrentState() != 18)
			{
				handScannerDoor.ChangeState(1);
				scanning = false;
				opening = true;
			}
			if (player.GetCurrentState() == 18)
			{
				// In door states 4 or 8 the door is pushed to 6 first; state 19 is only entered
				// once the door reports 1.
				if (handScannerDoor.GetCurrentState() == 4 || handScannerDoor.GetCurrentState() == 8)
				{
					handScannerDoor.ChangeState(6);
				}
				else if (handScannerDoor.GetCurrentState() == 1)
				{
					player.ChangeState(19);
					scanning = false;
					opening = true;
				}
			}
		}
		// The failure branch waits until the door reaches 8 while the player is in 18 before it
		// advances.
		if (scanningFailBegin && player.GetCurrentState() == 18 && handScannerDoor.GetCurrentState() == 8)
		{
			handScannerDoor.ChangeState(7);
			scanningFailBegin = false;
			scanningFailEnd = true;
		}
		if (scanningFailEnd)
		{
			if (player.GetCurrentState() != 17 && player.GetCurrentState() != 18)
			{
				handScannerDoor.ChangeState(8);
				scanningFailEnd = false;
				scanningFailTriggered = true;
			}
			if (player.GetCurrentState() == 18 && handScannerDoor.GetCurrentState() == 8)
			{
				player.ChangeState(19);
				scanningFailEnd = false;
				scanningFailTriggered = true;
			}
		}
		// The celebration state 28 plays only on the first unlock; otherwise successdance ends on
		// the next step.
		if (opening && player.GetCurrentState() != 19)
		{
			opening = false;
			successdance = true;
			if (handScannerDoor.IsFirstUnlock())
			{
				player.ChangeState(28);
			}
		}
		if (successdance && player.GetCurrentState() != 28)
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
		// Waits until the transition is over and the player is interactive again before closing
		// the door (1 or 2 becomes 3) and releasing the action.
		if (transitioning && !ManagerGame.instance.IsTransitioning() && (bool)player && player.GetMode() == ObjectPlayer.MODE.INTERACTIVE)
		{
			if (handScannerDoor.GetCurrentState() == 1 || handScannerDoor.GetCurrentState() == 2)
			{
				handScannerDoor.ChangeState(3);
			}
			player = null;
			transitioning = false;
			FinishAction();
		}
		if (failTriggering)
		{
			// Form 0 waits out states 15/16, any other form waits out 22, before the hint
			// conversation plays.
			if ((int)player.GetForm() == 0)
			{
				if (player.GetCurrentState() != 15 && player.GetCurrentState() != 16)
				{
					failTriggering = false;
					string value = ScriptMain.instance.Get("FirstTimeUsedHandScannerDoor");
					// Each hint plays once per save: a missing, empty or "0" flag plays it, then
					// the flag is set to "1".
					if (value == null || value.Length <= 0 || value == "0")
					{
						RunConversation(player.gameObject, inactiveConversation);
						ScriptMain.instance.Set("FirstTimeUsedHandScannerDoor", "1");
					}
				}
			}
			else if (player.GetCurrentState() != 22)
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
		if (scanFailTriggering && player.GetCurrentState() != 22)
		{
			scanFailTriggering = false;
			string value3 = ScriptMain.instance.Get("FirstTimeScanFailedHandScannerDoor");
			if (value3 == null || value3.Length <= 0 || value3 == "0")
			{
				RunConversation(player.gameObject, wolfConversation);
				ScriptMain.instance.Set("FirstTimeScanFailedHandScannerDoor", "1");
			}
		}
		if (scanningFailTriggered && player.GetCurrentState() != 19)
		{
			scanningFailTriggered = false;
			// Only null is filtered here, so an empty failConversation string still reaches
			// RunConversation.
			if (failConversation != null)
			{
				RunConversation(player.gameObject, failConversation);
			}
		}
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
		player = triggerObject.GetComponent<ObjectPlayer>();
		if ((bool)handScannerDoor)
		{
			switch ((ObjectGameHandScannerDoor.STATE)handScannerDoor.GetCurrentState())
			{
			case ObjectGameHandScannerDoor.STATE.CLOSED:
				// Only form 0 can scan; other forms get the refusal state 22 and the wolf hint.
				if ((int)player.GetForm() == 0)
				{
					StartAction();
					scanning = true;
					player.ChangeState(17);
				}
				else
				{
					scanFailTriggering = true;
					player.ChangeState(22);
				}
				break;
			case ObjectGameHandScannerDoor.STATE.OPEN:
				break;
			case ObjectGameHandScannerDoor.STATE.INACTIVE:
				if ((int)player.GetForm() == 0)
				{
					player.ChangeState(15);
				}
				else
				{
					player.ChangeState(22);
				}
				failTriggering = true;
				break;
			// A locked door that cannot unlock still runs the scan animation, then the failure
			// branch in FixedUpdate takes over.
			case ObjectGameHandScannerDoor.STATE.LOCKED:
				if ((int)player.GetForm() == 0)
				{
					if (handScannerDoor.CanUnlock())
					{
						StartAction();
						scanning = true;
						player.ChangeState(17);
					}
					else
					{
						StartAction();
						scanningFailBegin = true;
						player.ChangeState(17);
					}
				}
				else
				{
					player.ChangeState(22);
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
