/*
 * Scene script for the level-5 city streets. It registers named coroutines that scene objects
 * trigger for dialogue, look-at text, bubble icons, safe looting and credits, and it runs
 * per-scene setup when a scene is entered. Talk and bubble methods branch on the same string flags
 * read with Get and on quest-log state, so a flag changed in one place affects both the next
 * dialogue choice and the bubble shown. Talk branches are if/else chains where the first match
 * wins, so their order decides priority. Cutscene methods pair CutsceneStart and a CUTSCENE player
 * mode with CutsceneEnd and INTERACTIVE mode at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene logic shared by all 05_* scenes. Per-scene differences come from GetSceneName checks and
/// from objects that may or may not exist in the loaded scene.
/// </summary>
public class SceneLevel_05_citystreets : SceneLevel
{
	public SceneLevel_05_citystreets()
	{
	}
	
	protected override void Awake()
	{
		// The base setup runs before any coroutine is registered.
		base.Awake();
		// Each coroutine is registered under a string key, and callers reach it through that key,
		// so the string must stay stable even if the method is renamed.
		ExposeScript("TalkRena", new SceneScriptDelegate(TalkRena));
		ExposeScript("TalkJane", new SceneScriptDelegate(TalkJane));
		ExposeScript("TalkBikerA", new SceneScriptDelegate(TalkBikerA));
		ExposeScript("TalkBikerB", new SceneScriptDelegate(TalkBikerB));
		ExposeScript("BinLook", new SceneScriptDelegate(BinLook));
		ExposeScript("Credits", new SceneScriptDelegate(Credits));
		ExposeScript("LootSafe_05_09", new SceneScriptDelegate(LootSafe_05_09));
		ExposeScript("UpdateBubbleRena", new SceneScriptDelegate(UpdateBubbleRena));
		ExposeScript("UpdateBubbleJane", new SceneScriptDelegate(UpdateBubbleJane));
		ExposeScript("UpdateBubbleBikerA", new SceneScriptDelegate(UpdateBubbleBikerA));
		ExposeScript("UpdateBubbleBikerB", new SceneScriptDelegate(UpdateBubbleBikerB));
	}

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/// <summary>
	/// Does setup for the current scene by exact name match. A scene name not listed here falls
	/// through to the final yield and gets no setup.
	/// </summary>
	protected override IEnumerator OnEnterScene()
	{
		if (ManagerGame.instance.GetSceneName() == "05_14")
		{
			// Each biker scene places its biker under the same object name, "ObjectNPC". The biker
			// is removed once that biker's scare flag is "1", or whenever COWARDLY_CROWS is not
			// active, so it only stands there while the quest is active and it has not been
			// scared.
			if (Get("05_ScaredBikerA") == "1" || !ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS))
			{
				ObjectNPC biker = GetObjectNPC("ObjectNPC");
				ObjectBase.SendToLimbo(biker.gameObject);
			}
		}
		else if (ManagerGame.instance.GetSceneName() == "05_15")
		{
			if (Get("05_ScaredBikerB") == "1" || !ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS))
			{
				ObjectNPC biker = GetObjectNPC("ObjectNPC");
				ObjectBase.SendToLimbo(biker.gameObject);
			}
		}
		else if (ManagerGame.instance.GetSceneName() == "05_01")
		{
			// Started without yield, so scene entry finishes while the doors lock in the
			// background.
			StartCoroutine(MapDoorsShut());
		}
		else if (ManagerGame.instance.GetSceneName() == "05_04")
		{
			// One-time hint. The flag is set before the conversation runs, so the hint will not
			// replay even if the conversation is cut short.
			if (Get("05_HeavyCrateHint") == "0")
			{
				Set("05_HeavyCrateHint", "1");
				yield return StartCoroutine(RunConversation("conv_05_heavy_crate_hint"));
			}
		}

		yield return false;
	}
	
	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}

	/// <summary>
	/// Picks exactly one Rena conversation. The map tutorial steps come first, then the first talk,
	/// then quest states in priority order. Example: with MenuMapEnabled "1", UsedMapToTravel "1"
	/// and 05_FirstTalkToRena "0", conv_05_rena_A plays and the flag becomes "1".
	/// </summary>
	private IEnumerator TalkRena()
	{
		// A test of != "1", so a missing or "0" value both count as not yet enabled.
		if (Get("MenuMapEnabled") != "1")
		{
			yield return StartCoroutine(RunConversation("conv_05_rena_mapA"));
			// The new map is shown only after the conversation has finished.
			ScriptMenuGame.instance.ShowNewMap();
		}
		else if (Get("UsedMapToTravel") != "1") 
		{
			yield return StartCoroutine(RunConversation("conv_05_rena_mapB"));
		}
		else if (Get("05_FirstTalkToRena") == "0") 
		{
			yield return StartCoroutine(RunConversation("conv_05_rena_A"));
			Set("05_FirstTalkToRena", "1");
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE))
		{
			// 05_RenaName only chooses the variant that does or does not use Rena's name; it never
			// changes which quest branch is taken.
			if (Get("05_RenaName") == "1")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_curseA"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_curseC"));
			}
			Set("05_FirstTalkToRena", "1");
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF))
		{
			if (Get("05_RenaName") == "1")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_curseB"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_curseD"));
			}
			Set("05_FirstTalkToRena", "1");
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS))
		{
			// Compared against "0" here, so any value other than "0" takes the named variant. The
			// curse branches above instead require exactly "1" for the named variant.
			if (Get("05_RenaName") == "0")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_medicine_noname"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_medicine_yesname"));
			}
		}
		else if (Get("PostGame") == "1" && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK))
		{
			if (Get("05_RenaName") == "0")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_charm_noname"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_charm_yesname"));
			}
		}
		else if (Get("PostGame") == "1" && !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK))
		{
			if (Get("05_RenaName") == "0")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_charmhelp_noname"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_charmhelp_yesname"));
			}
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER))
		{
			// When Rena is unsigned, the intro conversation plays first, then the census flow.
			// Every bubble is refreshed afterwards so its icon reflects the new signature.
			if (Get("CensusSigned_Rena") == "0")
			{
				if (Get("05_RenaName") == "1")
				{
					yield return StartCoroutine(RunConversation("conv_05_rena_censusA"));
				}
				else
				{
					yield return StartCoroutine(RunConversation("conv_05_rena_censusB"));
				}
				yield return StartCoroutine(CensusTaker("Rena"));
				ObjectGameBubble.RefreshAll();
			}
			else if (Get("05_RenaName") == "1")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_censusC"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_censusD"));
			}
			Set("05_FirstTalkToRena", "1");
		}
		else
		{
			// Fallback chat once no map step, first talk or quest branch applies.
			if (Get("05_RenaName") == "1")
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_D"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_05_rena_C"));
			}
		}
	}
	
	/// <summary>
	/// Jane's branches are ordered so an unsigned census outranks BIN_SCAB, while the signed-census
	/// line ranks below it. Example: with CENSUS_TAKER active, CensusSigned_Jane "1" and BIN_SCAB
	/// inactive, conv_05_jane_censusB plays.
	/// </summary>
	private IEnumerator TalkJane()
	{
		if (Get("05_TalkJaneFirst") == "0") 
		{
			// The flag is set before the conversation, so leaving it partway still counts as the
			// first talk.
			Set("05_TalkJaneFirst", "1");
			yield return StartCoroutine(RunConversation("conv_05_jane_A"));
		} 
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_PURSE)) 
		{
			yield return StartCoroutine(RunConversation("conv_05_jane_A5"));
		} 
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GIVE_A_HANKIE)) 
		{
			yield return StartCoroutine(RunConversation("conv_05_jane_hankie"));
		} 
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Jane") == "0")
		{
			yield return StartCoroutine(RunConversation("conv_05_jane_censusA"));
			yield return StartCoroutine(CensusTaker("Jane"));
			ObjectGameBubble.RefreshAll();
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.BIN_SCAB)) 
		{
			yield return StartCoroutine(RunConversation("conv_05_jane_A4"));
		} 
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER)) 
		{
			yield return StartCoroutine(RunConversation("conv_05_jane_censusB"));
		} 
		else 
		{
			yield return StartCoroutine(RunConversation("conv_05_jane_C"));
		}
	}

	private IEnumerator BinLook()
	{
		// With 05_PurseBinLook "1", the scene name picks the line: 05_02 gives success, 05_07
		// gives the room line, and any other scene gives fail. A value other than "0" or "1" plays
		// nothing.
		if (Get("05_PurseBinLook") == "0") 
		{
			yield return StartCoroutine(RunConversation("conv_05_look_bin"));
		} 
		else if (Get("05_PurseBinLook") == "1" && ManagerGame.instance.GetSceneName() == "05_02")
		{
			yield return StartCoroutine(RunConversation("conv_05_look_binquestsuccess"));
		} 
		else if (Get("05_PurseBinLook") == "1" && ManagerGame.instance.GetSceneName() == "05_07")
		{
			yield return StartCoroutine(RunConversation("conv_05_look_binquestroom"));
		} 
		else if (Get("05_PurseBinLook") == "1") 
		{
			yield return StartCoroutine(RunConversation("conv_05_look_binquestfail"));
		}
	}

	/// <summary>
	/// Thin wrappers that let the two registered keys share TalkBiker with a fixed ID.
	/// </summary>
	private IEnumerator TalkBikerA()
	{
		yield return StartCoroutine(TalkBiker("A"));
	}	

	private IEnumerator TalkBikerB()
	{
		yield return StartCoroutine(TalkBiker("B"));
	}

	/// <summary>
	/// Walks the player to a biker-side waypoint chosen by current facing. Facing LEFT matches no
	/// case, so the player stays put. The player is then turned left toward the biker.
	/// </summary>
	private IEnumerator TalkBiker(string bikerID)
	{
		Waypoint bikerLR = GetWaypoint("WaypointBikerLR");
		Waypoint bikerUL = GetWaypoint("WaypointBikerUL");
		Waypoint bikerUR = GetWaypoint("WaypointBikerUR");

		ObjectPlayer player = ManagerGame.instance.player;
		DIRECTION playerFacing = player.currentDirection;
		if (playerFacing == DIRECTION.RIGHT)
		{
			player.WalkTo(bikerUL.gameObject, true);
		}
		else if (playerFacing == DIRECTION.DOWN)
		{
			player.WalkTo(bikerUR.gameObject, true);
		}
		else if (playerFacing == DIRECTION.UP)
		{
			player.WalkTo(bikerLR.gameObject, true);
		}

		// Yields once per frame until the walk ends, so the dialogue never starts mid-walk.
		while (player.WalkingToPoint())
		{
			yield return true;
		}

		player.FaceDirection(DIRECTION.LEFT);

		// Matched by the mode and cutscene reset at the end of this method; every path reaches
		// that reset, so keep any new early exit above it.
		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		// In human form, a per-biker counter steps "0" to "1" to "2", each step playing the next
		// line. From "2" onward the last line repeats. In any other form, _intro_w plays and the
		// counter does not advance.
		if (player.GetForm() == PLAYER_FORM.HUMAN)
		{
			if (Get("05_Biker" + bikerID + "First") == "0") 
			{
				Set("05_Biker" + bikerID + "First", "1");
				// For bikerID "A", this reads and writes 05_BikerAFirst and plays
				// conv_05_bikerA_intro.
				yield return StartCoroutine(RunConversation("conv_05_biker" + bikerID + "_intro", true));
			}	
			else if (Get("05_Biker" + bikerID + "First") == "1") 
			{
				Set("05_Biker" + bikerID + "First", "2");
				yield return StartCoroutine(RunConversation("conv_05_biker" + bikerID + "1", true));
			}		
			else 
			{
				yield return StartCoroutine(RunConversation("conv_05_biker" + bikerID + "2", true));
			}
		} 
		else 
		{
			yield return StartCoroutine(RunConversation("conv_05_biker" + bikerID + "_intro_w", true));
		}

		// The scare flag is read after the conversation, so the scare sequence runs in the same
		// interaction that set it.
		if (Get("05_ScaredBiker" + bikerID) == "1")
		{
			// Objects are looked up by fixed names. The door, leave waypoint and jacket are
			// null-checked so scenes without them skip those steps; the biker itself is not
			// null-checked.
			ObjectNPC biker = GetObjectNPC("ObjectNPC");
			ObjectGame door = GetObjectGame("ObjectGameHandScannerDoorBiker");
			ObjectGameHandScannerDoor handscannerdoor = null;
			Waypoint bikerLeave = GetWaypoint("WaypointBikerLeave");
			ObjectGame jacket = GetObjectGame("InventoryJacket");

			ObjectGameBubble.RefreshAll();

			if (door)
			{
				handscannerdoor = door.GetComponent<ObjectGameHandScannerDoor>();
			}

			if (handscannerdoor)
			{
				handscannerdoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.OPEN);
			}

			if (jacket)
			{
				jacket.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.ON);
			}

			if (bikerLeave)
			{
				// The door is opened before the biker walks out and closed again after the biker
				// is sent to limbo. Without a leave waypoint, the biker stays and the door is left
				// open.
				ScriptMain.instance.managerAudio.PlaySFX("sfx_cowardly_yell");
				biker.WalkTo(bikerLeave.gameObject, true);				
				// Waits for the biker's walk to finish before removing it, so it does not vanish
				// mid-stride.
				yield return StartCoroutine(WaitWalkTo(biker));
				ObjectBase.SendToLimbo(biker.gameObject);
				
				if (handscannerdoor)
				{
					handscannerdoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.CLOSED);
				}
			}

			// Plays after the biker has left, or straight away when there is no leave waypoint.
			yield return StartCoroutine(RunConversation("conv_05_biker" + bikerID + "_scared", true));
			
			if (jacket)
			{
				// Biker A grants LEATHER_JACKET_1. Any other ID grants LEATHER_JACKET_2.
				yield return StartCoroutine(PlayerGetInventory(jacket.GetComponent<ObjectGameInventory>()));

				if (bikerID == "A")
				{
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.LEATHER_JACKET_1);
				}
				else
				{
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.LEATHER_JACKET_2);
				}
			}
			
			// Checked after every scare, so the quest resolves on whichever biker is scared
			// second.
			CheckBikerScare();
		}

		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();
	}

	/// <summary>
	/// Once both scare flags are "1", this sets the combined flag, completes COWARDLY_CROWS and
	/// opens FINE_LEATHER_JACKETS.
	/// </summary>
	private void CheckBikerScare()
	{
		if (Get("05_ScaredBikerA") == "1" && Get("05_ScaredBikerB") == "1")
		{
			Set("05_ScaredBikers", "1");
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS);
		}
	}

	private IEnumerator Credits()
	{
		// The two conditions are evaluated at call time and passed with both conversation keys to
		// the shared credits routine.
		bool creditsCondition1 = (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_GYPSY_BOOK));
		bool creditsCondition2 = (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_PURSE) && ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.GIVE_A_HANKIE));
		
		yield return StartCoroutine(
			Credits(1, 50, "conv_05_creditsA", "conv_05_creditsB", creditsCondition1, creditsCondition2));
	}

	/// <summary>
	/// Inside a cutscene, this plays the loot line, then adds the quest, the letter and the
	/// evidence before control returns to the player.
	/// </summary>
	private IEnumerator LootSafe_05_09()
	{
		ObjectPlayer player = ManagerGame.instance.player;
		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		yield return StartCoroutine(RunConversation("conv_05_09_loot_safe"));
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SHREDDED_LETTER, false);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.SAFETY_CONCERN);
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();
		yield return false;
	}

	/// <summary>
	/// Sets the icon of the bubble that invoked this script. A null caller does nothing. The order
	/// partly mirrors TalkRena: map steps first, then quests. INCOMPLETE marks a new offer,
	/// COMPLETE marks an active quest Rena can progress, and OFF shows nothing.
	/// </summary>
	private IEnumerator UpdateBubbleRena()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if (bubble)
		{
			if (Get("MenuMapEnabled") != "1")
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if (Get("UsedMapToTravel") != "1") 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SUDDEN_ILLNESS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (Get("PostGame") == "1" && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if (Get("PostGame") == "1" && !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Rena") == "0")
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_WATCH))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_GYPSY_BOOK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.FIND_GYPSY_LOST_WATCH))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if (
				ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_WATCH) &&
				!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.HAVE_FORTUNE_READ))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}
		yield return false;
	}

	/// <summary>
	/// Jane's icon shows COMPLETE for her active purse, hankie or unsigned census quests, shows
	/// INCOMPLETE until BIN_SCAB is added, and otherwise shows OFF.
	/// </summary>
	private IEnumerator UpdateBubbleJane()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if (bubble)
		{
				if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_PURSE)) 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			} 
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GIVE_A_HANKIE)) 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			} 
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER) && Get("CensusSigned_Jane") == "0")
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.BIN_SCAB)) 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			} 
			else 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}
		yield return false;
	}

	/// <summary>
	/// Mirrors the OnEnterScene removal rule: INCOMPLETE shows only while this biker is unscared
	/// and COWARDLY_CROWS is active.
	/// </summary>
	private IEnumerator UpdateBubbleBikerA()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if (bubble)
		{
			if (Get("05_ScaredBikerA") != "1" && ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}
		yield return false;
	}

	/// <summary>
	/// Same rule for biker B.
	/// </summary>
	private IEnumerator UpdateBubbleBikerB()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if (bubble)
		{
			if (Get("05_ScaredBikerB") != "1" && ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else 
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}	
		yield return false;
	}

	/// <summary>
	/// Only before the player has used the map to travel. The inner door locks first, and the
	/// streets door locks only after WaitTransition returns. Both objects are assumed present in
	/// 05_01 and are not null-checked.
	/// </summary>
	private IEnumerator MapDoorsShut()
	{
		if (Get("UsedMapToTravel") != "1")
		{
			ObjectGame handScannerDoorStreets = GetObjectGame("ObjectGameHandScannerDoorStreets");
			ObjectGame handScannerDoor = GetObjectGame("ObjectGameHandScannerDoor");
	
			handScannerDoor.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
			yield return StartCoroutine(WaitTransition());
			handScannerDoorStreets.ChangeState((int)ObjectGameHandScannerDoor.STATE.LOCKED);
		}
	}
}
