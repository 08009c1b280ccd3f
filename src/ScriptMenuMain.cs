/*
 * Drives a main menu with three fixed save profiles, a trash mode for erasing one, a newspaper
 * screen that sums up the loaded profile before play, a credits screen, a quit confirmation and a
 * demo upsell. Start waits for the save system. DoneLoading then builds default profiles if needed
 * and sets selection, which unlocks Update. Each frame UpdateState runs the handler for
 * currentState, and handlers compare it with lastState: the first frame in a state does entry work
 * such as bringing in panels or swapping icons, and later frames poll input. Button callbacks and
 * input handlers only call ChangeState, so a transition takes effect on the next Update.
 */
using UnityEngine;
using System.Collections;

public class ScriptMenuMain : ScriptBase
{
	public Camera UICamera;

	public UIPanelManager panelManager;
	/// <summary>
	/// Indexed by position: 0 is brought in by ScrollScreens, 1 by the newspaper state and 3 by the
	/// credits state, which also repositions it.
	/// </summary>
	public UIPanel[] panels;

	
	/// <summary>
	/// Holds two groups of ScriptMain.PROFILE_COUNT entries: the first group shows each profile's
	/// percentage and the second its label. HighlightProfile colours one entry from each group.
	/// </summary>
	public SpriteText[] profileCompletionText;
	/// <summary>
	/// Indexed by profile number minus one, so profile 1 uses element 0.
	/// </summary>
	public GameObject[] selectorProfile; 
	public GameObject selectorTrash; 
	public GameObject selectorCredits; 
	public SpriteTextExt[] newspaperTitles;
	public GameObject[] newspaperBodies;
	public GameObject newspaperDynamicText;
	public GameObject iconsProfile;
	public GameObject iconsTrash;
	
	public UIPanel windowConfirm;
	public SpriteText statusText;
	
	public UIPanelBase panelMenuUpsell;
	public ScriptUIWindow scriptMenuUpsell;
	
	public GameObject buttonBuy;

	/// <summary>
	/// Joined with a two-digit number to form the string key of a random odd-spot line on the
	/// newspaper.
	/// </summary>
	public string ODD_SPOT_PREFIX = "newspaper_oddspot_";
	/// <summary>
	/// Used as the exclusive upper bound of the integer Random.Range call, so 11 yields numbers 1
	/// through 10.
	/// </summary>
	public int oddSpotCount = 11;

	/// <summary>
	/// Values double as menu positions. PROFILE_1 to PROFILE_3 equal 1 to 3, so a selection is also
	/// the profile number passed to loading and clearing.
	/// </summary>
	enum SELECTION
	{
		CREDITS = 0,
		PROFILE_1,
		PROFILE_2,
		PROFILE_3,
		TRASH,
		TOTAL
	};
	/// <summary>
	/// Stays -1 until InitScreen1 runs after loading, which keeps Update from running the state
	/// machine before profiles exist.
	/// </summary>
	int selection = -1;

	enum STATE
	{
		PROFILE = 0,
		NEWSPAPER,
		TRASH_PROFILE,
		CONFIRM_DELETE,
		CONFIRM_QUIT,
		CREDITS,
		UPSELL,
		NONE
	};
	
	/// <summary>
	/// Defaults to PROFILE. Because lastState starts as NONE, the first state-machine frame runs
	/// the profile screen's entry work.
	/// </summary>
	STATE currentState;
	/// <summary>
	/// Holds the state that was current at the start of the previous Update, so handlers can detect
	/// the first frame after a transition.
	/// </summary>
	STATE lastState = STATE.NONE;
	
	static ScriptMenuMain s_Instance = null;
	/// <summary>
	/// Finds the scene's instance with FindObjectOfType on first use and caches it; it returns null
	/// if none is in the scene.
	/// </summary>
	public static ScriptMenuMain instance
	{
	 	get
		{
			if(null == s_Instance)
			{
				s_Instance = GameObject.FindObjectOfType(typeof(ScriptMenuMain)) as ScriptMenuMain;
			}
			return s_Instance;
		}
	}
	
	void Start()
	{
		// DoneLoading runs only once the save manager has finished loading, so the profile counts
		// it reads are valid.
		SaveGameManager.instance.CallWhenDoneLoading(this.DoneLoading);
		
		// The buy button is kept only in demo builds.
		if(!ScriptMain.IsDemo() && buttonBuy != null)
		{
			Destroy(buttonBuy);
		}
	}
	
	void Update()
	{
		// selection stays -1 until DoneLoading reaches InitScreen1, so no input or panel work
		// happens before saves are loaded.
		if(selection >= 0)
		{
			UpdateState();
		}
	}
	
	void DoneLoading()
	{
		// Any count below three wipes and rebuilds all three fixed-name profiles, rather than
		// creating only the missing ones.
		if(SaveGameMaster.GetProfileCount() < 3)
		{
			ProfileClear();	
		}
		StartCoroutine(ScrollScreens());
		
		// Toggle buttons and name-found displays refresh one second later; only the profile texts
		// are filled immediately.
		StartCoroutine(DelayUpdateControls());
		SetProfileCompletionText();
	}
	
