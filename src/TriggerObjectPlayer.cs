/*
 * Tracks the player's colliders on this tile and turns them into trigger actions. Entry and exit
 * of the player's centre collider fire PLAYER_ENTER and PLAYER_EXIT. Entry of a side collider
 * matching the facing direction fires PLAYER_FACE. While the player is recorded, FixedUpdate gives
 * actions a context update every step and fires face or stand actions on button presses. Every
 * call is filtered by optional mode and form requirements.
 */
using UnityEngine;

public class TriggerObjectPlayer : TriggerBase
{
	#region Properties
	public GameObject				player;
	/// <summary>
	/// MODE.NONE accepts any mode.
	/// </summary>
	public ObjectPlayer.MODE		triggerMode		= ObjectPlayer.MODE.INTERACTIVE;
	/// <summary>
	/// PLAYER_FORM.NONE accepts any form.
	/// </summary>
	public PLAYER_FORM				triggerForm		= PLAYER_FORM.NONE;

	/// <summary>
	/// Direction of the most recently entered player collider. It is reset to TOTAL once no player
	/// collider remains.
	/// </summary>
	protected DIRECTION				playerDir		= DIRECTION.TOTAL;
	/// <summary>
	/// Number of player colliders inside, so the player is forgotten only when the last one leaves.
	/// </summary>
	private int 					playerCount;
	/// <summary>
	/// Ensures that enter is fired once per visit to the tile and that exit is fired only after an
	/// enter.
	/// </summary>
	public bool 					playerOnTrigger;

	#endregion

	#region MonoBehaviour Functions
	protected override void Awake()
	{
		base.Awake();

	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

	}

	private void FixedUpdate()
	{
		if(isEnabled && player != null)
		{
			ObjectPlayer oPlayer = player.GetComponent<ObjectPlayer>();

			// If the mode or form does not match, neither context updates nor actions run this
			// step.
			if(oPlayer != null && 
				(triggerMode == ObjectPlayer.MODE.NONE || oPlayer.GetMode() == triggerMode) &&
				(triggerForm == PLAYER_FORM.NONE || oPlayer.GetForm() == triggerForm) )
			{
				// Face actions apply when the last entered collider lies in the direction the
				// player faces, and stand actions apply when it is the centre collider. Any other
				// direction gets neither.
				if(playerDir == oPlayer.currentDirection)
				{
					UpdateContextFaceAction1();
					UpdateContextFaceAction2();
				}
				else if(playerDir == DIRECTION.NONE)
				{
					UpdateContextStandAction1();
					UpdateContextStandAction2();
				}

				// Action1 and Action2 are tested independently, so both can fire in the same step.
				if(ScriptMain.instance.inputGame.GetAction1())
				{
					if(playerDir == oPlayer.currentDirection)
					{
						OnPlayerFaceAction1();
					}
					else if(playerDir == DIRECTION.NONE)
					{
						OnPlayerStandAction1();
					}
				}
				if(ScriptMain.instance.inputGame.GetAction2())
				{
					if(playerDir == oPlayer.currentDirection)
					{
						OnPlayerFaceAction2();
					}
					else if(playerDir == DIRECTION.NONE)
					{
						OnPlayerStandAction2();
					}
				}
			}
		}
	}

	#endregion

	#region Collider Functions
	protected override void OnTriggerEnter(Collider other)
	{
		ColliderObject cObj		= other.gameObject.GetComponent<ColliderObject>();
		if(cObj != null)
		{
			Transform colliderT	= cObj.GetComponent<Transform>();

			if(colliderT.parent)
			{
				ObjectPlayer oPlayer	= colliderT.parent.GetComponent<ObjectPlayer>();
				if(oPlayer != null)
				{
					player				= colliderT.parent.gameObject;
					// Every collider of the player overwrites the direction. For example, centre
					// entry sets NONE and fires enter, then a LEFT side collider entering sets
					// LEFT and fires PLAYER_FACE if the player faces LEFT.
					playerDir			= cObj.direction;
					playerCount++;

					// playerOnTrigger is set even when mode or form fail. Exit checks mode and
					// form again at that time, so enter and exit do not pair up if either one
					// changes in between.
					if(isEnabled && playerDir == DIRECTION.NONE && !playerOnTrigger)
					{
						playerOnTrigger		= true;

						if( (triggerMode == ObjectPlayer.MODE.NONE || oPlayer.GetMode() == triggerMode) &&
							(triggerForm == PLAYER_FORM.NONE || oPlayer.GetForm() == triggerForm))
						{
							OnPlayerEnter();
						}
					}
					else if(isEnabled && playerDir == oPlayer.currentDirection)
					{
						OnPlayerFace();
					}
				}
			}
		}
	}

