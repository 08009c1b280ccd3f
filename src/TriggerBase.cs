using UnityEngine;

/// <summary>
/// Base of every trigger: holds the actions set in the inspector and whether the trigger may fire.
/// Subclasses decide when to fire, calling Trigger and then TriggerPost on each action.
/// </summary>
public class TriggerBase : MonoBehaviour
{
	public ActionBase[]		actions		= new ActionBase[0];
	public bool				isEnabled	= true;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
	}

	protected virtual void OnTriggerExit(Collider other)
	{
	}

	/// <summary>
	/// Subclasses call this first and then read isEnabled to replay enter or exit.
	/// </summary>
	public virtual void SetEnabled(bool enabled)
	{
		isEnabled = enabled;
	}
}