	IEnumerator ScrollScreens()
	{
		int idx = 0;
		// Brings in the first panel and highlights the current profile; the coroutine ends after
		// one yield.
		panelManager.BringIn(panels[idx], UIPanelManager.MENU_DIRECTION.FORWARD);
		InitScreen1();
		
		yield return false;
	}
	
	void InitScreen1()
	{
		HideSelectors();
		// The current profile number becomes the starting selection, which also opens the Update
		// gate.
		int profileNum = ScriptMain.GetCurrentProfileNum();
		HighlightProfile(profileNum);
		selection = profileNum;
	}

	void InitScreen2()
	{
		int i = 0;
		foreach (SpriteTextExt title in newspaperTitles)
		{
            // Shows only the title whose index equals selection minus one, e.g. profile 2 shows
            // newspaperTitles[1]. i is incremented after the comparison.
            if (i++ == selection-1)
            {
                title.gameObject.SetActiveRecursively(true);
            }
            else
            {
                title.gameObject.SetActiveRecursively(false);
            }
		}
		
		// dynamic text
		i = 0;
		int bodyNum = 1;
		// Reads the last quest id and a flag that is "1" when that quest is optional. An empty
		// quest id leaves qmn at -1.
		string qm = ScriptMain.instance.Get("LastNewspaperQuest");
		string qe = ScriptMain.instance.Get("LastEvidenceQuestOptional");
		bool isOptional = qe != null && qe.Length > 0 && qe == "1";
		int qmn = -1;
		if (qm != null && qm.Length > 0)
		{
			// Int16.Parse throws on text that is not a number within Int16 range.
			qmn = System.Int16.Parse(qm);
		}
		
		// bodyNum stays 1 when nothing matches, e.g. an optional quest other than
		// FIND_EXTRA_EVIDENCE, or a main quest outside the listed cases.
		if (isOptional)
		{
			if(qmn == (int)ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE)
			{
				bodyNum = 10; // return optional artifact
			}
		}
		else
		{
			// A qmn of -1 is also cast to the enum, and it selects a body only if it equals one of
			// the listed values.
			ScriptQuestlog.QUESTMAIN q = ((ScriptQuestlog.QUESTMAIN)qmn);
			if(q == ScriptQuestlog.QUESTMAIN.DEFEAT_ALPHONSE_IN_THRONE_ROOM)
			{
				bodyNum = 9; // defeat boss
			}
			else if(q == ScriptQuestlog.QUESTMAIN.UNLOCK_MANSION_GATES)
			{
				bodyNum = 8; // unlock gates
			}
			else if(q == ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE)
			{
				bodyNum = 6; // return evidence museum
			}
			else if(q == ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE)
			{
				bodyNum = 5; // return evidence library
			}
			else if(q == ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE)
			{
				bodyNum = 4; // return evidence city hall
			}
			else if(q == ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE)
			{
				bodyNum = 3; // return evidence junk yard
			}
			else if(q == ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE)
			{
				bodyNum = 2; // return evidence park
			}
			else if(q == ScriptQuestlog.QUESTMAIN.NONE)
			{
				bodyNum = 7; // first room
			}
			
		}

		// Activates exactly one body, at index bodyNum minus one, and deactivates the rest; e.g.
		// bodyNum 9 shows newspaperBodies[8].
		foreach(GameObject body in newspaperBodies)
		{
			if (i++ == bodyNum-1)
			{
				body.SetActiveRecursively(true);
			}
			else
			{
				body.SetActiveRecursively(false);
			}
		}
		
        if (newspaperDynamicText != null)
        {
    		// Walks direct children only and fills each one by its object name. Children without a
    		// SpriteText, or with other names, are left unchanged.
    		foreach (Transform item in newspaperDynamicText.transform)
            {
                SpriteText text = item.GetComponent<SpriteText>();

                if(text != null)
                {
            		if (item.name == "ComicsFound")
            		{
                        text.Text = "" + ScriptComic.GetNumComicsFound();
                    }
            		else if (item.name == "OddSpot")
            		{
                        // The integer Random.Range excludes its maximum, and "{1:00}" pads to two
                        // digits, so a roll of 7 gives the prefix followed by "07".
                        string s = string.Format("{0}{1:00}", ODD_SPOT_PREFIX, Random.Range(1, oddSpotCount));
                        text.Text = ScriptMain.instance.GetString(s);
                    }
            		else if (item.name == "PercentageComplete")
            		{
                        // Current over total completion as a percentage, e.g. 30 of 120 gives 25.
                        // The int cast truncates, so 24.9 shows as "24%".
                        float f = ((float)ScriptMain.instance.GetCurrentCompletionAmount() / (float)ScriptMain.instance.GetTotalCompletionAmount()) * 100.0f;
                        text.Text = (int)(System.Math.Abs(f)) + "%";
                    }
            		else if (item.name == "QuestsCompleted")
                    {
                        text.Text = "" + ScriptQuestlog.GetNumQuestsComplete();
                    }
            		else if (item.name == "SafesCracked")
                    {
                        text.Text = "" + ObjectGameSafe.GetNumSafesCracked();
                    }
                    else if (item.name == "TreasureSwiped")
                    {
                        int count = 0;
                        string treasureStr = ScriptMain.instance.Get("TreasureCount");
                        if (treasureStr != null && treasureStr.Length > 0)
                        {
                            // int.Parse throws if the stored count is not numeric; a missing or
                            // empty value shows 0.
                            count = int.Parse(treasureStr);
                        }
                        text.Text = "" + count;
                    }
                }
            }
        }
	}
	
