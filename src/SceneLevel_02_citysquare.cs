/*
 * Scripts the city square scene. Awake registers eight coroutines under string names, and
 * OnEnterScene runs setup chosen by the sub-scene name the game reports ("02_01", "02_02" or
 * "02_03"). The coroutines share state through the quest log, the inventory and string flags read
 * with Get and written with Set, so a flag set in one place changes what another does later:
 * ActivateCityDoor sets "CityStreetsUnlocked", and OnEnterScene reads it on a later entry. Steps
 * that follow a conversation or movement wait on it with yield return StartCoroutine or by polling
 * once per frame. UpdateBubbleJudy reads the same quest state to set the indicator over Judy.
 */
using UnityEngine;
using System.Collections;

public class SceneLevel_02_citysquare : SceneLevel
{
	protected override void Awake()
	{
		base.Awake();

		// The string given to ExposeScript is the key the coroutine is registered under, which is
		// separate from the method name.
		ExposeScript("UseMansionGate", UseMansionGate);
		ExposeScript("TalkJudy", TalkJudy);
		ExposeScript("UnlockMansionGate", UnlockMansionGate);
		ExposeScript("GiveJudyEvidence", GiveJudyEvidence);
		ExposeScript("ActivateCityDoor", ActivateCityDoor);
		ExposeScript("Credits", Credits);
		ExposeScript("UsePostBox", UsePostBox);
		ExposeScript("UpdateBubbleJudy", UpdateBubbleJudy);
	}

