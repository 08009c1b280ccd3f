/*
 * Shows the collected evidence one entry at a time, with a title, body text and an image scene
 * loaded additively for each entry. ShowWindow starts DelayInit, which waits a frame, binds the UI
 * children, builds a compact list of owned evidence ids, preselects the newly gained one, slides
 * the panel in and only then enters MAIN. Arrow buttons and per-frame input both change the
 * selection and then refresh arrows, text and image, in that order. While an image loads,
 * blockInput is set, so selection changes are ignored until that load completes.
 */
using System.Collections;
using UnityEngine;

public class ScriptMenuGameEvidence : ScriptUIWindow
{
	public UIButton buttonLeft;
	public UIButton buttonRight;
		
	public GameObject evidenceImage;
	public SpriteText statusTextBody;
	public SpriteText statusTextTitle;
	
	/// <summary>
	/// Index into evidenceList, not an evidence id; it is valid from 0 to evidenceCount - 1 when
	/// anything is owned.
	/// </summary>
	int selection = 0;
	
	/// <summary>
	/// Holds the state from the previous Update, so UpdateStateMain can tell its first frame in
	/// MAIN from later ones.
	/// </summary>
	private STATE lastState = STATE.NONE;
	/// <summary>
	/// Starts INACTIVE so Update does nothing until DelayInit finishes; StopWindow returns here,
	/// which makes an image load still in flight destroy its result instead of showing it.
	/// </summary>
	private STATE currentState = STATE.INACTIVE;
	private int evidenceCount;
	/// <summary>
	/// Owned evidence ids in ascending order; only the first evidenceCount slots are meaningful.
	/// </summary>
	private int[] evidenceList;
	
	private enum STATE
	{
		INACTIVE,
		MAIN,
		NONE
	}

	protected override void Awake()
	{	
		base.Awake();
	}
	
	void Start()
	{
	}
	
    public override void ShowWindow(UIPanelManager panelManager)
    {
        StartCoroutine(DelayInit(panelManager));
    }

    public override void StopWindow()
    {
        ChangeState(STATE.INACTIVE);
    }

    public override void HideWindow()
    {
        HideImage(true);
    }

    private IEnumerator DelayInit(UIPanelManager panelManager)
    {
        // give it a frame to init the UI
        yield return true;
		
		// Must run first so the text and arrow references are bound before HighlightButton and
		// UpdateStatusText use them.
		SetupScreen();
		
		evidenceCount = 0;
		
		// Ids 0 to 28 are checked, and the array is sized for the case where all of them are
		// owned.
		int totalEvidence = 29;
		evidenceList = new int[totalEvidence];

		// If this evidence is owned, the loop points selection at its slot; otherwise selection
		// keeps its previous value. Example: owned ids 2, 5 and 9 with new id 5 give evidenceList
		// {2, 5, 9}, evidenceCount 3 and selection 1.
		ScriptEvidence.EVIDENCE newEvidence = ScriptMenuGame.instance.GetNewEvidence();
		
		// setup the current selection to previous
		for (int i = 0; i < totalEvidence; ++i)
		{
			ScriptEvidence.EVIDENCE evidenceLoop = (ScriptEvidence.EVIDENCE)(i);
			if (ScriptEvidence.HasEvidence(evidenceLoop))
			{
				if (evidenceLoop == newEvidence)
				{
					selection = evidenceCount;
				}
				evidenceList[evidenceCount] = i;
				evidenceCount++;
			}
		}
		// setup buttons
		HighlightButton();

		UpdateStatusText();

		UpdateImage();

        // With new evidence pending the panel appears at once instead of sliding in.
        if (ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL)
        {
            panelManager.BringInImmediate("PanelEvidence", UIPanelManager.MENU_DIRECTION.LEFT);
        }
        else
        {
            panelManager.BringIn("PanelEvidence", UIPanelManager.MENU_DIRECTION.LEFT);
        }
		
		ChangeState(STATE.MAIN);
	}
	
	// Update is called once per frame
	void Update()
	{	
		UpdateState();
	}
	