	void InitScreenCredits()
	{
		// Moves the credits panel to the origin; UpdateStateProfile moves it back to y 21 when
		// credits are left.
		Vector3 pos = panels[3].transform.localPosition;
		pos.x = 0f;
		pos.y = 0f;
		panels[3].transform.localPosition = pos;
	}
	
	void SetProfileCompletionText()
	{
		int i = 0;
		// i is incremented inside the comparison, so within the branches it is one-based: element
		// 0 reads profile 1.
		foreach(SpriteText text in profileCompletionText)
		{
			if(i++ < ScriptMain.PROFILE_COUNT)
			{
				int pc = ScriptMain.instance.GetCurrentCompletionAmount(i);
				
				// A profile with zero completion shows the new-profile string instead of "0%".
				if(pc == 0)
				{
					text.Text = ScriptMain.instance.GetString("new_profile");
				}
				else
				{
					float completionPercent = ((float)pc / (float)ScriptMain.instance.GetTotalCompletionAmount()) * 100.0f;
					text.Text = "" + (int)(System.Math.Abs(completionPercent)) + "%";
				}
			}
			else
			{
				// Maps second-group entries back to a profile number; with PROFILE_COUNT 3,
				// element 4 makes i equal 5 and reads profile 2.
				int pc = ScriptMain.instance.GetCurrentCompletionAmount(i - ScriptMain.PROFILE_COUNT);
				
				if(pc == 0)
				{
					text.Text = ScriptMain.instance.GetString("profile_string");
				}
				else
				{
					text.Text = ScriptMain.instance.GetString("complete");
				}
			}

		}
	}
	
