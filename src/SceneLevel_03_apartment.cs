/*
 * Scripts the apartment level: Awake exposes nine coroutines under string names, and each one
 * picks a conversation, a quest change or a bubble state. It decides from quest-log state and from
 * string flags read with Get and written with Set. OnEnterScene prepares the room by scene name:
 * it removes treasure tiles whose flags are "0" and keeps only one of Ruby and her doll. It then
 * runs either the end credits or the one-time homecoming talk. Each Talk method and its
 * UpdateBubble partner test conditions in the same order, so the bubble shows COMPLETE, INCOMPLETE
 * or OFF for the branch the next talk would take.
 */
using System.Collections;
using UnityEngine;

public class SceneLevel_03_apartment : SceneLevel 
{
	protected override void Awake() 
	{
		base.Awake();
		// Each string is the name its coroutine is exposed under; the name and the method are tied
		// together only here, so renaming one without the other breaks the pairing.
		ExposeScript("TalkRuby", new SceneBase.SceneScriptDelegate(TalkRuby));
		ExposeScript("TalkGran", new SceneBase.SceneScriptDelegate(TalkGran));
		ExposeScript("EndCredits", new SceneBase.SceneScriptDelegate(EndCredits));
		ExposeScript("GetOverdueBooks", new SceneBase.SceneScriptDelegate(GetOverdueBooks));
		ExposeScript("LookArtBook", new SceneBase.SceneScriptDelegate(LookArtBook));
		ExposeScript("LookWardrobe", new SceneBase.SceneScriptDelegate(LookWardrobe));
		ExposeScript("RunCredits", new SceneBase.SceneScriptDelegate(RunCredits));
		ExposeScript("UpdateBubbleGran", new SceneBase.SceneScriptDelegate(UpdateBubbleGran));
		ExposeScript("UpdateBubbleRuby", new SceneBase.SceneScriptDelegate(UpdateBubbleRuby));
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
 		if (ScriptMain.IsDebug())
 		{
 		}
 		// The scene name selects the room; any other name skips all setup and goes straight to the
 		// final yield.
 		if (ManagerGame.instance.GetSceneName() == "03_01")
 		{

			ObjectNPC ruby = GetObjectNPC("ObjectNPCRuby");
			ObjectNPC rubyDoll = GetObjectNPC("ObjectNPCRubyDoll");
			ObjectTile treasuryVase = GetObjectTile("TreasuryVase");
			// The vase tile is kept only when GotTreasuryVase holds something other than "0"; a
			// tile destroyed on entry stays gone for the rest of the visit.
			if(treasuryVase && Get("GotTreasuryVase") == "0")
				GameObject.Destroy(treasuryVase.gameObject);
			
			// Exactly one of the two NPCs is sent to limbo: once the doll-return quest is
			// complete, plain Ruby is removed and the doll version stays, otherwise the reverse.
			if(ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_DOLL ))
				ObjectBase.SendToLimbo(ruby.gameObject);
			else
				ObjectBase.SendToLimbo(rubyDoll.gameObject);

  			// The credits take priority, so when DoEndGameCredits is "1" the HEAD_HOME check is
  			// not reached on this entry.
  			if(Get("DoEndGameCredits") == "1")
  			{
 				yield return StartCoroutine(EndCredits());
  			}  			
  			else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.HEAD_HOME))
  			{
 				yield return StartCoroutine(RunConversation("conv_03_head_home"));
 				// Completing HEAD_HOME makes this branch run only once; adding RENT_IS_DUE
 				// afterwards opens the branches in TalkRuby, TalkGran and the pawnshop's
 				// TalkHarvey that test that quest.
 				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.HEAD_HOME);
 				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE);
 			}
 		}
 		
 		else if (ManagerGame.instance.GetSceneName() == "03_03")
 		{
			ObjectTile treasuryPainting = GetObjectTile("TreasuryPainting");
			// Same rule as the vase: the painting tile survives only when GotTreasuryPainting is
			// not "0".
			if(treasuryPainting && Get("GotTreasuryPainting") == "0")
				GameObject.Destroy(treasuryPainting.gameObject);
		}
	
 		// Every path of the coroutine ends on this single yield before control returns to the base
 		// class.
 		yield return false;
	}

	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}

	private IEnumerator TalkRuby()
	{
		// Wolf form is checked first, so in that form none of the quest branches below apply.
		if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{
 			// TalkRubyWolf counts wolf visits: "0" plays A and moves to "1", "1" plays B and moves
 			// to "2", and "2" repeats C from then on. Each step is written before its conversation
 			// runs, and any other value plays nothing.
 			if(Get("TalkRubyWolf") == "0")	
			{
				Set("TalkRubyWolf", "1");
				yield return StartCoroutine(RunConversation("conv_03_rubyA_w"));
			}
			else if(Get("TalkRubyWolf") == "1")	
			{
				Set("TalkRubyWolf", "2");
				yield return StartCoroutine(RunConversation("conv_03_rubyB_w"));
			}
			else if(Get("TalkRubyWolf") == "2")	
			{
				yield return StartCoroutine(RunConversation("conv_03_rubyC_w"));
			}
		}
		else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE))
		{
			yield return StartCoroutine(RunConversation("conv_03_rubyA"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.WAXING_LYRICAL))
		{
			yield return StartCoroutine(RunConversation("conv_03_rubyC"));
		}
		else if(ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY) && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST))
		{
			yield return StartCoroutine(RunConversation("conv_03_ruby_doll"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST))
		{
			yield return StartCoroutine(RunConversation("conv_03_ruby_doll_hint"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_DOLL))
		{
			yield return StartCoroutine(RunConversation("conv_03_ruby_doll_found"));
		}
		else if(Get("PostGame") == "0")		
		{
			yield return StartCoroutine(RunConversation("conv_03_rubyB"));
		}
		else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK ))		
		{
			yield return StartCoroutine(RunConversation("conv_03_rubyD"));
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_03_rubyE"));		
		}
	
		// This runs after every branch, wolf ones included, so all bubbles re-read the flags and
		// quests this talk may have changed.
		ObjectGameBubble.RefreshAll();
	}

	private IEnumerator TalkGran()
	{
		if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{
 			// Gran has two wolf steps: "0" plays A and moves to "1", and after that B repeats.
 			if(Get("TalkGranWolf") == "0")	
			{
				Set("TalkGranWolf", "1");
				yield return StartCoroutine(RunConversation("conv_03_granA_w"));
			}
			else if(Get("TalkGranWolf") == "1")	
			{
				yield return StartCoroutine(RunConversation("conv_03_granB_w"));
			}
		}
		else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE))
		{
			yield return StartCoroutine(RunConversation("conv_03_granA"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.AN_APPLE_A_DAY))
		{
			yield return StartCoroutine(RunConversation("conv_03_granC"));
		}
		else if(Get("07_FirstTalkTriplets") == "1" && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS))
		{
			yield return StartCoroutine(RunConversation("conv_03_granD"));
		}
		else if(Get("PostGame") == "0")		
		{
			// In the main game the census quest replaces the default granB talk: the opening line
			// depends on whether Gran has signed, and CensusTaker runs in both cases.
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
			{
				if(Get("CensusSigned_Gran") == "0")
					yield return StartCoroutine(RunConversation("conv_03_gran_censusA"));
				else
					yield return StartCoroutine(RunConversation("conv_03_gran_censusB"));

				yield return StartCoroutine(CensusTaker("Gran"));
			}
			else
				yield return StartCoroutine(RunConversation("conv_03_granB"));
		}
		else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN))		
		{
			yield return StartCoroutine(RunConversation("conv_03_granF"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Gran") == "0")		
		{
			yield return StartCoroutine(RunConversation("conv_03_gran_censusA"));
			yield return StartCoroutine(CensusTaker("Gran"));
		}
		else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))		
		{
			yield return StartCoroutine(RunConversation("conv_03_granE"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS))		
		{
			yield return StartCoroutine(RunConversation("conv_03_granG"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_CURE))		
		{
			yield return StartCoroutine(RunConversation("conv_03_granI"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Gran") == "1")		
		{
			yield return StartCoroutine(RunConversation("conv_03_gran_censusB"));
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_03_granH"));		
		}
	
		ObjectGameBubble.RefreshAll();
	}

	private IEnumerator EndCredits()
	{
		// Open Exit Door
		ObjectGame handscannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
		// The door object may be absent; the credits sequence still runs without it.
		if(handscannerDoor)
			handscannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPEN);

		// Cutscene mode starts only after the scene transition has finished.
		yield return StartCoroutine(WaitTransition());
		ManagerGame.instance.CutsceneStart();

 		// Wait until player has gotten to Credit Room
		ObjectPlayer player = ManagerGame.instance.player;
		// Polls once per frame until the player is back in interactive mode, which the sequence
		// treats as arrival in the credit room; the loop has no timeout.
		while(player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
		{
			yield return true;
		}

		// Close Door (Occludes action after character enters Credit room)
		if(handscannerDoor)
			handscannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSE);

		ManagerGame.instance.FinishCreditsMusic();

		// The credits conversation plays only on the first viewing, and the flag is written only
		// after that conversation finishes.
		if(Get("FirstTimeWatchedCredits") != "1")
		{
			yield return StartCoroutine(RunConversation("conv_03_creditsA"));		
			Set("FirstTimeWatchedCredits", "1");
		}

		ManagerGame.instance.FinishCredits();
	}
 	
 	private IEnumerator GetOverdueBooks()
	{
		// With LATE_FEES active the books are picked up; otherwise only the look conversation
		// plays. If the quest is active but the books object is missing, nothing happens at all.
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES))
		{
			ObjectGame books = GetObjectGame("OverdueBooks");
			if(books)
			{
				ManagerGame.instance.CutsceneStart();
			
				// The pickup and the conversation both finish before any quest or inventory
				// change, and all of it happens inside the cutscene.
				yield return StartCoroutine(PlayerGetInventory(books.GetComponent<ObjectGameInventory>()));
				yield return StartCoroutine(RunConversation("conv_03_get_books"));
				// LATE_FEES is completed before RETURN_LATE_BOOKS is added, handing the player on
				// to the return step along with the overdue book item.
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES);
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LATE_BOOKS);
				ScriptInventory.AddInventory(ScriptInventory.INVENTORY.OVERDUE_BOOK);
			
				ManagerGame.instance.CutsceneEnd();
			}
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_03_look_books"));		
		}
	}
	
	private IEnumerator LookArtBook()
	{
		ScriptMenuGame.instance.LoadArtBook();
		// Yields once so the art-book call fits the same coroutine shape as the other exposed
		// scripts.
		yield return false;
	}

	private IEnumerator LookWardrobe()
	{
		// The wardrobe-book conversation plays once while LOOK_IN_WARDROBE is active; after
		// WardrobeLook becomes "1", the form-based look lines play instead.
		if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.LOOK_IN_WARDROBE) && Get("WardrobeLook") == "0")
		{
			yield return StartCoroutine(RunConversation("conv_03_wardrobebook"));
			Set("WardrobeLook", "1");
		}
		else if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
			yield return StartCoroutine(RunConversation("conv_03_look_wardrobe_w"));
		else
			yield return StartCoroutine(RunConversation("conv_03_look_wardrobe"));
	}
	
	private IEnumerator RunCredits()
	{
		// While the game is in loading mode, the call does nothing but yield.
		if(ManagerGame.instance.GetMode() != ManagerGame.MODE.LOADING)
		{
			// Credits start first, then the current level and room are set, and only then is the
			// level change requested with its two arguments.
			ManagerGame.instance.StartCredits();
		
			ScriptMain.instance.SetCurrentLevel(11);
			ScriptMain.instance.SetCurrentRoom(26);
			ManagerGame.instance.GotoNextLevel(9, 50);
		}
		
		yield return false;
	}

	private IEnumerator UpdateBubbleGran()
	{
		// GetBubbleCaller supplies the bubble that invoked this script; when none is returned, no
		// state changes.
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble)
		{
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.AN_APPLE_A_DAY))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(Get("07_FirstTalkTriplets") == "1" && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(Get("PostGame") == "0")
			{
				// In the main game the bubble is COMPLETE only while the census is active and Gran
				// has not signed, matching the census branch in TalkGran; otherwise it is OFF.
				if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
					if(Get("CensusSigned_Gran") == "0")		
						bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
					else
						bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
				else
					bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Gran") == "0")		
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.APARTMENT_DEMOLITION))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_CURE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Gran") == "1")		
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
		}
		yield return false;
	}
	
	private IEnumerator UpdateBubbleRuby()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble)
		{
			// The checks follow TalkRuby's non-wolf order from WAXING_LYRICAL on; neither wolf
			// form nor RENT_IS_DUE is tested here.
			if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.WAXING_LYRICAL))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY) && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_DOLL))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(Get("PostGame") == "0")
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK ))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
		}
		yield return false;
	}
	
}
