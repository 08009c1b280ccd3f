/*
 * Fires LOAD on its actions once after the game finishes loading. Start decides from flags and
 * game state whether this instance fires at all. The actions then run from the loading callback,
 * or on the first FixedUpdate after a transition ends when waitTransition is set.
 */
using UnityEngine;

public class TriggerOnLoad : TriggerBase
{
	/// <summary>
	/// Set once the actions have run, or at Start when the instance is not meant to fire.
	/// </summary>
	public bool					triggered;
	public bool					triggerOnce;
	public bool					waitTransition;
	public bool					levelTransition;
	public bool					alwaysTrigger;

	private bool				waitingTransition;

	#region MonoBehaviour Functions
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		// alwaysTrigger bypasses every test. Otherwise triggerOnce blocks firing only once the
		// game is initialised, and levelTransition must match whether a level transition is
		// running. For example, triggerOnce set on an initialised game marks the trigger done
		// without firing.
		if(alwaysTrigger || 
			((!triggerOnce || !ManagerGame.instance.IsInitialised()) && 
			( (levelTransition && ScriptMain.instance.levelTransitioning) ||
			  (!levelTransition && !ScriptMain.instance.levelTransitioning)) ) ) 
		{
		
			ManagerGame.instance.CallWhenDoneLoading(DoneLoading);
		}
		else
		{
			triggered	= true;
		}
	}

	private void DoneLoading()
	{
		if(!triggered && isEnabled)
		{
			if(waitTransition)
			{
				// Defers firing to FixedUpdate, which polls until the game stops transitioning.
				waitingTransition	= true;
			}
			else
			{
				TriggerLoaded();
			}
		}
	}

	private void FixedUpdate()
	{
		if(waitingTransition && !ManagerGame.instance.IsTransitioning())
		{
			waitingTransition	= false;
			TriggerLoaded();
		}
	}
	#endregion

	#region Collision Functions
	protected override void OnTriggerEnter(Collider other)
	{

	}

	protected override void OnTriggerExit(Collider other)
	{

	}
	#endregion

	#region Trigger Action Functions
	private void TriggerLoaded()
	{
		triggered		= true;

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.Trigger(this, null, ACTION_TYPE.LOAD);
		}

		foreach(ActionBase act in actions)
		{
			if(act != null)
				act.TriggerPost(this, null, ACTION_TYPE.LOAD);
		}
	}
	#endregion

	public override void SetEnabled(bool enabled)
	{
		base.SetEnabled(enabled);

		// Enabling an instance that has not fired runs it at once, even if loading has not
		// finished.
		if(!triggered && isEnabled)
		{
			TriggerLoaded();
		}
	}
}
