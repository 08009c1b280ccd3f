/*
 * Shows a purchase prompt whose content comes from a separately loaded additive scene, and removes
 * it again on hide. ShowWindow starts DelayInit, which waits a frame and then waits for
 * LoadAssets; only after that does it move the window into view and switch off the game camera.
 * HideWindow reverses both steps and destroys the loaded objects. Keyboard or pad input and
 * on-screen button presses all end in ButtonConfirm or ButtonCancel.
 */
using UnityEngine;
using System.Collections;

public class ScriptMenuUpsell : ScriptUIWindow
{
	/// <summary>
	/// Set only at the end of LoadAssets; until then Update ignores back and confirm input.
	/// </summary>
	private bool assetsLoaded;
	private bool windowShown;
	private GameObject screenAssets;
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	void Start() 
	{
	}
	
	// Override
	public override void ShowWindow(UIPanelManager panelManager)
	{
		// WindowShown reports false until DelayInit has loaded the assets and moved the window.
		windowShown = false;
		// Delay the init to allow the camera to adjust
		StartCoroutine(DelayInit());
	}
	
	// Override
	public override void StopWindow()
	{
	}
	
	// Override
	public override void HideWindow()
	{
		Vector3 windowPos = transform.parent.localPosition;
		if (ScriptMain.instance.gameState == ScriptMain.GAME_STATE.GAME)
		{
			windowPos.x = CameraFixer.GetFixedXOffset();
		}
		else
		{
			windowPos.x = 0;
		}
		// A y of 10 parks the window away from view; DelayInit puts it back at y = 0.
		windowPos.y = 10;

		if (ManagerGame.instance)
		{
			ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(true);
		}
		
		transform.parent.localPosition = windowPos;
		windowShown = false;
		UnloadAssets();
	}
	
	// Override
	public override bool WindowShown()
	{
		return windowShown;
	}
	
	private IEnumerator DelayInit()
	{
		// Yielding a value that is not a yield instruction waits one frame before loading starts.
		yield return true;
		yield return StartCoroutine(LoadAssets());
		
		// move up...
		Vector3 windowPos = transform.parent.localPosition;
		if (ScriptMain.instance.gameState == ScriptMain.GAME_STATE.GAME)
		{
			windowPos.x = CameraFixer.GetFixedXOffset();
		}
		else
		{
			windowPos.x = 0;
		}
		windowPos.y = 0;
		if (ManagerGame.instance)
		{
			ManagerGame.instance.gameCamera.gameObject.SetActiveRecursively(false);
		}
		
		transform.parent.localPosition = windowPos;
		windowShown = true;
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (assetsLoaded)
		{
			bool cancel = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK, true);
			bool ok = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);
			
			if (cancel)
			{
				ButtonCancel();
			}
			if (ok)
			{
				ButtonConfirm();
			}
		}
	}

	public void ButtonConfirm()
	{		
		Application.OpenURL(ScriptMain.BuyURL());
		ButtonCancel();
	}
	
	public void ButtonCancel()
	{
		if (ScriptMain.instance.gameState == ScriptMain.GAME_STATE.GAME)
		{
			// In scene 01_10, cancel goes back through the in-game menu instead of switching to
			// the menu state and unpausing.
			if (ManagerGame.instance.GetSceneName() == "01_10")
			{
				ScriptMenuGame.instance.BackMenuUpsell();
			}
			else
			{
				scriptMain.ChangeState(ScriptMain.GAME_STATE.MENU);
				ScriptMain.instance.SetPaused(false);
			}
		}
		else
		{
			Application.Quit();
			HideWindow();
			scriptMain.ChangeState(ScriptMain.GAME_STATE.MENU);
		}
	}
	
	private IEnumerator LoadAssets()
	{
		// Any height other than 320, 640 or 1536 pixels uses _4; for example, a height of 768
		// loads the scene Upsell_4.
		string resolutionString = "_4";
		assetsLoaded = false;
		
		if(UIManager.SCREEN_HEIGHT == 320)
			resolutionString = "_1";
		else if(UIManager.SCREEN_HEIGHT == 640)
			resolutionString = "_3";
		else if(UIManager.SCREEN_HEIGHT == 1536)
			resolutionString = "_5";
		
		// Load the level
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Upsell" + resolutionString);
		yield return async;

		// The loaded root is found by the tag AssetManagerUI and the name Upsell. If none matches,
		// screenAssets stays null and SetupScreen returns early, yet assetsLoaded still becomes
		// true.
		GameObject[] assetManagersUI = GameObject.FindGameObjectsWithTag("AssetManagerUI");
		screenAssets = null;
		foreach(GameObject assetManager in assetManagersUI)
		{
			if (assetManager.name == "Upsell")
			{
				screenAssets = assetManager;
				break;
			}
		}

		if (screenAssets != null)
		{
			// Sharing this window's parent means the repositioning in DelayInit moves the loaded
			// screen together with the window.
			screenAssets.transform.parent = transform.parent;
			Vector3 questlogPos = transform.position;
			screenAssets.transform.position = questlogPos;
			if (ScriptMenuGame.instance)
			{
				ScriptMenuGame.instance.AssignCameraRecursive(screenAssets.transform);
			}
			else if (ScriptMenuMain.instance)
			{
				ScriptMenuMain.instance.AssignCameraRecursive(screenAssets.transform);
			}
		}

		SetupScreen();
		assetsLoaded = true;
	}
	
	private void UnloadAssets()
	{
		if (screenAssets != null)
		{
			DestroyImmediate(screenAssets);
			// This frees assets the destroyed objects no longer reference. Clearing the field
			// turns a repeated hide into a no-op.
			Resources.UnloadUnusedAssets();
			screenAssets = null;
		}
	}
	
	//
	// UI
	//
	private void SetupScreen()
	{
		if (screenAssets == null)
		{
			return;
		}
		
		// FindChild looks only at direct children of the loaded root.
		Transform cancelButton = screenAssets.transform.FindChild("ButtonCancel");
		Transform okButton = screenAssets.transform.FindChild("ButtonConfirm");
		
		if (cancelButton != null)
		{
			UIButton uiButton = cancelButton.GetComponent<UIButton>();
			// Both buttons are pointed at this window, and their child names match the public
			// ButtonCancel and ButtonConfirm methods.
			uiButton.scriptWithMethodToInvoke = this;
		}
		if (okButton != null)
		{
			UIButton uiButton = okButton.GetComponent<UIButton>();
			uiButton.scriptWithMethodToInvoke = this;
		}
	}
}