    protected override void Start()
    {
        base.Start();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
	
	protected override IEnumerator OnEnterScene()
	{
		// Names are compared exactly, and a name that matches no branch falls through to the final
		// yield with nothing done.
		if(ManagerGame.instance.GetSceneName() == "02_03")
		{
			if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.GET_OUT_MUSEUM))
			{
				// After the transition, this polls once per frame until the player is interactive
				// again, so the head-home conversation cannot start while the player is still
				// locked.
				yield return StartCoroutine(WaitTransition());
				
				while(ManagerGame.instance.player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
					yield return true;
				
				yield return StartCoroutine(RunConversation("conv_02_head_home"));
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.HEAD_HOME);
				// The block is guarded by GET_OUT_MUSEUM being incomplete, so completing it here
				// makes the whole sequence run on one entry only.
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GET_OUT_MUSEUM);
				ScriptMain.instance.Set("BreakinAlarmOn", "0");


				ActionBase tutorialAction = GetAction("TutorialActionLeaveRoomTimer");
				// GetAction can come back empty, and this check skips the trigger instead of
				// failing.
				if(tutorialAction)
					tutorialAction.Trigger(null, null, ACTION_TYPE.NONE);

			}
		}
		else if(ManagerGame.instance.GetSceneName() == "02_02")
		{
			// While RENT_IS_DUE is incomplete, Judy is sent to limbo for this visit.
			if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE))
			{
				ObjectNPC judy = GetObjectNPC("ObjectNPCJudy");
				if(judy)
				{
					ObjectBase.SendToLimbo(judy.gameObject);
				}
			}

			// Once the gate quest is complete, the gate is placed straight at the open position
			// that UnlockMansionGate animates to.
			if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.UNLOCK_MANSION_GATES))
			{
				OpenMansionGate();
			}
		}
		else if(ManagerGame.instance.GetSceneName() == "02_01")
		{
			// RubySeenWolf moves from "1" to "2" on entry, and any other value is left alone.
			if(Get("RubySeenWolf") == "1")
			{
				Set("RubySeenWolf", "2");
			}

			// Each conversation here sets its own flag before it runs, so each plays at most once,
			// map comment first.
			if(Get("UsedMapToTravel") == "1" && Get("CommentOnMapUsage") != "1")
			{
				Set("CommentOnMapUsage", "1");
				yield return StartCoroutine(RunConversation("conv_02_map_use"));
			}

			if(Get("CityStreetsUnlocked") == "1" && Get("CityHubStrumpPostJudyConversation") != "1")
			{ 
				Set("CityHubStrumpPostJudyConversation", "1");
				yield return StartCoroutine(RunConversation("conv_01_strump"));
			}
		}
			
		yield return false;
	}
	
	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}
	
	IEnumerator UseMansionGate()
	{
		// Without LOCK_OPENER the gate only talks, and with it a cutscene opens the gate.
		if(!ScriptInventory.HasInventory(ScriptInventory.INVENTORY.LOCK_OPENER))
		{
			yield return StartCoroutine(RunConversation("conv_02_mansion_gate", true));
			// The flag is set before Judy's intro, so the intro plays once and TalkJudy later sees
			// "1" and uses conv_02_judy_C.
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.SEARCH_CONNELLS_MANSION)
			   && !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE) && Get("02_FirstTalkToJudy") != "1")
			{
				Set("02_FirstTalkToJudy", "1");
				yield return StartCoroutine(RunConversation("conv_02_judy_gate_A", true));
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE);
				
				// If the park evidence search is already active, the streets door opens and the
				// talk quest completes at once; otherwise TALK_TO_WOMAN_AT_GATE stays active.
				if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE))
				{
					yield return StartCoroutine(ActivateCityDoor());
					yield return StartCoroutine(RunConversation("conv_02_judy_B5"));
					ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE);
				}
			}
			
			// Control returns to the player on this branch; the cutscene branch closes with
			// CutsceneEnd instead.
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		}
		else
		{
			ManagerGame.instance.CutsceneStart();
			
			ObjectPlayer player = ManagerGame.instance.player;
			player.ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
			// Polling the player state per frame ties the dial sound to the end of INTERACT_BEGIN
			// and starts the gate only after INTERACT_MID ends.
			while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_BEGIN)
				yield return true;
			
			ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_dial");
			
			while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_MID)
				yield return true;
			
			// Waits for the full slide before quest and inventory change.
			yield return StartCoroutine(UnlockMansionGate());
			
			// Once the item is removed, any later use of the gate takes the first branch.
			ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LOCK_OPENER);
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_MANSION_GATES);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.ENTER_CONNELLS_MANSION);
			
			player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
			while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_SHORT_BEGIN)
				yield return true;
			
			yield return new WaitForSeconds(0.5f);

			yield return StartCoroutine(RunConversation("conv_02_judy_opened_gate"));
			ManagerGame.instance.CutsceneEnd();
		}
	}
	
	/// <summary>
	/// Conditions are checked in order and the first match picks the conversation; the talk quest
	/// is checked before any optional quest.
	/// </summary>
	IEnumerator TalkJudy()
	{
		// talking to Judy the first time in open world
		if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE))
		{
			// The intro plays only when the flag reads exactly "0"; "1", set here or by
			// UseMansionGate, leads to conv_02_judy_C.
			if(Get("02_FirstTalkToJudy") == "0")
			{
				Set("02_FirstTalkToJudy", "1");
				yield return StartCoroutine(RunConversation("conv_02_judy_A", true));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_02_judy_C", true));
			}
			
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE))
			{
				yield return StartCoroutine(ActivateCityDoor());
				yield return StartCoroutine(RunConversation("conv_02_judy_B5"));
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE);
			}
			else
			{
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE);
			}
			
			ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
			// Quest state changed above, so bubbles are refreshed for UpdateBubbleJudy to
			// recompute.
			ObjectGameBubble.RefreshAll();
		}
		// early edition quest is active
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.EARLY_EDITION))
		{
			yield return StartCoroutine(RunConversation("conv_02_judy_early_edition"));
		}
		// errand quest is active
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.ERRAND_BOY))
		{
			yield return StartCoroutine(RunConversation("conv_02_judy_errand_boy"));
		}
		// talking to her while census taker quest is still active
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
		{
			// "0" picks censusA and any other value picks censusB; CensusTaker("Judy") runs after
			// either.
			if(Get("CensusSigned_Judy") == "0")
			{
				yield return StartCoroutine(RunConversation("conv_02_judy_censusA"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_02_judy_censusB"));
			}
			yield return StartCoroutine(CensusTaker("Judy"));
			ObjectGameBubble.RefreshAll();
		}
		else if(Get("PostGame") == "0")
		{
			if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY))
			{
				yield return StartCoroutine(RunConversation("conv_02_judy_D"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_02_judy_E"));
			}
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_02_judy_E"));
		}
	}
	
	/// <summary>
	/// Adds a MovementScripted to the gate tile's parent that slides it over 13 seconds at linear
	/// speed with a slight shake, then polls each frame until it stops.
	/// </summary>
	IEnumerator UnlockMansionGate()
	{
		ObjectTile gateTile = GetObjectTile("ObjectTileGate");
		GameObject gateParent = gateTile.transform.parent.gameObject;
		MovementScripted gateMover = gateParent.AddComponent<MovementScripted>();
		gateMover.UseLocalTransform();
		gateMover.moveTime = 13.0f;
		gateMover.moveType = MovementScripted.MOVE_TYPE.LINEAR;
		gateMover.shakeX = 0.01f;
		gateMover.shakeY = 0.005f;
		// The target is 3.2 times the right direction offset from the parent's current position,
		// the same offset OpenMansionGate applies instantly.
		gateMover.MoveToPosition(gateParent.transform.position + MovementBase.GetDirectionOffset(DIRECTION.RIGHT)*3.2f);
		ScriptMain.instance.managerAudio.PlaySFX("sfx_gate_open");
		
		while(gateMover.IsMoving())
		{
			yield return true;
		}
	}
	
	/// <summary>
	/// Jumps the gate parent to the open position with no movement or sound.
	/// </summary>
	void OpenMansionGate()
	{
		ObjectTile gateTile = GetObjectTile("ObjectTileGate");
		GameObject gateParent = gateTile.transform.parent.gameObject;
		gateParent.transform.position =
			gateParent.transform.position
				+ (MovementBase.GetDirectionOffset(DIRECTION.RIGHT) * 3.2f);
	}


	/// <summary>
	/// Opens the library hand-scanner door when that object exists and does nothing otherwise; it
	/// is not registered in Awake.
	/// </summary>
	void ActivateDoors()
	{ 
		ObjectGame handscannerdoorw = GetObjectGame("ObjectGameHandScannerDoorLibrary");
		if(handscannerdoorw)		
		{
			handscannerdoorw.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPENED);
		}
	}
	
	/// <summary>
	/// Completes each return-evidence quest that is active now, then checks all five.
	/// </summary>
	IEnumerator GiveJudyEvidence()
	{
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE);
		}
		
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE);
		}
		
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE);
		}
		
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE);
		}
		
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
		}

		// The five quests may complete across many calls; e.g. with four done earlier and park
		// active now, this call completes the fifth, so SEARCH_EVIDENCE_JUDY completes and the
		// unlock conversation plays.
		if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE)
		   && ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE)
		   && ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE)
		   && ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE)
		   && ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE))
		{
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY);
			yield return StartCoroutine(RunConversation("conv_02_judy_unlock_gate"));
		}
	}
	
	/// <summary>
	/// Calls GotoNextRoom(1, true) and opens the streets scanner door if present, then calls
	/// GotoNextRoom(2, true), with one-second pauses and transition waits between steps. The
	/// streets flag is set last.
	/// </summary>
	IEnumerator ActivateCityDoor()
	{
		yield return StartCoroutine(WaitTransition());

		ManagerGame.instance.GotoNextRoom(1, true);
		yield return new WaitForSeconds(1.0f);

		yield return StartCoroutine(WaitTransition());

		ObjectGame handscannerdoor = GetObjectGame("ObjectGameHandScannerDoorStreets");
		if(handscannerdoor)
		{
			handscannerdoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPENED);
		}
		yield return new WaitForSeconds(1.0f);

		ManagerGame.instance.GotoNextRoom(2, true);
		yield return new WaitForSeconds(1.0f);

		yield return StartCoroutine(WaitTransition());
		Set("CityStreetsUnlocked", "1");
	}
	
	IEnumerator Credits()
	{
		// All three optional quests must be complete for the condition to be true; the values 4
		// and 50 go to the Credits overload unchanged.
		bool creditsCondition = ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.ERRAND_BOY)
		&& ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE)
		&& ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT);

		yield return StartCoroutine(Credits(4, 50, "conv_02_creditsA", creditsCondition));
	}
	
	IEnumerator UsePostBox()
	{
		// Random.Range with ints excludes the upper bound, so randVal is 0 to 9. The id is padded
		// to two digits, so 4 becomes "conv_02_postbox05", and it is stored before the look
		// conversation starts.
		int randVal = UnityEngine.Random.Range(0, 10);
		int numLookats = 0;
		string convID = string.Format("conv_02_postbox{0:00}", randVal+1);
		Set("conv_02_look_postbox_next", convID);
		
		yield return StartCoroutine(RunConversation("conv_02_look_postbox"));
		
		// The flag key uses randVal unpadded, e.g. "02_PostboxLookat_4".
		string key = "02_PostboxLookat_" + randVal;
		Set(key, "1");
		// Counts the distinct postbox lines seen so far; a repeated roll sets the same key again,
		// so seeing 0, 3, 3 gives a count of 2, and the achievement is granted at 10.
		for(int i = 0; i < 10; ++i)
		{
			string lookatString = Get("02_PostboxLookat_" + i);
			if(null != lookatString && lookatString.Length > 0 && lookatString == "1")
			{
				numLookats++;
			}
		}
		
		ScriptAchievement.SetAchievementStat(ScriptAchievement.ACHIEVEMENT.POSTAL_HASSLER, numLookats);
		if(numLookats == 10)
		{
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.POSTAL_HASSLER);
		}
	}

	/// <summary>
	/// Chooses Judy's bubble state from a fixed order of checks, and the first match decides.
	/// Before RENT_IS_DUE is complete it is always OFF.
	/// </summary>
	IEnumerator UpdateBubbleJudy()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble)
		{
			if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE))
			{
				if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.TALK_TO_WOMAN_AT_GATE))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
				}
				else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.EARLY_EDITION))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
				}
				else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.ERRAND_BOY))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
				}
				else if(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.FILM))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
				}
				else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Judy") == "0")
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
				}
				else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY))
				{
					if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE))
					{
						bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
					}
					else
					{
						bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
					}
				}
				else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
				}
				else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
				}
				else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE))
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
				}
				else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE))
				{
					if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4)
						|| ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5))
					{
						bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
					}
					else
					{
						bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
					}
				}
				else
				{
					bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
				}
			}
			else
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}
		yield return false;
	}
}