	/// <summary>
	/// Enables an arrow only when an entry exists on that side; with zero or one entry both are
	/// off. Example: 3 entries and selection 2 disable right and enable left.
	/// </summary>
	private void HighlightButton()
	{
		if (evidenceCount < 2)
		{
			buttonLeft.controlIsEnabled = false;
			buttonRight.controlIsEnabled = false;
		}
		else if (selection + 1 == evidenceCount)
		{
			buttonRight.controlIsEnabled = false;
			buttonLeft.controlIsEnabled = true;
		}
		else if (selection == 0)
		{
			buttonRight.controlIsEnabled = true;
			buttonLeft.controlIsEnabled = false;
		}
		else
		{
			buttonLeft.controlIsEnabled = true;
			buttonRight.controlIsEnabled = true;		
		}
	}

    /// <summary>
    /// Closes this page through the main menu's cancel, which starts unloading the sub window once
    /// it is in its SUBWINDOW state and this window is not blocking input.
    /// </summary>
    public void ButtonConfirm()
    {
        ScriptMenuGameMain.instance.ButtonCancel();
    }

    public void ButtonCancel()
    {
        // handled by parent
    }
	
	public void ButtonRight()
	{
		if (blockInput)
			return;
		
		if ((selection + 1) < evidenceCount)
		{
			// The current image is removed before the index moves, so only one tagged image exists
			// when the next load searches by tag.
			HideImage(false);
			++selection;
		}
		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_page_flip_forward");
		
		HighlightButton();
		UpdateStatusText();
		UpdateImage();
	}
	
	public void ButtonLeft()
	{
		if (blockInput)
			return;
		
		if (selection > 0)
		{
			HideImage(false);
			--selection;
		}
		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_page_flip_back");
		
		HighlightButton();
		UpdateStatusText();
		UpdateImage();
	}

	private void UpdateStatusText()
	{
		if (ScriptMain.instance)
		{
			string clue_title;
			string clue_body;
			
			if (evidenceCount == 0)
			{
				clue_title = "evidence_title_00";
				clue_body = "evidence_body_00";
			}
			else
			{
				// Keys are one-based and two digits wide: evidence id 6 gives evidence_title_07.
				clue_title = string.Format("evidence_title_{0:00}", evidenceList[selection] + 1);
				clue_body = string.Format("evidence_body_{0:00}", evidenceList[selection] + 1);
			}
			
			if (statusTextTitle)
				statusTextTitle.Text = ScriptMain.instance.GetString(clue_title);
			
			if (statusTextBody)
				statusTextBody.Text = ScriptMain.instance.GetString(clue_body);		
		}
	}

	private void UpdateImage()
	{
		StartCoroutine(LoadEvidenceImage());
	}
	
	/// <summary>
	/// Finds the image by tag rather than through evidenceImage, so an image that was loaded but
	/// never adopted is removed too; unload also releases assets nothing references any more.
	/// </summary>
	private void UnloadEvidenceImage(bool unload)
	{
		GameObject oldImage = GameObject.FindGameObjectWithTag ("EvidenceImage");
		if (oldImage != null)
		{
			DestroyImmediate(oldImage);	
			if (unload)
			{
				Resources.UnloadUnusedAssets();
			}
		}
		evidenceImage = null;
	}
	
	private IEnumerator LoadEvidenceImage()
	{	
		blockInput = true;
		
		if (evidenceCount > 0)
		{	
			// Picks the scene variant from the screen height: 320 gives 1, 640 gives 3, 1536 gives
			// 5, and anything else 4. Example: id 6 at height 640 loads Evidence07_3.
			int resolutionPostfix = 4;

			if (UIManager.SCREEN_HEIGHT == 320)
			{
				resolutionPostfix = 1;
			}
			else if (UIManager.SCREEN_HEIGHT == 640)
			{
				resolutionPostfix = 3;
			}
			else if (UIManager.SCREEN_HEIGHT == 1536)
			{
				resolutionPostfix = 5;
			}
			
			string evidenceScene = string.Format("Evidence{0:00}_{1}", evidenceList[selection] + 1, resolutionPostfix);
            
			yield return Application.LoadLevelAdditiveAsync (evidenceScene);
			
			// The window was stopped while the scene loaded, so the image is destroyed rather than
			// shown.
			if (currentState == STATE.INACTIVE)
			{
				UnloadEvidenceImage(true);
			}
			else
			{
				// find the loaded object
				GameObject image = GameObject.FindGameObjectWithTag("EvidenceImage");
		   		if (image != null)
		   		{
		   			// Moves the loaded image beside this window and gives its whole hierarchy the
		   			// menu camera so it renders with the UI.
		   			image.transform.parent = transform.parent;
					image.transform.position = transform.position;
					ScriptMenuGame.instance.AssignCameraRecursive(image.transform);
					
					evidenceImage = image;

					Vector3 imagePos = new Vector3(0.0f, 0.0f, -1.0f);

					if (evidenceImage)
						evidenceImage.transform.localPosition = imagePos;
	   			}
			}
			
			ScriptMain.instance.managerAudio.PlaySFX("sfx_paper_join");			
		}
		
		// Runs even when nothing was loaded, freeing assets from an image destroyed just before
		// this load.
		Resources.UnloadUnusedAssets();
		
		blockInput = false;
	}
	
