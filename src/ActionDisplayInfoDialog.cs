/*
 * Shows an info dialog when triggered and keeps the action running until one of the configured
 * dismiss conditions is met. OnTriggerAction starts the action, displays the dialog and caches the
 * player and input objects that FixedUpdate later polls. FixedUpdate checks every listed condition
 * each physics step. CONTINUE_CONVERSATION is not polled; it is handled by a callback registered
 * with the conversation script. Every dismissal goes through HideDialog, which hides the dialog
 * and finishes the action.
 */
using UnityEngine;

public class ActionDisplayInfoDialog : ActionBase
{
	public enum DISMISS_METHOD
	{
		PLAYER_MOVEMENT,
		INPUT_ACTION1,
		INPUT_ACTION2,
		INPUT_MENUCONFIRM,
		INPUT_MENUBACK,
		CONTINUE_CONVERSATION,
		PLAYER_PUSHPULL,
		PLAYER_TRANSFORM,
		PAUSE_MENU,
		USED_MAP
	}

	/// <summary>
	/// Any combination may be listed, and whichever condition is met first dismisses the dialog. An
	/// empty array leaves the dialog up until something else finishes the action.
	/// </summary>
	public DISMISS_METHOD[] dismissMethods;
	public Vector3 dialogPosition;
	public string dialogTitle;
	public string dialogBody;
	private ObjectPlayer player;
	private InputGame inputGame;

	public ActionDisplayInfoDialog()
	{
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		// Polling happens only while the action runs, so player and inputGame have been assigned
		// by OnTriggerAction before they are read here.
		if (ActionRunning())
		{
			DISMISS_METHOD[] array = dismissMethods;
			foreach (DISMISS_METHOD dismissMethod in array)
			{
				switch (dismissMethod)
				{
				case DISMISS_METHOD.PLAYER_MOVEMENT:
					if (player.movement.IsMoving())
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.PLAYER_PUSHPULL:
					if (player.GetCurrentState() == (int)PLAYER_STATE.PUSH || player.GetCurrentState() == (int)PLAYER_STATE.PULL)
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.PLAYER_TRANSFORM:
					if (player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_HUMAN || player.GetCurrentState() == (int)PLAYER_STATE.TRANSFORM_WOLF)
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.INPUT_ACTION1:
					if (inputGame.GetAction1())
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.INPUT_ACTION2:
					if (inputGame.GetAction2())
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.INPUT_MENUBACK:
					if (inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true))
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.INPUT_MENUCONFIRM:
					if (inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true))
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.PAUSE_MENU:
					if (ScriptMain.instance.IsPaused())
					{
						HideDialog();
					}
					break;
				case DISMISS_METHOD.USED_MAP:
				{
					// The stored value must be exactly "1". A missing key, an empty string or "0"
					// leaves the dialog open.
					string value = ScriptMain.instance.Get("UsedMapToTravel");
					if (value != null && value.Length > 0 && value == "1")
					{
						HideDialog();
					}
					break;
				}
				}
			}
		}
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject)
	{
        StartAction();
        ScriptMenuGame.instance.DisplayInfoDialog(dialogPosition, dialogTitle, dialogBody);
        player = ManagerGame.instance.player;
		inputGame = ScriptMain.instance.inputGame;
		// The callback is registered only when CONTINUE_CONVERSATION is listed, and the break
		// registers it once even if the method appears twice in the array.
		DISMISS_METHOD[] array = dismissMethods;
		foreach (DISMISS_METHOD dismissMethod in array)
		{
			if (dismissMethod == DISMISS_METHOD.CONTINUE_CONVERSATION)
			{
				ScriptMenuGame.instance.scriptConversation.CallOnContinueConversation(OnContinueConversation);
				break;
			}
		}
	}

	/// <summary>
	/// The callback may fire after the action has already finished by another route, so it checks
	/// ActionRunning before hiding anything.
	/// </summary>
	private void OnContinueConversation()
	{
		if (ActionRunning())
		{
			DISMISS_METHOD[] array = dismissMethods;
			foreach (DISMISS_METHOD dismissMethod in array)
			{
				if (dismissMethod == DISMISS_METHOD.CONTINUE_CONVERSATION)
				{
					HideDialog();
					break;
				}
			}
		}
	}

	private void HideDialog()
	{
		ScriptMenuGame.instance.HideInfoDialog();
		FinishAction();
		print("HideInfoDialog");
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		Vector3 position = base.transform.position;
		Gizmos.DrawIcon(position, "ActionConversation.png");
	}
}