	protected override void OnTriggerExit(Collider other)
	{
		ColliderObject cObj		= other.gameObject.GetComponent<ColliderObject>();

		if(cObj != null)
		{
			Transform colliderT	= cObj.GetComponent<Transform>();
			if(colliderT.parent)
			{
				GameObject playerObj	= colliderT.parent.gameObject;

				// Colliders from any other player object are ignored.
				if(playerObj == player)
				{
					if(cObj.direction == DIRECTION.NONE && playerOnTrigger)
					{
						playerOnTrigger		= false;

						ObjectPlayer oPlayer	= colliderT.parent.GetComponent<ObjectPlayer>();

						if( isEnabled &&
							(triggerMode == ObjectPlayer.MODE.NONE || oPlayer.GetMode() == triggerMode) &&
							(triggerForm == PLAYER_FORM.NONE || oPlayer.GetForm() == triggerForm))
						{
							OnPlayerExit();
						}
					}

					// Counted for every collider of the tracked player, not only the centre one.
					playerCount--;
					if(playerCount <= 0)
					{
						player		= null;
						playerDir	= DIRECTION.TOTAL;
					}
				}
			}
		}
	}

	#endregion


	#region Trigger Action Functions
	/// <summary>
	/// All actions receive Trigger before any receives TriggerPost, so post handlers see every
	/// action's first pass complete. Each On* helper below follows this two-pass order.
	/// </summary>
	private void OnPlayerEnter()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.PLAYER_ENTER);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.PLAYER_ENTER);
		}
	}

	private void OnPlayerExit()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.PLAYER_EXIT);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.PLAYER_EXIT);
		}

	}

	private void OnPlayerFaceAction1()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.FACE_ACTION1);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.FACE_ACTION1);
		}
	}

	private void OnPlayerFaceAction2()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.FACE_ACTION2);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.FACE_ACTION2);
		}
	}

	private void OnPlayerStandAction1()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.STAND_ACTION1);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.STAND_ACTION1);
		}
	}

	private void OnPlayerStandAction2()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.STAND_ACTION2);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.STAND_ACTION2);
		}
	}

	private void OnPlayerFace()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, player, ACTION_TYPE.PLAYER_FACE);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, player, ACTION_TYPE.PLAYER_FACE);
		}
	}

	#endregion

	/// <summary>
	/// Replays enter or exit only when the last recorded direction is NONE. This does not test mode
	/// or form, and it leaves playerOnTrigger unchanged.
	/// </summary>
	public override void SetEnabled(bool enabled)
	{
		base.SetEnabled(enabled);

		if(isEnabled)
		{
			if(player != null && playerDir == DIRECTION.NONE)
			{
				OnPlayerEnter();
			}
		}
		else
		{
			if(player != null && playerDir == DIRECTION.NONE)
			{
				OnPlayerExit();
			}
		}
	}

	/// <summary>
	/// Context updates pass the action type without firing it, so actions can refresh every step
	/// while the player stands or faces here.
	/// </summary>
	private void UpdateContextStandAction1()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.UpdateContext(this, player, ACTION_TYPE.STAND_ACTION1);
		}
	}

	private void UpdateContextStandAction2()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.UpdateContext(this, player, ACTION_TYPE.STAND_ACTION2);
		}
	}

	private void UpdateContextFaceAction1()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.UpdateContext(this, player, ACTION_TYPE.FACE_ACTION1);
		}
	}

	private void UpdateContextFaceAction2()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.UpdateContext(this, player, ACTION_TYPE.FACE_ACTION2);
		}
	}

}
