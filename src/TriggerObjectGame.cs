/*
 * Watches for interactive objects of listed kinds entering or leaving this trigger's tile and
 * forwards OBJECT_GAME_ENTER and OBJECT_GAME_EXIT to the attached actions. Entry records the
 * object's root GameObject, and exit clears it. SetEnabled replays enter or exit for whatever
 * object is recorded at that moment.
 */
using UnityEngine;

public class TriggerObjectGame : TriggerBase
{
	#region Properties
	public GameObject				objectGame;
	/// <summary>
	/// Kinds accepted on entry. The default one-element array holds value 0, which is BATTERY.
	/// </summary>
	public OBJECT_GAME_TYPE[]		objectGameTypes 	= new OBJECT_GAME_TYPE[1];

	/// <summary>
	/// Last direction read from an object's collider. TOTAL until any collider is seen.
	/// </summary>
	protected DIRECTION				objectDir			= DIRECTION.TOTAL;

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
	#endregion

	#region Collider Functions
	protected override void OnTriggerEnter(Collider other)
	{
		ColliderObject cObj		= other.gameObject.GetComponent<ColliderObject>();
		// Only an object's centre collider, whose direction is NONE, counts. Its side colliders
		// are ignored.
		if(cObj != null && cObj.direction == DIRECTION.NONE)
		{
			Transform colliderT	= cObj.GetComponent<Transform>();

			if(colliderT.parent)
			{
				ObjectGame oGame	= colliderT.parent.GetComponent<ObjectGame>();
				if(oGame != null)
				{
					for(int i=0;i<objectGameTypes.Length;i++)
					{
						if(oGame.objectGameType == objectGameTypes[i])
						{
							objectDir			= cObj.direction;

							// Enter fires only for a newly seen object. The object is still
							// recorded while disabled, so a later SetEnabled(true) can fire enter
							// for it.
							if(isEnabled && objectDir == DIRECTION.NONE && objectGame != colliderT.parent.gameObject)
							{
								objectGame		= colliderT.parent.gameObject;
								OnObjectGameEnter();
							}
							else
							{	
								objectGame		= colliderT.parent.gameObject;
							}
						}
					}
					
				}
			}
		}

	}

	/// <summary>
	/// Exit does not test the kind list. Any centre collider whose parent is the recorded object
	/// clears it.
	/// </summary>
	protected override void OnTriggerExit(Collider other)
	{
		ColliderObject cObj		= other.gameObject.GetComponent<ColliderObject>();

		if(cObj != null)
		{
			Transform colliderT	= cObj.GetComponent<Transform>();
			if(colliderT.parent)
			{
				GameObject oGame	= colliderT.parent.gameObject;

				objectDir			= cObj.direction;

				if(oGame == objectGame && objectDir == DIRECTION.NONE)
				{
					if(isEnabled)
					{
						print(objectGame.transform.position);
						print(cObj.transform.position);

						OnObjectGameExit();
					}
					
					// Cleared even while disabled, so a later enable fires nothing for an object
					// that has already left.
					objectGame		= null;
				}
			}
		}
	}

	#endregion


	#region Trigger Action Functions
	private void OnObjectGameEnter()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, objectGame, ACTION_TYPE.OBJECT_GAME_ENTER);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, objectGame, ACTION_TYPE.OBJECT_GAME_ENTER);
		}
	}

	private void OnObjectGameExit()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, objectGame, ACTION_TYPE.OBJECT_GAME_EXIT);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, objectGame, ACTION_TYPE.OBJECT_GAME_EXIT);
		}
	}

	#endregion

	/// <summary>
	/// Enter and exit fire on every enable or disable while an objectGame is on the tile.
	/// </summary>
	public override void SetEnabled(bool enabled)
	{
		base.SetEnabled(enabled);

		if(objectGame == null)
		{
			return;
		}

		if(isEnabled)
		{
			OnObjectGameEnter();
		}
		else
		{
			OnObjectGameExit();
		}
	}
}
