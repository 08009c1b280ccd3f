using UnityEngine;
using System.Collections;

/// <summary>
/// Tells the scripts when the saved data is ready. The save file is read from disk in
/// ScriptMain.Awake (Velvetix.PlayerPrefs.LoadPrefsFromDisk); this component sits on the same
/// persistent object, so by its Start every Awake has run and the data is loaded.
/// </summary>
public class SaveGameManager : MonoBehaviour {
	public delegate void DoneLoadingDelegate();

	public static SaveGameManager instance = null;

	private bool doneLoading = false;
	private DoneLoadingDelegate doneLoadingCallbacks = null;

	void Awake () {
		instance = this;
	}

	void Start () {
		doneLoading = true;

		DoneLoadingDelegate callbacks = doneLoadingCallbacks;
		doneLoadingCallbacks = null;
		if(callbacks != null) {
			callbacks();
		}
	}

	/// <summary>
	/// The callback runs once the saved data is loaded, at once if it already is.
	/// </summary>
	public void CallWhenDoneLoading(DoneLoadingDelegate callback) {
		if(doneLoading) {
			callback();
		}
		else {
			doneLoadingCallbacks += callback;
		}
	}

	/// <summary>
	/// Allows the SaveGameMaster.Load that follows.
	/// </summary>
	public void PrepareList() {
		SaveGameMaster.loadAllowed = true;
	}
}