	//-----------------------------------------------------------
	IEnumerator DelayUpdateControls()
	{
		yield return new WaitForSeconds(1.0f);
		UpdateControls();
	}
	
	
	
	
	/// <summary>
	/// Dismisses the current panel backward and hands control to the game state on the main script.
	/// </summary>
	public void ButtonPlay()
	{
		panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.BACKWARD);
		scriptMain.ChangeState(ScriptMain.GAME_STATE.GAME);
	}
	
	
	/// <summary>
	/// Removes every profile with its saves, the global tier keys and all PlayerPrefs. It then
	/// unmutes audio and empties the globals table. Finally it recreates "Profile 1" to "Profile
	/// 3", each with a default save in slot 0, and makes Profile 1 active. Loading and clearing
	/// build names from the number, so they rely on these three names existing.
	/// </summary>
	public void ProfileClear()
	{
		if(SaveGameMaster.GetProfileCount() > 0)
		{
			string[] profiles = SaveGameMaster.GetProfiles();
			foreach( string profile in profiles )
			{
				SaveGameMaster.ClearAllSaves(profile);
				SaveGameMaster.DeleteProfile(profile);
			}
		}
		
		// clear controls keys stored on the iPhone
		SaveGameMaster.ClearGlobalTierKeys();
		
		Velvetix.PlayerPrefs.DeleteAll();
		
		ScriptMain.instance.managerAudio.soundMute = false;
		ScriptMain.instance.managerAudio.musicMute = false;
		ScriptMain.instance.managerAudio.UpdateAudioState();
		
		ScriptMain.instance.globals = new System.Collections.Hashtable();
		
		ScriptMain.instance.SetCurrentCompletionAmount(1, 0);
		ScriptMain.instance.SetCurrentCompletionAmount(2, 0);
		ScriptMain.instance.SetCurrentCompletionAmount(3, 0);
		
		for(int i = 0; i < 3; ++i)
		{
			string profileName = "Profile " + (i+1);
			
			SaveGameMaster.CreateProfile(profileName);
			SaveGameMaster.instance.Save(profileName, 0, "DefaultSave");
		}
		SaveGameMaster.SetActiveProfile("Profile 1");
		HighlightProfile(1);

		UpdateControls();		
	}
	
	public void LoadProfile(int profileNum)
	{
		// Numbers outside 1 to 3 do nothing.
		switch(profileNum)
		{
			case 1:
				Profile1Load();
			break;
			
			case 2:
				Profile2Load();
			break;
			
			case 3:
				Profile3Load();
			break;
		}
		
	}
	
	/// <summary>
	/// Deletes one profile by its fixed name and recreates it empty with a default save. The level
	/// and room reset to 0 and 1 are global values. The highlight, control refresh and sound happen
	/// even when the count check skips the reset.
	/// </summary>
	public void ClearProfile(int profileNum)
	{
		// Proceeds only when at least profileNum profiles exist, e.g. profile 3 needs a count of 3
		// or more.
		if(SaveGameMaster.GetProfileCount() > profileNum-1)
		{
			string profileToClear = "Profile " + profileNum;
			if(profileToClear != null && profileToClear.Length > 0)
			{
				SaveGameMaster.DeleteProfile(profileToClear, 10);
				ScriptMain.instance.SetCurrentCompletionAmount(profileNum, 0);
			}
			
			ScriptMain.instance.SetCurrentLevel(0);
			ScriptMain.instance.SetCurrentRoom(1);
			
			SaveGameMaster.CreateProfile(profileToClear);
			SaveGameMaster.instance.Save(profileToClear, 0, "DefaultSave");
		}
		
		HighlightProfile(profileNum);
		UpdateControls();
		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_throwout");
	}
	
	/// <summary>
	/// Order matters: the save list is prepared before slot 0 is loaded, and PostProfileLoad reads
	/// completion from the loaded data.
	/// </summary>
	public void Profile1Load()
	{
			HighlightProfile(1);
			
			SaveGameManager.instance.PrepareList();
			SaveGameMaster.instance.Load("Profile 1", 0);

			PostProfileLoad(1);
	}
	
	public void Profile2Load()
	{
			HighlightProfile(2);
			
			SaveGameManager.instance.PrepareList();
			SaveGameMaster.instance.Load("Profile 2", 0);
			
			PostProfileLoad(2);
	}
	
	public void Profile3Load()
	{
			HighlightProfile(3);
	
			SaveGameManager.instance.PrepareList();
			SaveGameMaster.instance.Load("Profile 3", 0);
			
			PostProfileLoad(3);
	}
	
	/// <summary>
	/// Resets every completion text to white and hides the selector of the current selection. It
	/// then highlights profileNum in both text groups and shows its selector. For 0 (CREDITS) both
	/// guarded steps are skipped; for 4 (TRASH) they run only if the arrays are long enough.
	/// </summary>
	void HighlightProfile(int profileNum)
	{
		foreach(SpriteText button in profileCompletionText)
		{
			button.color = new Color(1.0f,1.0f,1.0f,1.0f);
			button.Text = button.Text; // change forces color refresh
		}
		
		if(selection >= (int)SELECTION.PROFILE_1 && selection <= (int)SELECTION.PROFILE_3)
		{
			// Uses the old selection, so this call must come before the caller updates selection.
			selectorProfile[selection-1].SetActiveRecursively(false);
		}

		// Requires both groups to have an entry for this profile, e.g. profile 3 with
		// PROFILE_COUNT 3 needs at least 6 texts.
		if(profileNum > 0 &&
		   profileCompletionText.Length >= profileNum + ScriptMain.PROFILE_COUNT)
		{
			profileCompletionText[profileNum-1].color = new Color(1.0f,1.0f,0.0f,1.0f);
			profileCompletionText[profileNum-1].Text = profileCompletionText[profileNum-1].Text; // change forces color refresh
			
			int i = profileNum - 1 + ScriptMain.PROFILE_COUNT;
			profileCompletionText[i].color = new Color(1.0f,1.0f,0.0f,1.0f);
			profileCompletionText[i].Text = profileCompletionText[i].Text; // change forces color refresh
						
		}
		
		if(profileNum > 0 && profileNum-1 < selectorProfile.Length)
		{
			selectorProfile[profileNum-1].SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Empties the globals table when the loaded profile has no progress, then switches to the
	/// newspaper.
	/// </summary>
	void PostProfileLoad(int profileNum)
	{
		// cant start a new game from saved data - hashtable always contains stats
		if(ScriptMain.instance.GetCurrentCompletionAmount() == 0)
		{
			ScriptMain.instance.globals = new System.Collections.Hashtable();
		}
		UpdateControls();
		
		ChangeState(STATE.NEWSPAPER);
	}
	
	public void ToggleMusic()
	{
		ScriptMain.instance.managerAudio.ToggleMusicMute();
	}
	
	public void ToggleSound()
	{
		ScriptMain.instance.managerAudio.ToggleSoundMute();
	}
	
	/// <summary>
	/// NextLevel and its three siblings step the current level or room and then run ProfileClear.
	/// ProfileClear rebuilds all three profiles and already calls UpdateControls itself.
	/// </summary>
	public void NextLevel()
	{
		ScriptMain.instance.IncrementCurrentLevel();
		ProfileClear();
		UpdateControls();
	}
	
	public void NextRoom()
	{
		ScriptMain.instance.IncrementCurrentRoom();
		ProfileClear();
		UpdateControls();
	}
	
	
	public void PrevLevel()
	{
		ScriptMain.instance.DecrementCurrentLevel();
		ProfileClear();
		UpdateControls();
	}
	
	public void PrevRoom()
	{
		ScriptMain.instance.DecrementCurrentRoom();
		ProfileClear();
		UpdateControls();
	}
	
	/// <summary>
	/// Each target is looked up by name and skipped if absent. Toggles read "Checked" when their
	/// channel is muted, and the room is padded to two digits, e.g. 3 shows "03".
	/// </summary>
	void UpdateControls()
	{
		GameObject buttonMusic = GameObject.Find("ButtonToggleMusic");
		if(buttonMusic)
		{
			buttonMusic.GetComponent<UIStateToggleBtn>().SetToggleState(ScriptMain.instance.managerAudio.musicMute ? "Checked" : "Unchecked");
		}
		
		GameObject buttonSound = GameObject.Find("ButtonToggleSound");
		if(buttonSound)
		{
			buttonSound.GetComponent<UIStateToggleBtn>().SetToggleState(ScriptMain.instance.managerAudio.soundMute ? "Checked" : "Unchecked");
		}
		
		GameObject profileDisplay = GameObject.Find("ProfileDisplay");
		if(profileDisplay)
		{
			profileDisplay.GetComponent<SpriteText>().Text = SaveGameMaster.GetActiveProfile();
		}
		
		
		GameObject levelDisplay = GameObject.Find("LevelDisplay");
		if(levelDisplay)
		{
			levelDisplay.GetComponent<SpriteText>().Text = ScriptMain.instance.GetCurrentLevelName();
		}
		
		GameObject roomDisplay = GameObject.Find("RoomDisplay");
		if(roomDisplay)
		{
			roomDisplay.GetComponent<SpriteText>().Text = string.Format("{0:00}",ScriptMain.instance.GetCurrentRoom());
		}
		
		// Status text depends on currentState and selection, so callers set those first.
		SetProfileCompletionText();
		UpdateStatusText();

		ScriptMain.instance.managerAudio.UpdateAudioState();
	}

	public void HideSelectors()
	{
		foreach (GameObject selector in selectorProfile)
		{
			selector.SetActiveRecursively(false);
		}
		if(selectorTrash)
		{
			selectorTrash.SetActiveRecursively(false);
		}
		if(selectorCredits)
		{
			selectorCredits.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Pressing trash toggles between the profile and trash states; in other states only the
	/// selection and selectors change.
	/// </summary>
	public void ButtonTrash()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
		selection = (int)SELECTION.TRASH;
		HideSelectors();
		if(selectorTrash)
		{
			selectorTrash.SetActiveRecursively(true);
		}

		if(currentState == STATE.PROFILE)
		{
			ChangeState(STATE.TRASH_PROFILE);
		}
		else if(currentState == STATE.TRASH_PROFILE)
		{
			ChangeState(STATE.PROFILE);
		}
	}
	
	/// <summary>
	/// From the trash state the credits button returns to the profile state rather than opening
	/// credits.
	/// </summary>
	public void ButtonCredits()
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_pickup");
		selection = (int)SELECTION.CREDITS;
		HideSelectors();
		if(selectorCredits)
		{
			selectorCredits.SetActiveRecursively(true);
		}

		if(currentState == STATE.PROFILE)
		{
			ChangeState(STATE.CREDITS);
		}
		else if(currentState == STATE.TRASH_PROFILE)
		{
			ChangeState(STATE.PROFILE);
		}
	}
	
	public void ButtonProfile1()
	{
		ButtonProfile((int)SELECTION.PROFILE_1);
	}

	public void ButtonProfile2()
	{
		ButtonProfile((int)SELECTION.PROFILE_2);
	}

	public void ButtonProfile3()
	{
		ButtonProfile((int)SELECTION.PROFILE_3);
	}
	
	/// <summary>
	/// Every selector is hidden and none is re-shown here. In states other than PROFILE and
	/// TRASH_PROFILE, only the selection changes.
	/// </summary>
	void ButtonProfile(int profileNum)
	{
		HideSelectors();
		selection = profileNum;

		if(currentState == STATE.PROFILE)
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_pickup");
			LoadProfile(profileNum);
		}
		else if(currentState == STATE.TRASH_PROFILE)
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_screen_in");
			ChangeState(STATE.CONFIRM_DELETE);
		}

	}

	public void ButtonConfirm()
	{		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");

		switch(currentState)
		{
			case STATE.CONFIRM_DELETE:
			{
				// selection still holds the profile chosen in trash mode, because the confirm
				// state does not change it.
				ClearProfile(selection);
				ChangeState(STATE.PROFILE);
			}
			break;
			case STATE.CONFIRM_QUIT:
			{
				if(ScriptMain.IsDemo())
				{
					ChangeState(STATE.UPSELL);
				}
				else
				{
					ChangeState(STATE.PROFILE);
					Application.Quit();
				}
			}
			break;
		}
	}
	
	public void ButtonCancel()
	{
		switch(currentState)
		{
			case STATE.NEWSPAPER:
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_back");
				ChangeState(STATE.PROFILE);
			}
			break;
			case STATE.CONFIRM_DELETE:
			case STATE.CONFIRM_QUIT:
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_screen_out");
				ChangeState(STATE.PROFILE);
			}
			break;
			case STATE.TRASH_PROFILE:
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
				ChangeState(STATE.PROFILE);
			}
			break;
			case STATE.CREDITS:
			{
				// Remove all credit parts from hierarchy
				StopCoroutine("CreditsRoutine");
				ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_back");
				
				// Removes every object in the scene tagged "Destroy", not only those under the
				// credits panel.
				GameObject[] creditsToDestroy = GameObject.FindGameObjectsWithTag("Destroy");
				foreach(GameObject part in creditsToDestroy)
				{
					Destroy(part);
				}
				
				ChangeState(STATE.PROFILE);
			}
			break;
			case STATE.PROFILE:
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_screen_in");
				ChangeState(STATE.CONFIRM_QUIT);
			}
			break;
			// No action is taken in the upsell state.
			case STATE.UPSELL:
			break;
		}
	}

	/// <summary>
	/// Only the profile and trash states write the status; other states keep the last text.
	/// Example: selection 2 at 25% shows the "profile_2" string followed by "(25%)".
	/// </summary>
	void UpdateStatusText()
	{
		switch(currentState)
		{
			case STATE.PROFILE:
			{
				if(selection == (int)SELECTION.TRASH)
				{
					statusText.Text = ScriptMain.instance.GetString("erase_profile");
				}
				else if(selection == (int)SELECTION.CREDITS)
				{
					statusText.Text = ScriptMain.instance.GetString("credits_status");
				}
				else
				{
					float f = ((float)ScriptMain.instance.GetCurrentCompletionAmount(selection) / (float)ScriptMain.instance.GetTotalCompletionAmount()) * 100.0f;
					statusText.Text = ScriptMain.instance.GetString("profile_" + selection) + "(" + (int)(System.Math.Abs(f)) + "%)";
				}
			}
			break;
			case STATE.TRASH_PROFILE:
			{
				if(selection == (int)SELECTION.TRASH || selection == (int)SELECTION.CREDITS)
				{
					statusText.Text = ScriptMain.instance.GetString("cancel");
				}
				else
				{
					float f = ((float)ScriptMain.instance.GetCurrentCompletionAmount(selection) / (float)ScriptMain.instance.GetTotalCompletionAmount()) * 100.0f;
					statusText.Text = ScriptMain.instance.GetString("erase_profile") + " " + ScriptMain.instance.GetString("profile_" + selection) + "(" + (int)(System.Math.Abs(f)) + "%)";
				}
			}
			break;
		}
	}

	void UpdateState()
	{
		// lastState becomes the state from the start of this frame. A ChangeState inside a handler
		// therefore leaves lastState different from currentState on the next frame, which triggers
		// the new state's entry work.
		STATE prevState = currentState;
		switch(currentState)
		{
			case STATE.PROFILE:
				UpdateStateProfile();
				break;
			case STATE.NEWSPAPER:
				UpdateStateNewspaper();
				break;
			case STATE.TRASH_PROFILE:
				UpdateStateTrashProfile();
				break;
			case STATE.CONFIRM_DELETE:
			case STATE.CONFIRM_QUIT:
				UpdateStateConfirm();
				break;
			case STATE.CREDITS:
				UpdateStateCredits();
				break;
			case STATE.UPSELL:
				UpdateStateUpsell();
				break;
		}
		lastState = prevState;
	}

	/// <summary>
	/// Only records the target; panels and icons change the next time UpdateState runs.
	/// </summary>
	void ChangeState(STATE newState)
	{
		currentState = newState;
	}
	
	void UpdateStateProfile()
	{
		// came from newspaper screen
		if(lastState == STATE.NEWSPAPER)
		{
			// On entry from another state, dismisses whatever panel was brought in for that state.
			panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.BACKWARD);
		}
		else if(lastState == STATE.CREDITS)
		{
			panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.BACKWARD);
			
			// move it back up
			Vector3 pos = panels[3].transform.localPosition;
			pos.x = 0f;
			// Restores the credits panel to y 21, undoing InitScreenCredits.
			pos.y = 21f;
			panels[3].transform.localPosition = pos;
			
		}
		else if(lastState == STATE.CONFIRM_QUIT || lastState == STATE.CONFIRM_DELETE)
		{
			panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.BACKWARD);
			UpdateStatusText();
		}

		// The entry frame only swaps icons and refreshes the status; input is read from the next
		// frame on.
		if(lastState != STATE.PROFILE)
		{
			if(iconsProfile != null)
			{
				iconsProfile.SetActiveRecursively(true);
			}
			if(iconsTrash != null)
			{
				iconsTrash.SetActiveRecursively(false);
			}
			UpdateStatusText();
		}
		else
		{
			bool isBackButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK);
			bool isConfirmButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM);
			
			// Computed before back and confirm are handled, so a selection move in the same frame
			// is applied after any state change they make.
			int newSelection = ScriptMain.instance.inputGame.GetSelection(selection, (int)SELECTION.PROFILE_1, (int)SELECTION.TOTAL);
				
			
			if(isBackButtonDown)
			{
				ButtonCancel();
			}

			// Back and confirm are both checked in one frame, and confirm runs after ButtonCancel,
			// so pressing both ends with confirm's ChangeState.
			if(isConfirmButtonDown)
			{
				if(selection == (int)SELECTION.TRASH)
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
					ChangeState(STATE.TRASH_PROFILE);
				}
				else if(selection == (int)SELECTION.CREDITS)
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_pickup");
					ChangeState(STATE.CREDITS);
				}
				else
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_newspaper_pickup");
					// The remaining selections are the profile numbers 1 to 3.
					LoadProfile(selection);
				}
			}

			// HighlightProfile needs the old selection to hide its selector, so selection is
			// updated only afterwards.
			if(selection != newSelection)
			{
				// only highlight the trash
				if(newSelection == (int)SELECTION.TRASH)
				{
					if(selectorTrash)
					{
						selectorTrash.SetActiveRecursively(true);
					}
				}
				else if(selection == (int)SELECTION.TRASH)
				{
					if(selectorTrash)
					{
						selectorTrash.SetActiveRecursively(false);
					}
				}
				
				if(newSelection == (int)SELECTION.CREDITS)
				{
					if(selectorCredits)
					{
						selectorCredits.SetActiveRecursively(true);
					}
				}
				else if(selection == (int)SELECTION.CREDITS)
				{
					if(selectorCredits)
					{
						selectorCredits.SetActiveRecursively(false);
					}
				}
				
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
				HighlightProfile(newSelection);
				selection = newSelection;
				UpdateStatusText();
			}
		}
	}
	
	void UpdateStateNewspaper()
	{
		if(lastState != STATE.NEWSPAPER)
		{
			// Entry brings in panel 1 and fills the titles, body and stats once; later frames only
			// poll input.
			panelManager.BringIn(panels[1], UIPanelManager.MENU_DIRECTION.FORWARD);
			InitScreen2();
		}
		else
		{
			bool isBackButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK);
			bool isConfirmButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM);

			if(isBackButtonDown)
			{
				ButtonCancel();
			}
			
			if(isConfirmButtonDown)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
				ButtonPlay();
			}
		}
	}
	
	void UpdateStateTrashProfile()
	{
		if(lastState != STATE.TRASH_PROFILE)
		{
			if(iconsProfile != null)
			{
				iconsProfile.SetActiveRecursively(false);
			}
			if(iconsTrash != null)
			{
				iconsTrash.SetActiveRecursively(true);
			}
			UpdateStatusText();
		}
		else
		{
			bool isBackButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK);
			bool isConfirmButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM);
			
			int newSelection = ScriptMain.instance.inputGame.GetSelection(selection, (int)SELECTION.PROFILE_1, (int)SELECTION.TOTAL);
				
			
			if(isBackButtonDown)
			{
				ButtonCancel();
			}

			if(isConfirmButtonDown)
			{
				// confirm clearing the selected profile
				if(selection > 0 && selection <= ScriptMain.PROFILE_COUNT)
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_screen_in");
					ChangeState(STATE.CONFIRM_DELETE);
				}
				else
				{
					ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
					ChangeState(STATE.PROFILE);
				}
			}

			if(selection != newSelection)
			{
				// only highlight the trash
				if(newSelection == (int)SELECTION.TRASH)
				{
					if(selectorTrash)
					{
						selectorTrash.SetActiveRecursively(true);
					}
				}
				else if(selection == (int)SELECTION.TRASH)
				{
					if(selectorTrash)
					{
						selectorTrash.SetActiveRecursively(false);
					}
				}
				
				if(newSelection == (int)SELECTION.CREDITS)
				{
					if(selectorCredits)
					{
						selectorCredits.SetActiveRecursively(true);
					}
				}
				else if(selection == (int)SELECTION.CREDITS)
				{
					if(selectorCredits)
					{
						selectorCredits.SetActiveRecursively(false);
					}
				}
				
				ScriptMain.instance.managerAudio.PlayAudio("sfx_button_click");
				HighlightProfile(newSelection);
				selection = newSelection;
				UpdateStatusText();
			}
		}
	}
	
	void UpdateStateConfirm()
	{
		// Both confirm states share this handler, and entry runs when arriving from any
		// non-confirm state.
		if(lastState != STATE.CONFIRM_QUIT && lastState != STATE.CONFIRM_DELETE)
		{
			panelManager.BringIn(windowConfirm, UIPanelManager.MENU_DIRECTION.FORWARD);
			
			// The header is found by child name; if it is missing, the window opens with its
			// existing text.
			Transform textObj = windowConfirm.transform.Find("TextUI_Header");
			SpriteText textTitle = null;
			if(textObj)
			{
				textTitle = textObj.gameObject.GetComponent<SpriteText>();
				if(textTitle)
				{
					if(currentState == STATE.CONFIRM_DELETE)
					{
						// The delete title wraps the selected profile's name in quotes between two
						// localized parts.
						textTitle.Text = ScriptMain.instance.GetString("title_erase_profile_01") + "\"" + 
											ScriptMain.instance.GetString("profile_" + selection) + 
											"\"" + 
											ScriptMain.instance.GetString("title_erase_profile_02");
					}
					else
					{
						textTitle.Text = ScriptMain.instance.GetString("title_quit");
					}
				}
			}
		}
		else
		{
			bool isBackButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK);
			bool isConfirmButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.CONFIRM);
			
			if(isBackButtonDown)
			{
				ButtonCancel();
			}

			if(isConfirmButtonDown)
			{
				ButtonConfirm();
				return;
			}
		}
	}
	
	void UpdateStateCredits()
	{
		if(lastState != STATE.CREDITS)
		{
			panelManager.BringIn(panels[3], UIPanelManager.MENU_DIRECTION.FORWARD);
			
			InitScreenCredits();
			
			// Started by name so that ButtonCancel can stop it with
			// StopCoroutine("CreditsRoutine").
			StartCoroutine("CreditsRoutine");
		}
		else
		{
			bool isBackButtonDown = ScriptMain.instance.inputGame.GetButton(InputGame.INPUT_TYPE.BACK);

			if(isBackButtonDown)
			{
				ButtonCancel();
				return;
			}
		}
	}
	
	void UpdateStateUpsell()
	{
		if(lastState != STATE.UPSELL)
		{
			// The upsell window is shown once on entry. Later frames do nothing here, and
			// ButtonCancel ignores this state.
			panelManager.BringIn(panelMenuUpsell, UIPanelManager.MENU_DIRECTION.FORWARD);
			scriptMenuUpsell.ShowWindow(panelManager);
		}
		else
		{

		}
	}
	
	IEnumerator CreditsRoutine()
	{
		// Repeats until stopped by name. Each DoCredits call is awaited before the next, in the
		// fixed order 10, 9, 8, 7, 6, 5, 1, 2, 4.
		while(true)
		{
			yield return StartCoroutine(ScriptCredits.DoCredits(10));
			yield return StartCoroutine(ScriptCredits.DoCredits(9));
			yield return StartCoroutine(ScriptCredits.DoCredits(8));
			yield return StartCoroutine(ScriptCredits.DoCredits(7));
			yield return StartCoroutine(ScriptCredits.DoCredits(6));
			yield return StartCoroutine(ScriptCredits.DoCredits(5));
			yield return StartCoroutine(ScriptCredits.DoCredits(1));
			yield return StartCoroutine(ScriptCredits.DoCredits(2));
			yield return StartCoroutine(ScriptCredits.DoCredits(4));
		}
	}
	
	/// <summary>
	/// Depth-first over all descendants of transform, giving UICamera to each PackedSprite,
	/// UIButton and UISlider found. The root itself is not checked.
	/// </summary>
	public void AssignCameraRecursive(Transform transform)
	{
		foreach (Transform t in transform)
		{
			PackedSprite spriteStatus = t.GetComponent<PackedSprite>();
			UIButton buttonStatus = t.GetComponent<UIButton>();
		    UISlider sliderDial = t.GetComponent<UISlider>();
			
		    if(spriteStatus)
		    {
		        spriteStatus.SetCamera(UICamera);
		    }
		    if(buttonStatus)
		    {
		        buttonStatus.SetCamera(UICamera);
		    }
		    if(sliderDial)
		    {
		        sliderDial.SetCamera(UICamera);
		    }

		    AssignCameraRecursive(t);
		}
		
	}
	
	public void GotoMoregames()
	{
		string appUrl = "itms-apps://itunes.com/apps/examplestudio";
 		Application.OpenURL (appUrl);
 	}
	
	/// <summary>
	/// Chooses between two store review pages by whether this is a demo build.
	/// </summary>
	public void GotoRateApp()
	{
		if(ScriptMain.IsDemo())
		{
			string appUrl = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=505344667&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	 		Application.OpenURL (appUrl);
		}
		else
		{
			string appUrl = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=497834129&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	 		Application.OpenURL (appUrl);
		}
	}
	
	public void ButtonBuy()
	{
		// The purchase address is supplied by ScriptMain.
		Application.OpenURL(ScriptMain.BuyURL());
	}
}
