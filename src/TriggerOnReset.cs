/*
 * Fires RESET on its actions when the scene starts during a game reset. The room the player last
 * came from, or the defaultTrigger flag when there is none, decides whether this instance fires.
 * The decision is made once in Start, and the actions run on the next FixedUpdate.
 */
using UnityEngine;

public class TriggerOnReset : TriggerBase
{
	#region Properties
	private bool				triggerOnUpdate;
	public int					lastRoom				= -1;
	public bool					defaultTrigger			= true;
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

		// isEnabled is read only here. Disabling after Start does not cancel a pending reset.
		if(isEnabled && ManagerGame.instance.IsResetting())
		{
			// With lastRoom 3, the trigger fires when the last room is 3. A last room of -1 means
			// none, and then defaultTrigger decides.
			if( lastRoom == ScriptMain.instance.GetLastRoom() ||
				(ScriptMain.instance.GetLastRoom() == -1 && defaultTrigger))
			{
				triggerOnUpdate	= true;
			}
		}
		
	}

	private void FixedUpdate()
	{
		if(triggerOnUpdate)
		{
			TriggerReset();
			// Cleared after the actions run, so each Start produces at most one reset.
			triggerOnUpdate	= false;
		}
	}
	#endregion

	#region Collision Functions
	/// <summary>
	/// Firing is driven by the reset state, so colliders are ignored.
	/// </summary>
	protected override void OnTriggerEnter(Collider other)
	{
		
	}
	
	protected override void OnTriggerExit(Collider other)
	{
		
	}
	#endregion

	#region Trigger Action Functions
	private void TriggerReset()
	{
		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, null, ACTION_TYPE.RESET);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, null, ACTION_TYPE.RESET);
		}
	}
	#endregion

	public override void SetEnabled(bool enabled)
	{
		base.SetEnabled(enabled);
	}
}
