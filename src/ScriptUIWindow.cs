/*
 * Base for UI windows: the virtual show, stop and hide hooks do nothing by default, WindowShown
 * reports true and the state is 0.
 */
using UnityEngine;

public class ScriptUIWindow : ScriptBase {

	public bool blockInput = false;

	// Use this for initialization
	void Start () {
	
	}
	
	protected override void Awake () {
		base.Awake();
	}
	
	public virtual void ShowWindow(UIPanelManager panelManager) {
	}
	
	public virtual void StopWindow() {
	}
	
	public virtual void HideWindow() {
	}

	public virtual bool WindowShown() {
		return true;
	}

    /// <summary>
    /// Ignores both the panel and the transition and forwards to the parameterless HideWindow that
    /// subclasses override.
    /// </summary>
    public void HideWindow(UIPanelBase panel, EZTransition transition)
    {
        HideWindow();
    }

    public virtual int GetCurrentState()
    {
        return 0;
    }
}
