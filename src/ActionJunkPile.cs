/*
 * Handles a junk pile that a wolf can swipe apart. OnTriggerAction reacts only to the FACE_ACTION1
 * action type on a pile whose state is the enum's zero value. Form zero gets a one-time
 * conversation, while a wolf starts a swipe and sets destroyingPile. FixedUpdate waits for the
 * swipe start to end before marking the pile as being destroyed and finishing the action.
 */
using UnityEngine;

public class ActionJunkPile : ActionConversation
{
	public ObjectGameJunkPile junkPile;
	private ObjectPlayer player;
	private bool destroyingPile;

	public ActionJunkPile()
	{
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		// The pile changes state only once the player has left SWIPE_BEGIN, so destruction follows
		// the swipe animation rather than the button press.
		if (destroyingPile && player.GetCurrentState() != (int)PLAYER_STATE.SWIPE_BEGIN)
		{
			junkPile.ChangeState(ObjectGameJunkPile.STATE.BEING_DESTROYED);
			destroyingPile = false;
			FinishAction();
		}
	}

	protected override void OnTriggerAction(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
	{
		player = triggerObject.GetComponent<ObjectPlayer>();
		if (!junkPile || type != ACTION_TYPE.FACE_ACTION1)
		{
			return;
		}
		ObjectGameJunkPile.STATE currentState = (ObjectGameJunkPile.STATE)junkPile.GetCurrentState();
		if (currentState != 0)
		{
			return;
		}
		// The hint conversation is shown once, tracked by the FirstTimeJunkpile key. The
		// ActionRunning check stops a second swipe from starting while one is pending.
		if ((int)player.GetForm() == 0)
		{
			string value = ScriptMain.instance.Get("FirstTimeJunkpile");
			if (value == null || value.Length <= 0 || value == "0")
			{
				RunConversation(triggerObject, firstStringID);
				ScriptMain.instance.Set("FirstTimeJunkpile", "1");
			}
		}
		else if (player.GetForm() == PLAYER_FORM.WOLF && !ActionRunning())
		{
			StartAction();
			destroyingPile = true;
			player.Swipe();
		}
	}

	protected override void OnUpdateActionContext(TriggerBase trigger, GameObject triggerObject, ACTION_TYPE type)
	{
		if ((bool)junkPile && junkPile.GetCurrentState() == (int)ObjectGameJunkPile.STATE.NOT_DESTROYED)
		{
			ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.INTERACT);
		}
	}
}
