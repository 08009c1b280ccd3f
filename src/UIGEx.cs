using System;
using UnityEngine;

/// <summary>
/// A simple action button.  Just invokes actionDelegate when pressed.
/// </summary>
[AddComponentMenu("EZ GUI/Controls/Action Button")]
public class UIActionBtn : UIButton {
	/// <summary>
	/// Overridden to properly handle control feedback when repeating.
	/// </summary>
	public override void OnInput(ref POINTER_INFO ptr) {
		// A deleted control ignores all input, including the base class handling.
		if (this.deleted)
			return;

		// If we are not ignoring input...
		if (m_controlIsEnabled == false || IsHidden() == true) {
			// When disabled or hidden, the base class still sees the event, but RayActive is left
			// unchanged.
			base.OnInput(ref ptr);
			return;
		}

		// RayActive is set from the control state before the base class handles this event, so it
		// reflects the state left by the previous event.
		if (this.repeat) {
			//Base class will handle repetition which might change the control state.
			if (controlState == CONTROL_STATE.ACTIVE)
				UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Constant;
			else
				UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Inactive;
		} else if (ptr.evt == whenToInvoke)
			UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;

		// This must run after RayActive is set so the base class works with the updated ray mode.
		base.OnInput(ref ptr);
	}

	/// <summary>
	/// Creates an action button with the specified name at the specified position.
	/// </summary>
	/// <returns>The newly created action button.</returns>
	static public UIActionBtn Create(string name, Vector3 pos) {
		UIActionBtn a;
		GameObject go;

		// Create a game object with the desired name and position and attach a button.
		go = new GameObject(name);
		go.transform.position = pos;
		a = (UIActionBtn)go.AddComponent(typeof(UIActionBtn));

		return a;
	}

	/// <summary>
	/// Creates an action button with the specified name at the specified position and rotation.
	/// </summary>
	/// <returns>The newly created action button.</returns>
	static public UIActionBtn Create(string name, Vector3 pos, Quaternion rotation) {
		UIActionBtn a;
		GameObject go;

		// Create a game object with the desired name and position and attach a button.
		go = new GameObject(name);
		go.transform.position = pos;
		go.transform.rotation = rotation;
		a = (UIActionBtn)go.AddComponent(typeof(UIActionBtn));

		return a;
	}
}

/// <summary>
/// A button that launches a specified URL when invoked.
/// </summary>
[AddComponentMenu("EZ GUI/Controls/Weblink Button")]
public class UIBtnWWW : UIButton {
	/// <summary>The URL to launch in the default browser when this control is invoked.</summary>
	public string URL;

	/// <summary>
	/// Overridden to open the URL after the delay when the control is invoked.
	/// </summary>
	public override void OnInput(ref POINTER_INFO ptr) {
		if (this.deleted)
			return;

		// Unlike UIActionBtn, the base class handles the event before the enabled and hidden
		// check.
		base.OnInput(ref ptr);
		if (m_controlIsEnabled == false || IsHidden() == true)
			return;
		// DoURL is called by name after delay seconds, so renaming that method silently stops the
		// link from opening.
		if (ptr.evt == whenToInvoke)
			this.Invoke("DoURL", delay);
	}

	/// <summary>
	/// Viola!  Links the specified URL.
	/// </summary>
	protected void DoURL() {
		Application.OpenURL(URL);
	}

	/// <summary>
	/// Overridden to copy all settings, including the URL.
	/// </summary>
	public override void Copy(SpriteRoot s) {
		// Passing All makes the URL come along with every other setting.
		Copy(s, ControlCopyFlags.All);
	}
	/// <summary>
	/// Copies the URL from another weblink button when settings are copied.
	/// </summary>
	public override void Copy(SpriteRoot s, ControlCopyFlags flags) {
		base.Copy(s, flags);
		// When the source is not a weblink button, only the base settings are copied and this URL
		// is kept.
		if (s is UIBtnWWW == false)
			return;

		UIBtnWWW btn = (UIBtnWWW)s;

		// The URL counts as a setting and is copied only when the Settings flag is set.
		if ((flags & ControlCopyFlags.Settings) == ControlCopyFlags.Settings) {
			URL = btn.URL;
		}
	}

	/// <summary>
	/// Creates a URL button with the specified name at the specified position.
	/// </summary>
	/// <returns>The newly created button.</returns>
	static public UIBtnWWW Create(string name, Vector3 pos) {
		UIBtnWWW btn;
		GameObject go;

		// Create a game object with the desired name and position and attach a button.
		go = new GameObject(name);
		go.transform.position = pos;
		btn = (UIBtnWWW)go.AddComponent(typeof(UIBtnWWW));

		return btn;
	}

	/// <summary>
	/// Creates a URL button with the specified name at the specified position and rotation.
	/// </summary>
	/// <returns>The newly created button.</returns>
	static public UIBtnWWW Create(string name, Vector3 pos, Quaternion rotation) {
		UIBtnWWW btn;
		GameObject go;

		// Create a game object with the desired name and position and attach a button.
		go = new GameObject(name);
		go.transform.position = pos;
		go.transform.rotation = rotation;
		btn = (UIBtnWWW)go.AddComponent(typeof(UIBtnWWW));

		return btn;
	}
}
