// Stand-in for the controls of the EZ GUI package (UIManager, UIButton, UIListItem, UISlider,
// UIStateToggleBtn, POINTER_INFO, the input delegates): the members the game's scripts call.
// Input reaches a control the way EZ GUI delivers it: a POINTER_INFO passed to OnInput.
using System;
using System.Reflection;
using UnityEngine;

public interface IUIObject
{
}

public interface IUIListObject : IUIObject
{
	int Index { get; set; }
}

public struct POINTER_INFO
{
	/// <summary>
	/// Only four events exist here. EZ GUI's INPUT_EVENT also has MOVE, DRAG, RELEASE_OFF and
	/// MOVE_OFF, which no control in this stub ever receives.
	/// </summary>
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }

	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

[Flags]
public enum ControlCopyFlags
{
	None = 0,
	Appearance = 1,
	Invocation = 2,
	State = 4,
	Settings = 8,
	All = Appearance | Invocation | State | Settings
}

public class UIManager : MonoBehaviour
{
	public enum RAY_ACTIVE_STATE { Inactive, Momentary, Constant }

	public const int SCREEN_HEIGHT_320 = 320;
	public const int SCREEN_HEIGHT_600 = 600;
	public const int SCREEN_HEIGHT_640 = 640;
	public const int SCREEN_HEIGHT_1536 = 1536;

	public static int SCREEN_HEIGHT
	{
		get { return Screen.height; }
	}

	static UIManager s_Instance;

	public static UIManager instance
	{
		get
		{
			if (!s_Instance)
				s_Instance = (UIManager)FindObjectOfType(typeof(UIManager));
			return s_Instance;
		}
	}

	protected RAY_ACTIVE_STATE rayActive = RAY_ACTIVE_STATE.Inactive;

	public RAY_ACTIVE_STATE RayActive
	{
		get { return rayActive; }
		set { rayActive = value; }
	}

	// The invocation fields' call: after the delay where one is set, else at once.
	internal static void CallByName(MonoBehaviour target, string method, float delay)
	{
		if (delay > 0 && target != null && !string.IsNullOrEmpty(method))
			target.Invoke(method, delay);
		else
			CallByName(target, method);
	}

	// Calls a parameterless method by name, at any access level, as EZ GUI's invocation fields do.
	internal static void CallByName(MonoBehaviour target, string method)
	{
		if (target == null || string.IsNullOrEmpty(method))
			return;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(m.IsStatic ? null : target, null);
				return;
			}
		}
		Debug.LogWarning("Method " + method + " not found on " + target.name);
	}
}

public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	protected bool m_controlIsEnabled = true;
	protected EZInputDelegate inputDelegate;

	public virtual bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (inputDelegate != null)
			inputDelegate(ref ptr);
	}

	public virtual void Copy(SpriteRoot s, ControlCopyFlags flags)
	{
		if ((flags & ControlCopyFlags.Appearance) == ControlCopyFlags.Appearance)
			base.Copy(s);
		AutoSpriteControlBase c = s as AutoSpriteControlBase;
		if (c != null && (flags & ControlCopyFlags.State) == ControlCopyFlags.State)
			controlIsEnabled = c.controlIsEnabled;
	}
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	public bool repeat;
	protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;

	public CONTROL_STATE controlState
	{
		get { return m_ctrlState; }
	}

	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			m_ctrlState = value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED;
		}
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (deleted)
			return;
		if (!m_controlIsEnabled || IsHidden())
		{
			base.OnInput(ref ptr);
			return;
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
			m_ctrlState = CONTROL_STATE.ACTIVE;
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			m_ctrlState = CONTROL_STATE.NORMAL;

		if (repeat ? m_ctrlState == CONTROL_STATE.ACTIVE : ptr.evt == whenToInvoke)
			UIManager.CallByName(scriptWithMethodToInvoke, methodToInvoke, delay);
		base.OnInput(ref ptr);
	}

	public override void Copy(SpriteRoot s, ControlCopyFlags flags)
	{
		base.Copy(s, flags);
		UIButton b = s as UIButton;
		if (b == null)
			return;
		if ((flags & ControlCopyFlags.Invocation) == ControlCopyFlags.Invocation)
		{
			scriptWithMethodToInvoke = b.scriptWithMethodToInvoke;
			methodToInvoke = b.methodToInvoke;
			whenToInvoke = b.whenToInvoke;
			delay = b.delay;
		}
		if ((flags & ControlCopyFlags.Settings) == ControlCopyFlags.Settings)
			repeat = b.repeat;
	}
}

public class UIListItem : UIButton, IUIListObject
{
	protected int index;
	internal UIScrollList list;

	public int Index
	{
		get { return index; }
		set { index = value; }
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		base.OnInput(ref ptr);
		if (!deleted && m_controlIsEnabled && !IsHidden() && ptr.evt == whenToInvoke && list != null)
			list.DidSelect(this);
	}
}

public class UISlider : AutoSpriteControlBase
{
	protected float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = value < 0 ? 0 : (value > 1 ? 1 : value); }
	}
}

// The game's toggles have two states, "Unchecked" and "Checked": the event named by whenToInvoke
// switches to the other one, then calls the method by name.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	protected string stateName = "";

	public string StateName
	{
		get { return stateName; }
	}

	public void SetToggleState(string name)
	{
		stateName = name;
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (!deleted && m_controlIsEnabled && !IsHidden() && ptr.evt == whenToInvoke)
		{
			SetToggleState(stateName == "Checked" ? "Unchecked" : "Checked");
			UIManager.CallByName(scriptWithMethodToInvoke, methodToInvoke, delay);
		}
		base.OnInput(ref ptr);
	}
}
