/*
 * Dialogue side effects for levels 6 to 8: each coroutine changes quests, inventory, evidence,
 * comic pages, sounds, screen shake or stored string flags, then yields once. Branch points read a
 * flag, the player's form or the keycard count and pass a conversation name to Goto or GotoRand.
 * Menu builders switch option keys on with On and call GotoChoices, and each choice_ method sends
 * its option to the matching conversation. Flags and quests link conversations: TriedMayorDoor,
 * set in conv_07_13_strump_6, steers conv_08_get_keycard, and donut and badge chains run between
 * the triplets and the biker.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Array = System.Array;

public partial class CompiledScriptsGame : CompiledScriptsBase 
{
	/// <summary>
	/// Step 1, conv_06_12_wolf_grim_yard_1, has already switched option 01 off forever before this
	/// return to the menu, the same pattern as the human yard path.
	/// </summary>
	public IEnumerator conv_06_12_wolf_grim_yard_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_quest_2()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_quest_3()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.COWARDLY_CROWS);
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_quest_4()  
	{
		// Both the wolf and the human copies of option 03 are switched off, so the offer is gone
		// whichever form talks to Grim next. Option 05 is turned on for the current menu, and
		// conv_06_12_wolf_grimA_choices also turns it on in later rebuilds once
		// choice_06_12_wolf_grimA_03 reads OFF.
		OffForever("choice_06_12_wolf_grimA_03");
		OffForever("choice_06_12_human_grimA_03");
		On("choice_06_12_wolf_grimA_05");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_quest_5()  
	{
		// The refresh runs after step 3 adds the quest and before control goes back to the menu.
		// conv_06_12_wolf_crows_solve_6 uses the same order.
		ObjectGameBubble.RefreshAll();
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_hint_3()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_hint_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_solve_4()  
	{
		// Does the same quest, item and evidence changes as conv_06_12_human_crows_solve_4, plus
		// the roar and shake. FINE_LEATHER_JACKETS is the quest whose active state makes both
		// grimA builders offer option 06.
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LEATHER_JACKET_1);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LEATHER_JACKET_2);
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FINE_LEATHER_JACKETS);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.GRIM);
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_solve_5()  
	{
		// Like conv_06_12_human_crows_solve_3, this switches off option 06 in both forms, so the
		// wolf and human menus stay in step.
		OffForever("choice_06_12_wolf_grimA_06");
		OffForever("choice_06_12_human_grimA_06");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_crows_solve_6()  
	{
		ObjectGameBubble.RefreshAll();
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_grimB_choices()  
	{
		// Every builder calls ClearChoices before On, except the two biker builders and
		// conv_alphonse_08_10_choicesA.
		ClearChoices();
		On("choice_06_12_wolf_grimB_20", "choice_06_12_wolf_grimB_01", "choice_06_12_wolf_grimB_02");
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_06_12_wolf_grimB_01()  
	{
		Goto("conv_06_12_wolf_grim_ferrets");
		yield return true;
	}
	public IEnumerator choice_06_12_wolf_grimB_02()  
	{
		Goto("conv_06_12_wolf_grim_feeling");
		yield return true;
	}
	public IEnumerator choice_06_12_wolf_grimB_20()  
	{
		Goto("conv_06_12_wolf_grim_anyway");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_grim_anyway_1()  
	{
		// Option 20 of the B menu rebuilds the A menu instead of calling GotoChoices, so its quest
		// and flag checks run again.
		Goto("conv_06_12_wolf_grimA_choices");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_grim_feeling_1()  
	{
		// Each B topic switches its own option off forever at step 1, and a later step returns
		// with GotoChoices. The human feeling and ferrets handlers follow the same pattern.
		OffForever("choice_06_12_wolf_grimB_02");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_grim_feeling_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_grim_ferrets_1()  
	{
		OffForever("choice_06_12_wolf_grimB_01");
		yield return true;
	}
	public IEnumerator conv_06_12_wolf_grim_ferrets_3()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_get_evidence_1()  
	{
		yield return true;
	}
	public IEnumerator conv_06_bikerA_intro_1()  
	{
		// Only HUMAN is tested, so any other form takes the wolf branch. Each form has its own
		// flag, and anything but "1" counts as a first talk. For example, a first human talk plays
		// introA, whose step 1 sets 06_01_TalkedBiker. A later human talk plays introB. A first
		// wolf talk still plays conv_06_bikerA_introA_wolf.
		if (ManagerGame.instance.player.GetForm() == PLAYER_FORM.HUMAN)
		{
			if (Get("06_01_TalkedBiker") != "1")
			{
				Goto("conv_06_bikerA_introA");
			}
			else 
			{
				Goto("conv_06_bikerA_introB");
			}
		}
		else 
		{
			if (Get("06_01_TalkedBikerWolf") != "1")
			{
				Goto("conv_06_bikerA_introA_wolf");
			}
			else 
			{
				Goto("conv_06_bikerA_introB_wolf");
			}
		}
		yield return true;
	}
	public IEnumerator conv_06_bikerA_introA_1()  
	{
		Set("06_01_TalkedBiker", "1");
		yield return true;
	}
	public IEnumerator conv_06_bikerA_introA_2()  
	{
		// The first and the repeat human intros both end in the same menu builder.
		Goto("conv_06_biker_choicesA");
		yield return true;
	}
	public IEnumerator conv_06_bikerA_introB_2()  
	{
		Goto("conv_06_biker_choicesA");
		yield return true;
	}
	public IEnumerator conv_06_bikerA_introA_wolf_1()  
	{
		Set("06_01_TalkedBikerWolf", "1");
		yield return true;
	}
	public IEnumerator conv_06_bikerA_introA_wolf_2()  
	{
		Goto("conv_06_biker_choicesA_wolf");
		yield return true;
	}
	public IEnumerator conv_06_bikerA_introB_wolf_2()  
	{
		Goto("conv_06_biker_choicesA_wolf");
		yield return true;
	}
	public IEnumerator conv_06_biker_choicesA()  
	{
		// Steps 1 of bikerA1 to bikerA3 each switch their own option here off forever.
		On("choice_06_bikerA_1", "choice_06_bikerA_2", "choice_06_bikerA_3", "choice_06_bikerA_4");
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_06_bikerA_1()  
	{
		Goto("conv_06_bikerA1");
		yield return true;
	}
	public IEnumerator choice_06_bikerA_2()  
	{
		Goto("conv_06_bikerA2");
		yield return true;
	}
	public IEnumerator choice_06_bikerA_3()  
	{
		Goto("conv_06_bikerA3");
		yield return true;
	}
	public IEnumerator choice_06_bikerA_4()  
	{
		Goto("conv_06_bikerA4");
		yield return true;
	}
	public IEnumerator conv_06_bikerA1_1()  
	{
		OffForever("choice_06_bikerA_1");
		yield return true;
	}
	public IEnumerator conv_06_bikerA1_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_bikerA2_1()  
	{
		OffForever("choice_06_bikerA_2");
		yield return true;
	}
	public IEnumerator conv_06_bikerA2_3()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_bikerA3_1()  
	{
		OffForever("choice_06_bikerA_3");
		yield return true;
	}
	public IEnumerator conv_06_bikerA3_5()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_biker_choicesA_wolf()  
	{
		// Uses bikerB keys, which are separate strings from the human bikerA keys, so each form
		// tracks its own used options.
		On("choice_06_bikerB_1", "choice_06_bikerB_2", "choice_06_bikerB_3", "choice_06_bikerB_4");
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_06_bikerB_1()  
	{
		Goto("conv_06_bikerB1");
		yield return true;
	}
	public IEnumerator choice_06_bikerB_2()  
	{
		Goto("conv_06_bikerB2");
		yield return true;
	}
	public IEnumerator choice_06_bikerB_3()  
	{
		Goto("conv_06_bikerB3");
		yield return true;
	}
	public IEnumerator choice_06_bikerB_4()  
	{
		Goto("conv_06_bikerB4");
		yield return true;
	}
	public IEnumerator conv_06_bikerB1_1()  
	{
		OffForever("choice_06_bikerB_1");
		yield return true;
	}
	public IEnumerator conv_06_bikerB1_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_bikerB2_1()  
	{
		OffForever("choice_06_bikerB_2");
		yield return true;
	}
	public IEnumerator conv_06_bikerB2_3()  
	{
		// Steps 3 to 6 alternate a roar with a shake and a frightened sound. Every DialogShake
		// call in the document passes these same three arguments.
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");
		yield return true;
	}
	public IEnumerator conv_06_bikerB2_4()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_cowardly_gasp");
		yield return true;
	}
	public IEnumerator conv_06_bikerB2_5()  
	{
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar");
		yield return true;
	}
	public IEnumerator conv_06_bikerB2_6()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_cowardly_yell");
		yield return true;
	}
	public IEnumerator conv_06_bikerB2_7()  
	{
		// The flag is written only at step 7, after the scare sounds of steps 3 to 6.
		Set("01_06_ScaredBiker", "1");
		yield return true;
	}
	public IEnumerator conv_06_bikerB3_1()  
	{
		OffForever("choice_06_bikerB_3");
		yield return true;
	}
	public IEnumerator conv_06_bikerB3_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_06_biker_scared_1()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl");
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1A_4()  
	{
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1_donuts_3()  
	{
		// Closes the chain opened in conv_07_triplets_flowers, which added DELIVER_DONUTS and the
		// BOX_OF_DONUTS that step 5 removes. Steps 4 and 6 then open CHAIN_GANG and hand over
		// CHAIN.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1_donuts_4()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.CHAIN_GANG);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1_donuts_5()  
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BOX_OF_DONUTS);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1_donuts_6()  
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CHAIN);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1_badge_5()  
	{
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt1_badgehelp_5()  
	{
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt2_badge_4()  
	{
		// conv_07_triplets_bookgive_5 completes FIND_GRIMS_BADGE. The steps after it add
		// RETURN_MOTORBIKE_BADGE and the MOTORBIKE_BADGE item, and conv_06_bikerAlt2_badgefound
		// later closes and removes both.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt2_badgefound_3()  
	{
		// The evidence is recorded at step 3, before step 4 completes RETURN_MOTORBIKE_BADGE and
		// step 5 takes the badge back.
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.CROWS_GANG);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt2_badgefound_4()  
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_MOTORBIKE_BADGE);
		yield return true;
	}
	public IEnumerator conv_06_bikerAlt2_badgefound_5()  
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.MOTORBIKE_BADGE);
		yield return true;
	}
	public IEnumerator conv_06_open_vault_1()  
	{
		// Vault and safe steps only call SetComic with a COMIC value and an integer. The same
		// COMIC can come back in another level with a different integer, such as COMIC_08 with 1
		// in conv_safe_05_03 and 2 in conv_safe_06_04.
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_02, 0);
		yield return true;
	}
	public IEnumerator conv_safe_06_04()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_08, 2);
		yield return true;
	}
	public IEnumerator conv_safe_06_06()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_06, 2);
		yield return true;
	}
	public IEnumerator conv_safe_06_08()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_05, 3);
		yield return true;
	}
	public IEnumerator conv_safe_06_12()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 2);
		yield return true;
	}
	public IEnumerator conv_strump_intro_park()  
	{
		// The park entry goes straight to the D intro, whose step 2 opens the strump menu.
		Goto("conv_strump_introD");
		yield return true;
	}
	public IEnumerator conv_strump_introD_2()  
	{
		Goto("conv_strump_choicesA");
		yield return true;
	}
	public IEnumerator conv_strump_choicesA()  
	{
		// Options 1 and 6 are always on, and the rest depend on state. Worked case: with
		// GIVE_EVIDENCE_TO_STRUMP active and option 3 unused, the menu is 1, 3, 6. After
		// conv_strumpA3 switches option 3 off and completes the quest, the rebuild adds 4 and 5.
		// Option 2 also appears once UsedStrumpHint is "1".
		ClearChoices();
		On("choice_strumpA_1", "choice_strumpA_6");
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GIVE_EVIDENCE_TO_STRUMP))
		{
			On("choice_strumpA_3");
		}
		// This checks the stored value of option 3's key, not the quest, so 4 and 5 unlock because
		// option 3 was chosen.
		if (Get("choice_strumpA_3") == "OFF")
		{
			On("choice_strumpA_4");
			On("choice_strumpA_5");
		}
		if (Get("UsedStrumpHint") == "1")
		{
			On("choice_strumpA_2");
		}
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_strumpA_1()  
	{
		Goto("conv_strumpA1");
		yield return true;
	}
	public IEnumerator choice_strumpA_2()  
	{
		Goto("conv_strumpA2");
		yield return true;
	}
	public IEnumerator choice_strumpA_3()  
	{
		Goto("conv_strumpA3");
		yield return true;
	}
	public IEnumerator choice_strumpA_4()  
	{
		Goto("conv_strumpA4");
		yield return true;
	}
	public IEnumerator choice_strumpA_5()  
	{
		Goto("conv_strumpA5");
		yield return true;
	}
	public IEnumerator choice_strumpA_6()  
	{
		Goto("conv_strumpA6");
		yield return true;
	}
	public IEnumerator conv_strumpA1_1()  
	{
		OffForever("choice_strumpA_1");
		yield return true;
	}
	public IEnumerator conv_strumpA1_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_strumpA2_1()  
	{
		OffForever("choice_strumpA_2");
		yield return true;
	}
	public IEnumerator conv_strumpA3_1()  
	{
		OffForever("choice_strumpA_3");
		yield return true;
	}
	public IEnumerator conv_strumpA3_2()  
	{
		// Steps 2 to 5 complete the quest, give LOCK_OPENER, open UNLOCK_MANSION_GATES and take
		// FULL_EVIDENCE_FOLDER. Step 8 goes back through conv_strump_choicesA, so its checks run
		// again with option 3 already off.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.GIVE_EVIDENCE_TO_STRUMP);
		yield return true;
	}
	public IEnumerator conv_strumpA3_3()  
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.LOCK_OPENER);
		yield return true;
	}
	public IEnumerator conv_strumpA3_4()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_MANSION_GATES);
		yield return true;
	}
	public IEnumerator conv_strumpA3_5()  
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.FULL_EVIDENCE_FOLDER);
		yield return true;
	}
	public IEnumerator conv_strumpA3_8()  
	{
		Goto("conv_strump_choicesA");
		yield return true;
	}
	public IEnumerator conv_strumpA4_1()  
	{
		// Uses Off, not OffForever. conv_strump_choicesA switches option 4 on again in any rebuild
		// where choice_strumpA_3 reads OFF.
		Off("choice_strumpA_4");
		yield return true;
	}
	public IEnumerator conv_strumpA4_2()  
	{
		On("choice_strumpA_5");
		yield return true;
	}
	public IEnumerator conv_strumpA4_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_strumpA5_1()  
	{
		OffForever("choice_strumpA_5");
		yield return true;
	}
	public IEnumerator conv_strumpA5_5()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_07_13_strump_5()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.FIND_MAYORS_OFFICE);
		yield return true;
	}
	public IEnumerator conv_07_13_strump_6()  
	{
		// conv_08_get_keycard reads this flag to choose the E to H replies over A to D.
		Set("TriedMayorDoor", "1");
		yield return true;
	}
	public IEnumerator conv_07_13_strump_7()  
	{
		// conv_08_mayors_office_lockedA_1 also adds FIND_KEYCARDS.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.FIND_KEYCARDS);
		yield return true;
	}
	public IEnumerator conv_07_open_vaultA_1()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_01, 1);
		yield return true;
	}
	public IEnumerator conv_07_open_vaultB_1()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_01, 2);
		yield return true;
	}
	public IEnumerator conv_07_get_doll_2()  
	{
		ManagerGame.instance.player.FaceDirection(DIRECTION.LEFT);
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		yield return true;
	}
	public IEnumerator conv_07_triplets_flowers_4()  
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CHEERFUL_FLOWERS);
		yield return true;
	}
	public IEnumerator conv_07_triplets_flowers_5()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.DELIVER_DONUTS);
		yield return true;
	}
	public IEnumerator conv_07_triplets_flowers_7()  
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BOX_OF_DONUTS);
		yield return true;
	}
	public IEnumerator conv_07_triplets_flowers_8()  
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.DAFFODIL);
		yield return true;
	}
	public IEnumerator conv_07_triplets_mittens_7()  
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS);
		yield return true;
	}
	public IEnumerator conv_07_triplets_mittens_8()  
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.MITTENS);
		yield return true;
	}
	public IEnumerator conv_07_triplets_mittens_9()  
	{
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.TRACY_GRACIE_STACY);
		yield return true;
	}
	public IEnumerator conv_07_triplets_badge_14()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK);
		yield return true;
	}
	public IEnumerator conv_07_triplets_bookgive_3()  
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_STORYBOOK);
		yield return true;
	}
	public IEnumerator conv_07_triplets_bookgive_4()  
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.CHILDRENS_BOOK_1);
		yield return true;
	}
	public IEnumerator conv_07_triplets_bookgive_5()  
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE);
		yield return true;
	}
	public IEnumerator conv_07_triplets_bookgive_6()  
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_MOTORBIKE_BADGE);
		yield return true;
	}
	public IEnumerator conv_07_triplets_bookgive_7()  
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.MOTORBIKE_BADGE);
		yield return true;
	}
	public IEnumerator conv_07_tripletsA_w_4()  
	{
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		yield return true;
	}
	public IEnumerator conv_07_look_gaiustopiary()  
	{
		// Each look hands the six quote conversations to GotoRand. No flag is read or set here.
		GotoRand("conv_07_gaiusquotes01", "conv_07_gaiusquotes02", "conv_07_gaiusquotes03", "conv_07_gaiusquotes04", "conv_07_gaiusquotes05", "conv_07_gaiusquotes06");
		yield return true;
	}
	public IEnumerator conv_safe_07_04()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_11, 3);
		yield return true;
	}
	public IEnumerator conv_safe_07_13()  
	{
		ScriptComic.SetComic(ScriptComic.COMIC.COMIC_04, 4);
		yield return true;
	}
	public IEnumerator conv_08_10_alphonse_wolf_1()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		yield return true;
	}
	public IEnumerator conv_08_10_alphonse_wolf_4()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_growl_big");
		yield return true;
	}
	public IEnumerator conv_08_10_alphonse_wolf_6()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar_big");
		ScriptMenuGame.instance.DialogShake(0.25f, 0.15f, 0.15f);
		yield return true;
	}
	public IEnumerator conv_08_10_alphonse_exited_1()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
		yield return true;
	}
	public IEnumerator conv_08_10_alphonse_exited_6()  
	{
		ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_static");
		yield return true;
	}
	public IEnumerator conv_08_10_alphonse_exited_7()  
	{
		// conv_05_rena_curseA_6 and conv_05_rena_curseC_6 complete ASK_GYPSY_ABOUT_CURSE and then
		// add CONSULT_LIBRARY_PROF.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.CURE_WOLF_ALPHONSE);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.ASK_GYPSY_ABOUT_CURSE);
		yield return true;
	}
	public IEnumerator conv_08_mayors_office_locked()  
	{
		// While TriedMayorDoorFirst is not "1", the door goes to lockedA whatever the count, and
		// lockedA's step 1 sets that flag. After that the count picks the reply: 0 gives lockedAA,
		// 1 gives lockedB, 2 gives lockedC, and any other count, such as 3, falls to lockedD.
		int keycardCount = ScriptInventory.GetKeycardCount();
		if (Get("TriedMayorDoorFirst") != "1")
		{
			Goto("conv_08_mayors_office_lockedA");
		}
		else if (keycardCount == 0)
		{
			Goto("conv_08_mayors_office_lockedAA");
		}
		else if (keycardCount == 1)
		{
			Goto("conv_08_mayors_office_lockedB");
		}
		else if (keycardCount == 2)
		{
			Goto("conv_08_mayors_office_lockedC");
		}
		else 
		{
			Goto("conv_08_mayors_office_lockedD");
		}
		yield return true;
	}
	public IEnumerator conv_08_mayors_office_lockedA_1()  
	{
		// Sets the flag that moves conv_08_mayors_office_locked onto its count branches. It
		// completes FIND_MAYORS_OFFICE, which conv_07_13_strump_5 adds.
		Set("TriedMayorDoorFirst", "1");
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.FIND_KEYCARDS);
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_MAYORS_OFFICE);
		yield return true;
	}
	public IEnumerator conv_08_mayors_office_lockedAA_1()  
	{
		yield return true;
	}
	public IEnumerator conv_08_get_keycard()  
	{
		// There are two parallel ladders. If TriedMayorDoor is not "1", counts 1, 2 and 3 give A,
		// B and C. If it is "1", they give E, F and G. Any other count, such as 0 or 4, falls to D
		// or H. For example, the flag set with a count of 2 gives conv_08_get_keycardF.
		int keycardCount = ScriptInventory.GetKeycardCount();
		if (Get("TriedMayorDoor") != "1")
		{
			if (keycardCount == 1)
			{
				Goto("conv_08_get_keycardA");
			}
			else if (keycardCount == 2)
			{
				Goto("conv_08_get_keycardB");
			}
			else if (keycardCount == 3)
			{
				Goto("conv_08_get_keycardC");
			}
			else 
			{
				Goto("conv_08_get_keycardD");
			}
		}
		else 
		{
			if (keycardCount == 1)
			{
				Goto("conv_08_get_keycardE");
			}
			else if (keycardCount == 2)
			{
				Goto("conv_08_get_keycardF");
			}
			else if (keycardCount == 3)
			{
				Goto("conv_08_get_keycardG");
			}
			else 
			{
				Goto("conv_08_get_keycardH");
			}
		}
		yield return true;
	}
	public IEnumerator conv_08_get_keycardH_1()  
	{
		// Reached through the H case of conv_08_get_keycard, where TriedMayorDoor is "1" and the
		// count is outside 1 to 3.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.FIND_KEYCARDS);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.UNLOCK_MAYORS_OFFICE);
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_intro_1()  
	{
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_moonlightB_1()  
	{
		Goto("conv_alphonse_08_10_choicesA");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_choicesA()  
	{
		// Each answer, A1 to A4, ends by going to conv_alphonse_08_10_choicesB, so the talk moves
		// on to the B menu whichever one is picked.
		On("choice_alphonse_08_10_A_1", "choice_alphonse_08_10_A_2", "choice_alphonse_08_10_A_3", "choice_alphonse_08_10_A_4");
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_A_1()  
	{
		Goto("conv_alphonse_08_10_A1");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_A_2()  
	{
		Goto("conv_alphonse_08_10_A2");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_A_3()  
	{
		Goto("conv_alphonse_08_10_A3");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_A_4()  
	{
		Goto("conv_alphonse_08_10_A4");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_A1_3()  
	{
		Goto("conv_alphonse_08_10_choicesB");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_A2_4()  
	{
		Goto("conv_alphonse_08_10_choicesB");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_A3_5()  
	{
		Goto("conv_alphonse_08_10_choicesB");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_A4_4()  
	{
		Goto("conv_alphonse_08_10_choicesB");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_choicesB()  
	{
		ClearChoices();
		On("choice_alphonse_08_10_B_3", "choice_alphonse_08_10_B_6");
		// Options 3 and 6 are always on, and 08_10_MoonlightOut picks the pair. Exactly "0" gives
		// 1 and 4, and any other value gives 2 and 5. For example, "0" yields 3, 6, 1, 4, and "1"
		// yields 3, 6, 2, 5.
		if (Get("08_10_MoonlightOut") == "0")
		{
			On("choice_alphonse_08_10_B_1", "choice_alphonse_08_10_B_4");
		}
		else 
		{
			On("choice_alphonse_08_10_B_2", "choice_alphonse_08_10_B_5");
		}
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_B_1()  
	{
		Goto("conv_alphonse_08_10_B1");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_B_2()  
	{
		Goto("conv_alphonse_08_10_B2");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_B_3()  
	{
		Goto("conv_alphonse_08_10_B3");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_B_4()  
	{
		Goto("conv_alphonse_08_10_B4");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_B_5()  
	{
		Goto("conv_alphonse_08_10_B5");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_B_6()  
	{
		Goto("conv_alphonse_08_10_B6");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B1_3()  
	{
		// B1 moves on to the D menu instead of returning to B.
		Goto("conv_alphonse_08_10_choicesD");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B2_1()  
	{
		// Uses Off, not OffForever. conv_alphonse_08_10_choicesB switches option 2 on again in any
		// rebuild where 08_10_MoonlightOut is not "0".
		Off("choice_alphonse_08_10_B_2");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B2_5()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B3_3()  
	{
		// B3, B4 and B6 each switch their own option off forever before returning with
		// GotoChoices.
		OffForever("choice_alphonse_08_10_B_3");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B3_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B4_3()  
	{
		OffForever("choice_alphonse_08_10_B_4");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B4_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B6_1()  
	{
		OffForever("choice_alphonse_08_10_B_6");
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_B6_4()  
	{
		GotoChoices();
		yield return true;
	}
	public IEnumerator conv_alphonse_08_10_choicesD()  
	{
		ClearChoices();
		On("choice_alphonse_08_10_D_1", "choice_alphonse_08_10_D_2", "choice_alphonse_08_10_D_3", "choice_alphonse_08_10_D_4");
		GotoChoices();
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_D_1()  
	{
		Goto("conv_alphonse_08_10_D1");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_D_2()  
	{
		Goto("conv_alphonse_08_10_D2");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_D_3()  
	{
		Goto("conv_alphonse_08_10_D3");
		yield return true;
	}
	public IEnumerator choice_alphonse_08_10_D_4()  
	{
		Goto("conv_alphonse_08_10_D4");
		yield return true;
	}
}
