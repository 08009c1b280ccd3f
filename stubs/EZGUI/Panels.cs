// Stand-in for the panels and lists of the EZ GUI package (UIPanelManager, UIPanelBase, UIPanel,
// UIInteractivePanel, UIScrollList, EZTransition): the members the game's scripts call.
// A panel transition has no animation here: it ends on the next frame (or at once for the
// Immediate calls), and then the panel's transition-complete delegates are called once.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EZTransition
{
}

public class UIPanelBase : MonoBehaviour, IUIObject
{
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

	// As in EZ GUI: when set, the panel is deactivated once dismissed and activated when brought in.
	public bool deactivateAllOnDismiss;
	protected EZInputDelegate inputDelegate;
	protected TransitionCompleteDelegate tempTransCompleteDelegate;
	int transitionId;

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
	{
		tempTransCompleteDelegate += del;
	}

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (inputDelegate != null)
			inputDelegate(ref ptr);
	}

	// A new transition replaces one still running, so only the last one completes.
	internal void StartTransition(bool bringIn, bool immediate)
	{
		int id = ++transitionId;
		if (bringIn && deactivateAllOnDismiss)
			gameObject.SetActiveRecursively(true);
		if (immediate)
			EndTransition(bringIn);
		else
			StartCoroutine(RunTransition(id, bringIn));
	}

	IEnumerator RunTransition(int id, bool bringIn)
	{
		yield return null;
		if (id == transitionId)
			EndTransition(bringIn);
	}

	void EndTransition(bool bringIn)
	{
		TransitionCompleteDelegate del = tempTransCompleteDelegate;
		tempTransCompleteDelegate = null;
		if (del != null)
			del(this, null);
		if (!bringIn && deactivateAllOnDismiss)
			gameObject.SetActiveRecursively(false);
	}
}

public class UIPanel : UIPanelBase
{
}

public class UIInteractivePanel : UIPanelBase
{
	public enum STATE { UNSELECTED, SELECTED }

	protected STATE panelState = STATE.UNSELECTED;
	protected bool hidden;

	public void SetPanelState(STATE s)
	{
		panelState = s;
	}

	public void Hide()
	{
		hidden = true;
	}

	public void Reveal()
	{
		hidden = false;
	}

	// A hidden panel takes no input.
	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (!hidden)
			base.OnInput(ref ptr);
	}
}

public class UIPanelManager : MonoBehaviour
{
	public enum MENU_DIRECTION { Forwards, Backwards, Auto, None, FORWARD, BACKWARD, LEFT, RIGHT, CENTER }

	protected UIPanelBase curPanel;

	public UIPanelBase CurrentPanel
	{
		get { return curPanel; }
	}

	public void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
	{
		BringIn(panel, false);
	}

	public void BringIn(string panelName, MENU_DIRECTION dir)
	{
		BringIn(FindPanel(panelName), false);
	}

	public void BringInImmediate(string panelName, MENU_DIRECTION dir)
	{
		BringIn(FindPanel(panelName), true);
	}

	public void Dismiss(MENU_DIRECTION dir)
	{
		Dismiss(false);
	}

	public void DismissImmediate(MENU_DIRECTION dir)
	{
		Dismiss(true);
	}

	void BringIn(UIPanelBase panel, bool immediate)
	{
		if (panel == null)
			return;
		if (curPanel != null && curPanel != panel)
			curPanel.StartTransition(false, immediate);
		curPanel = panel;
		panel.StartTransition(true, immediate);
	}

	void Dismiss(bool immediate)
	{
		if (curPanel == null)
			return;
		UIPanelBase panel = curPanel;
		curPanel = null;
		panel.StartTransition(false, immediate);
	}

	// The panels are the manager's direct children.
	UIPanelBase FindPanel(string panelName)
	{
		foreach (Transform t in transform)
			if (t.name == panelName && t.GetComponent<UIPanelBase>() != null)
				return t.GetComponent<UIPanelBase>();
		return null;
	}
}

public class UIScrollList : MonoBehaviour, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvokeOnSelect = "";
	protected List<IUIListObject> items = new List<IUIListObject>();
	protected IUIListObject selectedItem;
	protected EZValueChangedDelegate changeDelegate;
	protected float scrollPos;

	public float ScrollPosition
	{
		get { return scrollPos; }
		set { scrollPos = value < 0 ? 0 : (value > 1 ? 1 : value); }
	}

	public IUIListObject SelectedItem
	{
		get { return selectedItem; }
	}

	public void ScrollListTo(float pos)
	{
		ScrollPosition = pos;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	public IUIListObject CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		UIListItem item = go.GetComponent<UIListItem>();
		if (item == null)
			return null;
		InsertItem(item, items.Count);
		return item;
	}

	public void InsertItem(IUIListObject item, int position)
	{
		if (position < 0 || position > items.Count)
			position = items.Count;
		items.Insert(position, item);
		UIListItem li = item as UIListItem;
		if (li != null)
		{
			li.list = this;
			li.transform.parent = transform;
		}
		Reindex();
	}

	public void RemoveItem(int index, bool destroy)
	{
		if (index < 0 || index >= items.Count)
			return;
		IUIListObject item = items[index];
		items.RemoveAt(index);
		if (selectedItem == item)
			selectedItem = null;
		UIListItem li = item as UIListItem;
		if (li != null)
		{
			li.list = null;
			if (destroy)
				Destroy(li.gameObject);
		}
		Reindex();
	}

	public void ClearList(bool destroy)
	{
		while (items.Count > 0)
			RemoveItem(items.Count - 1, destroy);
	}

	public void SetSelectedItem(int index)
	{
		if (index < 0 || index >= items.Count)
		{
			selectedItem = null;
			return;
		}
		DidSelect(items[index]);
	}

	// Called when an item is selected, by a press on the item or by SetSelectedItem.
	internal void DidSelect(IUIListObject item)
	{
		selectedItem = item;
		if (changeDelegate != null)
			changeDelegate(this);
		UIManager.CallByName(scriptWithMethodToInvoke, methodToInvokeOnSelect);
	}

	void Reindex()
	{
		for (int i = 0; i < items.Count; i++)
			items[i].Index = i;
	}
}