	private void HideImage(bool unload)
	{
		UnloadEvidenceImage(unload);

		if (evidenceCount > 0)
		{
			Vector3 imagePos = new Vector3(0.0f, 0.0f, 0.0f);

			if (evidenceImage)
				evidenceImage.transform.localPosition = imagePos;
		}
	}
	
    /// <summary>
    /// Only MAIN does any work; lastState records the state from the start of this frame, so a
    /// ChangeState is seen as new on the following frame.
    /// </summary>
    private void UpdateState()
    {
        STATE oldState = currentState;

        switch (currentState)
        {
            case STATE.MAIN:
                UpdateStateMain();
                break;

            default:
                break;
        }

        lastState = oldState;
    }
	
    private void ChangeState(STATE newState)
    {
        currentState = newState;
    }
	
	private void UpdateStateMain()
	{
		// First frame in MAIN: turns the UI camera back on, since the main menu hid it before
		// opening for new evidence.
		if (lastState != STATE.MAIN)
		{
            if (ScriptMenuGame.instance.GetNewEvidence() != ScriptEvidence.EVIDENCE.TOTAL)
            {
                ScriptMenuGame.instance.UICamera.gameObject.SetActiveRecursively(true);
            }
		}
		else
		{
			if (!blockInput)
			{
				// Navigation input may return a new index; a change is handled like an arrow
				// press, without the page sound.
				int newSelection = ScriptMain.instance.inputGame.GetSelection(selection, 1, evidenceCount, false);

				bool confirm = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM, true);

				if (confirm)
				{
					ButtonConfirm();
				}

				if (selection != newSelection)
				{
					HideImage(false);
					
					selection = newSelection;
					HighlightButton();
					UpdateStatusText();
					UpdateImage();
				}
			}
		}
	}
	
	/// <summary>
	/// Looks up the text and arrow controls under the parent's Evidence child, replacing inspector
	/// references when found, and makes each arrow invoke methods on this script.
	/// </summary>
	private void SetupScreen()
	{
		Transform textEvidenceBody = transform.parent.transform.FindChild("Evidence/TextUIDynamic_Body");
		Transform textEvidenceTitle = transform.parent.transform.FindChild("Evidence/TextUIDynamic_Title");
		Transform buttonLeftT = transform.parent.transform.FindChild("Evidence/ButtonArrowLeft");
		Transform buttonRightT = transform.parent.transform.FindChild("Evidence/ButtonArrowRight");
		
		if (textEvidenceBody != null)
		{
			statusTextBody = textEvidenceBody.gameObject.GetComponent<SpriteText>();
		}
		
		if (textEvidenceTitle != null)
		{
			statusTextTitle = textEvidenceTitle.gameObject.GetComponent<SpriteText>();
		}
		
		if (buttonLeftT != null)
		{
			buttonLeft = buttonLeftT.gameObject.GetComponent<UIButton>();
			buttonLeft.scriptWithMethodToInvoke = this;
		}
		
		if (buttonRightT != null)
		{
			buttonRight = buttonRightT.gameObject.GetComponent<UIButton>();
			buttonRight.scriptWithMethodToInvoke = this;
		}
	}
}
