/*
 * Numbered steps of a branching dialogue. Every choice_02_judy_* method calls Goto with the name
 * of a conv_02_judy_* conversation. Every method runs its body and then yields a single value. Hub
 * methods call ClearChoices, then On with option names that match choice_* methods in this class
 * (some gated on quest or inventory state), then GotoChoices. Conversation steps change shared
 * state held outside this class: quests in ScriptQuestlog, items in ScriptInventory, and string
 * flags through Get and Set. The hubs read that state on their next run, so which options appear
 * depends on which steps have already run. The main path runs from the A options to choicesB, then
 * through B4, which hands out the evidence quests and folder. After that, choicesC and choicesD
 * let items be returned one at a time, and conv_02_judy_D8 picks a reply from the count of returns
 * completed.
 */
using System.Collections;

public partial class CompiledScriptsGame : CompiledScriptsBase
{
	public IEnumerator choice_02_judy_A_1()
	{
		// Each A option jumps to its own conversation. Of the steps shown here, A1 and A2 continue
		// to conv_02_judy_choicesB. A1, A3, A4 and A5 call OffForever on their own option, and A2
		// does not.
		Goto("conv_02_judy_A1");
		yield return true;
	}

	public IEnumerator choice_02_judy_A_2()
	{
		Goto("conv_02_judy_A2");
		yield return true;
	}

	public IEnumerator choice_02_judy_A_3()
	{
		Goto("conv_02_judy_A3");
		yield return true;
	}

	public IEnumerator choice_02_judy_A_4()
	{
		Goto("conv_02_judy_A4");
		yield return true;
	}

	public IEnumerator choice_02_judy_A_5()
	{
		Goto("conv_02_judy_A5");
		yield return true;
	}

	// conv_02_judy_A1
	public IEnumerator conv_02_judy_A1_2()
	{
		OffForever("choice_02_judy_A_1");
		yield return true;
	}

	// conv_02_judy_A1
	public IEnumerator conv_02_judy_A1_3()
	{
		Goto("conv_02_judy_choicesB");
		yield return true;
	}

	// conv_02_judy_A2
	public IEnumerator conv_02_judy_A2_2()
	{
		Goto("conv_02_judy_choicesB");
		yield return true;
	}

	// conv_02_judy_A3
	public IEnumerator conv_02_judy_A3_2()
	{
		OffForever("choice_02_judy_A_3");
		yield return true;
	}

	// conv_02_judy_A4
	public IEnumerator conv_02_judy_A4_2()
	{
		OffForever("choice_02_judy_A_4");
		yield return true;
	}

	// conv_02_judy_A5
	public IEnumerator conv_02_judy_A5_2()
	{
		OffForever("choice_02_judy_A_5");
		yield return true;
	}

	// conv_02_judy_choicesB
	public IEnumerator conv_02_judy_choicesB()
	{
		// Same order as every hub here: ClearChoices first, then the On calls, then GotoChoices.
		// Unlike C, D and E, this hub does not call ObjectGameBubble.RefreshAll.
		ClearChoices();
		On("choice_02_judy_B_1", "choice_02_judy_B_2", "choice_02_judy_B_3", "choice_02_judy_B_4");
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_B_1()
	{
		Goto("conv_02_judy_B1");
		yield return true;
	}

	public IEnumerator choice_02_judy_B_2()
	{
		Goto("conv_02_judy_B2");
		yield return true;
	}

	public IEnumerator choice_02_judy_B_3()
	{
		Goto("conv_02_judy_B3");
		yield return true;
	}

	public IEnumerator choice_02_judy_B_4()
	{
		Goto("conv_02_judy_B4");
		yield return true;
	}

	// conv_02_judy_B4
	public IEnumerator conv_02_judy_B4_7()
	{
		// Sets MenuEvidenceEnabled to "1" on ScriptMain's instance. Step 8 then shows the
		// alert_evidence popup, and step 9 adds the search quests and the EVIDENCE_FOLDER item.
		ScriptMain.instance.Set("MenuEvidenceEnabled", "1");
		yield return true;
	}

	// conv_02_judy_B4
	public IEnumerator conv_02_judy_B4_8()
	{
		ScriptMenuGame.instance.DisplayPopup("alert_evidence");
		yield return true;
	}

	// conv_02_judy_B4
	public IEnumerator conv_02_judy_B4_9()
	{
		// SEARCH_EVIDENCE_JUDY, added here, is the quest that conv_02_judy_D11_4 completes and
		// that choice_02_judy_G_20 and conv_02_judy_filmA_5 test. EVIDENCE_FOLDER is later removed
		// by conv_02_judy_D11_7.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CITY_HALL_EVIDENCE);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_JUNKYARD_EVIDENCE);
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.EVIDENCE_FOLDER);
		yield return true;
	}

	// conv_02_judy_D
	public IEnumerator conv_02_judy_D_2()
	{
		Goto("conv_02_judy_choicesC");
		yield return true;
	}

	// conv_02_judy_choicesC
	public IEnumerator conv_02_judy_choicesC()
	{
		// Hub C is rebuilt each time it is reached. D6, D7, D9, D10, G20 and filmA all jump back
		// here.
		ClearChoices();
		On("choice_02_judy_C_1", "choice_02_judy_C_2", "choice_02_judy_C_3", "choice_02_judy_C_6");
		// HIGH_TECH_AXE is given by conv_02_judy_D10_3. This check runs after the On call that
		// lists C_3, so OffForever is the later of the two calls on that option. conv_02_judy_C3_5
		// also calls OffForever on C_3.
		if (ScriptInventory.HasInventory(ScriptInventory.INVENTORY.HIGH_TECH_AXE))
		{
			OffForever("choice_02_judy_C_3");
		}
		// Called after the last On/Off change and before GotoChoices. Hubs C, D and E and
		// conv_02_judy_D12_1 call it, while B, F, G and evidence_choices do not.
		ObjectGameBubble.RefreshAll();
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_C_1()
	{
		Goto("conv_02_judy_C1");
		yield return true;
	}

	public IEnumerator choice_02_judy_C_2()
	{
		Goto("conv_02_judy_C2");
		yield return true;
	}

	public IEnumerator choice_02_judy_C_3()
	{
		Goto("conv_02_judy_C3");
		yield return true;
	}

	public IEnumerator choice_02_judy_C_6()
	{
		Goto("conv_02_judy_C6");
		yield return true;
	}

	// conv_02_judy_C1
	public IEnumerator conv_02_judy_C1_4()
	{
		// Uses Off rather than OffForever. choicesC names C_1 in its On call again every time it
		// runs.
		Off("choice_02_judy_C_1");
		yield return true;
	}

	// conv_02_judy_C1
	public IEnumerator conv_02_judy_C1_5()
	{
		// Calls GotoChoices without ClearChoices or On, so no option list is rebuilt at this step.
		// The same pattern appears in conv_02_judy_C3_6.
		GotoChoices();
		yield return true;
	}

	// conv_02_judy_C2
	public IEnumerator conv_02_judy_C2_2()
	{
		// Routes by how many Judy evidence quests are still active. For example, with 0 active it
		// goes to hub G. With 2 active it goes to hub D, which offers one return option per active
		// RETURN quest.
		if (ScriptQuestlog.GetNumJudyEvidenceQuestsActive() == 0)
		{
			Goto("conv_02_judy_choicesG");
		}
		else
		{
			Goto("conv_02_judy_choicesD");
		}
		yield return true;
	}

	// conv_02_judy_C3
	public IEnumerator conv_02_judy_C3_5()
	{
		OffForever("choice_02_judy_C_3");
		yield return true;
	}

	// conv_02_judy_C3
	public IEnumerator conv_02_judy_C3_6()
	{
		GotoChoices();
		yield return true;
	}

	// conv_02_judy_choicesD
	public IEnumerator conv_02_judy_choicesD()
	{
		// D_6 is always listed. Each of D_1 to D_5 is added only while its matching RETURN quest
		// is active: park, junkyard, city hall, library, museum in that order. With only
		// RETURN_JUNKYARD_EVIDENCE active, the list is D_6 and D_2.
		ClearChoices();
		On("choice_02_judy_D_6");
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE))
		{
			On("choice_02_judy_D_1");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE))
		{
			On("choice_02_judy_D_2");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE))
		{
			On("choice_02_judy_D_3");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE))
		{
			On("choice_02_judy_D_4");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE))
		{
			On("choice_02_judy_D_5");
		}
		ObjectGameBubble.RefreshAll();
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_D_1()
	{
		Goto("conv_02_judy_D1");
		yield return true;
	}

	public IEnumerator choice_02_judy_D_2()
	{
		Goto("conv_02_judy_D2");
		yield return true;
	}

	public IEnumerator choice_02_judy_D_3()
	{
		Goto("conv_02_judy_D3");
		yield return true;
	}

	public IEnumerator choice_02_judy_D_4()
	{
		Goto("conv_02_judy_D4");
		yield return true;
	}

	public IEnumerator choice_02_judy_D_5()
	{
		Goto("conv_02_judy_D5");
		yield return true;
	}

	public IEnumerator choice_02_judy_D_6()
	{
		Goto("conv_02_judy_D6");
		yield return true;
	}

	public IEnumerator choice_02_judy_D_7()
	{
		// No hub lists D_7. It is turned on only by conv_02_judy_D12_1, which also turns D_6 off.
		// Both D6 and D7 lead back to choicesC.
		Goto("conv_02_judy_D7");
		yield return true;
	}

	// conv_02_judy_D1
	public IEnumerator conv_02_judy_D1_1()
	{
		// Each D conversation completes its RETURN quest and removes the matching item:
		// park/BANK_STATEMENT, junkyard/BULLYING_PHOTO, city hall/BRAKE_SABOTAGE_APPROVAL,
		// library/LEGAL_DOCUMENT, museum/SINFUL_PHOTO.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BANK_STATEMENT);
		yield return true;
	}

	// conv_02_judy_D1
	public IEnumerator conv_02_judy_D1_4()
	{
		// Step 1 has already completed RETURN_PARK_EVIDENCE, the quest choicesD checks before
		// turning D_1 on. This step also calls OffForever on D_1 before going to D8. D2 to D5
		// repeat this pair with their own quest, item and option.
		OffForever("choice_02_judy_D_1");
		Goto("conv_02_judy_D8");
		yield return true;
	}

	// conv_02_judy_D2
	public IEnumerator conv_02_judy_D2_1()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_JUNKYARD_EVIDENCE);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BULLYING_PHOTO);
		yield return true;
	}

	// conv_02_judy_D2
	public IEnumerator conv_02_judy_D2_2()
	{
		OffForever("choice_02_judy_D_2");
		Goto("conv_02_judy_D8");
		yield return true;
	}

	// conv_02_judy_D3
	public IEnumerator conv_02_judy_D3_1()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_CITY_HALL_EVIDENCE);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.BRAKE_SABOTAGE_APPROVAL);
		yield return true;
	}

	// conv_02_judy_D3
	public IEnumerator conv_02_judy_D3_4()
	{
		OffForever("choice_02_judy_D_3");
		Goto("conv_02_judy_D8");
		yield return true;
	}

	// conv_02_judy_D4
	public IEnumerator conv_02_judy_D4_1()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.LEGAL_DOCUMENT);
		yield return true;
	}

	// conv_02_judy_D4
	public IEnumerator conv_02_judy_D4_4()
	{
		OffForever("choice_02_judy_D_4");
		Goto("conv_02_judy_D8");
		yield return true;
	}

	// conv_02_judy_D5
	public IEnumerator conv_02_judy_D5_1()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE);
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.SINFUL_PHOTO);
		yield return true;
	}

	// conv_02_judy_D5
	public IEnumerator conv_02_judy_D5_2()
	{
		OffForever("choice_02_judy_D_5");
		Goto("conv_02_judy_D8");
		yield return true;
	}

	// conv_02_judy_D6
	public IEnumerator conv_02_judy_D6_2()
	{
		Goto("conv_02_judy_choicesC");
		yield return true;
	}

	// conv_02_judy_D7
	public IEnumerator conv_02_judy_D7_2()
	{
		Goto("conv_02_judy_choicesC");
		yield return true;
	}

	// conv_02_judy_D8
	public IEnumerator conv_02_judy_D8_1()
	{
		// The count is read after the D step has completed its RETURN quest. Count 1 goes to D9
		// (chainsaw and museum search), 2 goes to D10 (axe) and 5 goes to D11 (full folder). Any
		// other count, such as 0, 3 or 4, falls through to D12.
		int evidenceQuestsComplete = ScriptQuestlog.GetNumJudyEvidenceQuestsComplete();
		if (evidenceQuestsComplete == 1)
		{
			Goto("conv_02_judy_D9");
		}
		else
		{
			if (evidenceQuestsComplete == 2)
			{
				Goto("conv_02_judy_D10");
			}
			else
			{
				if (evidenceQuestsComplete == 5)
				{
					Goto("conv_02_judy_D11");
				}
				else
				{
					Goto("conv_02_judy_D12");
				}
			}
		}
		yield return true;
	}

	// conv_02_judy_D9
	public IEnumerator conv_02_judy_D9_1()
	{
		// No side effects, only a single yield. D9 adds nothing until step 3, and the same holds
		// for the other body-less steps in D11, G, the extra-evidence conversations and
		// early_edition.
		yield return true;
	}

	// conv_02_judy_D9
	public IEnumerator conv_02_judy_D9_2()
	{
		yield return true;
	}

	// conv_02_judy_D9
	public IEnumerator conv_02_judy_D9_3()
	{
		// Step 3 gives CHAINSAW and step 4 adds SEARCH_MUSEUM_EVIDENCE, which B4 did not add. Step
		// 6 returns to hub C.
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CHAINSAW);
		yield return true;
	}

	// conv_02_judy_D9
	public IEnumerator conv_02_judy_D9_4()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_MUSEUM_EVIDENCE);
		yield return true;
	}

	// conv_02_judy_D9
	public IEnumerator conv_02_judy_D9_6()
	{
		Goto("conv_02_judy_choicesC");
		yield return true;
	}

	// conv_02_judy_D10
	public IEnumerator conv_02_judy_D10_3()
	{
		// This item makes choicesC call OffForever on choice_02_judy_C_3 on every later build.
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.HIGH_TECH_AXE);
		yield return true;
	}

	// conv_02_judy_D10
	public IEnumerator conv_02_judy_D10_9()
	{
		Goto("conv_02_judy_choicesC");
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_1()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_2()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_3()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_4()
	{
		// Steps 4 to 7 complete SEARCH_EVIDENCE_JUDY, add FULL_EVIDENCE_FOLDER, add
		// GIVE_EVIDENCE_TO_STRUMP, then remove EVIDENCE_FOLDER. The new folder is added before the
		// old one is taken away.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY);
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_5()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.FULL_EVIDENCE_FOLDER);
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_6()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.GIVE_EVIDENCE_TO_STRUMP);
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_7()
	{
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.EVIDENCE_FOLDER);
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_8()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_9()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_10()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_11()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_12()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_13()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_14()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_15()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_16()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_17()
	{
		yield return true;
	}

	// conv_02_judy_D11
	public IEnumerator conv_02_judy_D11_18()
	{
		yield return true;
	}

	// conv_02_judy_D12
	public IEnumerator conv_02_judy_D12_1()
	{
		// Changes options in place with no ClearChoices, so the list last built by choicesD stays,
		// except that D_6 is swapped for D_7. RefreshAll runs before GotoChoices, as in the hubs.
		Off("choice_02_judy_D_6");
		On("choice_02_judy_D_7");
		ObjectGameBubble.RefreshAll();
		GotoChoices();
		yield return true;
	}

	// conv_02_judy_E
	public IEnumerator conv_02_judy_E_2()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_choicesE
	public IEnumerator conv_02_judy_choicesE()
	{
		// E_9 and E_2 are always listed, plus exactly one option from this ladder. If
		// ARRESTED_DEVELOPMENT has not been added, E_3 is shown. If it has been added and FILM is
		// held, E_5. If it has been added without FILM and is not complete, E_4. If it is complete
		// and FIND_EXTRA_EVIDENCE has not been added, E_6. If that quest is added but not
		// complete, E_7. If it is complete, E_8.
		ClearChoices();
		On("choice_02_judy_E_9", "choice_02_judy_E_2");
		if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT))
		{
			On("choice_02_judy_E_3");
		}
		else
		{
			if (ScriptInventory.HasInventory(ScriptInventory.INVENTORY.FILM))
			{
				On("choice_02_judy_E_5");
			}
			else
			{
				if (!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT))
				{
					On("choice_02_judy_E_4");
				}
				else
				{
					if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE))
					{
						On("choice_02_judy_E_6");
					}
					else
					{
						if (!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE))
						{
							On("choice_02_judy_E_7");
						}
						else
						{
							On("choice_02_judy_E_8");
						}
					}
				}
			}
		}
		// Reads the stored value for the E_2 option after On was called on it above.
		// conv_02_judy_E2_1 is the step here that calls OffForever on that key, and
		// conv_02_judy_E1_1 in turn calls OffForever on E_1.
		if (Get("choice_02_judy_E_2") == "OFF")
		{
			On("choice_02_judy_E_1");
		}
		ObjectGameBubble.RefreshAll();
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_E_1()
	{
		Goto("conv_02_judy_E1");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_2()
	{
		Goto("conv_02_judy_E2");
		yield return true;
	}

	/// <summary>
	/// E_3, E_4 and E_5 map to filmA, filmB and filmC, matching the stages of ARRESTED_DEVELOPMENT
	/// tested in choicesE.
	/// </summary>
	public IEnumerator choice_02_judy_E_3()
	{
		Goto("conv_02_judy_filmA");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_4()
	{
		Goto("conv_02_judy_filmB");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_5()
	{
		Goto("conv_02_judy_filmC");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_6()
	{
		Goto("conv_02_judy_extra_evidenceA");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_7()
	{
		Goto("conv_02_judy_extra_evidenceB");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_8()
	{
		Goto("conv_02_judy_all_done");
		yield return true;
	}

	public IEnumerator choice_02_judy_E_9()
	{
		Goto("conv_02_judy_E4");
		yield return true;
	}

	// conv_02_judy_E1
	public IEnumerator conv_02_judy_E1_1()
	{
		// OffForever on E_1 at the start of its own conversation; step 4 returns to hub E.
		OffForever("choice_02_judy_E_1");
		yield return true;
	}

	// conv_02_judy_E1
	public IEnumerator conv_02_judy_E1_4()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_E2
	public IEnumerator conv_02_judy_E2_1()
	{
		// Calls OffForever on E_2 before returning to hub E. That is what lets the "OFF" check in
		// choicesE turn E_1 on.
		OffForever("choice_02_judy_E_2");
		yield return true;
	}

	// conv_02_judy_E2
	public IEnumerator conv_02_judy_E2_3()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_choicesG
	public IEnumerator conv_02_judy_choicesG()
	{
		ClearChoices();
		// Eight options are listed across two On calls. Each G conversation from G01 to G07 calls
		// OffForever on its own option before jumping back here, while G_20 leads out.
		On("choice_02_judy_G_20", "choice_02_judy_G_01", "choice_02_judy_G_02", "choice_02_judy_G_03");
		On("choice_02_judy_G_04", "choice_02_judy_G_05", "choice_02_judy_G_06", "choice_02_judy_G_07");
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_G_01()
	{
		Goto("conv_02_judy_G01");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_02()
	{
		Goto("conv_02_judy_G02");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_03()
	{
		Goto("conv_02_judy_G03");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_04()
	{
		Goto("conv_02_judy_G04");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_05()
	{
		Goto("conv_02_judy_G05");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_06()
	{
		Goto("conv_02_judy_G06");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_07()
	{
		Goto("conv_02_judy_G07");
		yield return true;
	}

	public IEnumerator choice_02_judy_G_20()
	{
		// Checks whether SEARCH_EVIDENCE_JUDY is complete. Before D11 has completed it, G20 is
		// played, which returns to hub C. After that, F6 is played.
		if (!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY))
		{
			Goto("conv_02_judy_G20");
		}
		else
		{
			Goto("conv_02_judy_F6");
		}
		yield return true;
	}

	// conv_02_judy_G01
	public IEnumerator conv_02_judy_G01_1()
	{
		yield return true;
	}

	// conv_02_judy_G01
	public IEnumerator conv_02_judy_G01_2()
	{
		// choicesG names G_01 in its On call on every run. This OffForever call is the only thing
		// in this file that treats it differently afterward. Step 3 rebuilds hub G.
		OffForever("choice_02_judy_G_01");
		yield return true;
	}

	// conv_02_judy_G01
	public IEnumerator conv_02_judy_G01_3()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G02
	public IEnumerator conv_02_judy_G02_1()
	{
		yield return true;
	}

	// conv_02_judy_G02
	public IEnumerator conv_02_judy_G02_3()
	{
		OffForever("choice_02_judy_G_02");
		yield return true;
	}

	// conv_02_judy_G02
	public IEnumerator conv_02_judy_G02_4()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G03
	public IEnumerator conv_02_judy_G03_1()
	{
		yield return true;
	}

	// conv_02_judy_G03
	public IEnumerator conv_02_judy_G03_2()
	{
		OffForever("choice_02_judy_G_03");
		yield return true;
	}

	// conv_02_judy_G03
	public IEnumerator conv_02_judy_G03_3()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G04
	public IEnumerator conv_02_judy_G04_1()
	{
		yield return true;
	}

	// conv_02_judy_G04
	public IEnumerator conv_02_judy_G04_2()
	{
		OffForever("choice_02_judy_G_04");
		yield return true;
	}

	// conv_02_judy_G04
	public IEnumerator conv_02_judy_G04_3()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G05
	public IEnumerator conv_02_judy_G05_1()
	{
		yield return true;
	}

	// conv_02_judy_G05
	public IEnumerator conv_02_judy_G05_2()
	{
		OffForever("choice_02_judy_G_05");
		yield return true;
	}

	// conv_02_judy_G05
	public IEnumerator conv_02_judy_G05_3()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G06
	public IEnumerator conv_02_judy_G06_1()
	{
		yield return true;
	}

	// conv_02_judy_G06
	public IEnumerator conv_02_judy_G06_4()
	{
		OffForever("choice_02_judy_G_06");
		yield return true;
	}

	// conv_02_judy_G06
	public IEnumerator conv_02_judy_G06_5()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G07
	public IEnumerator conv_02_judy_G07_1()
	{
		yield return true;
	}

	// conv_02_judy_G07
	public IEnumerator conv_02_judy_G07_3()
	{
		OffForever("choice_02_judy_G_07");
		yield return true;
	}

	// conv_02_judy_G07
	public IEnumerator conv_02_judy_G07_4()
	{
		Goto("conv_02_judy_choicesG");
		yield return true;
	}

	// conv_02_judy_G20
	public IEnumerator conv_02_judy_G20_1()
	{
		yield return true;
	}

	// conv_02_judy_G20
	public IEnumerator conv_02_judy_G20_2()
	{
		Goto("conv_02_judy_choicesC");
		yield return true;
	}

	// conv_02_judy_filmA
	public IEnumerator conv_02_judy_filmA_2()
	{
		// Adding ARRESTED_DEVELOPMENT moves choicesE off E_3 onto E_4 or E_5 on its next build.
		// Step 3 also unlocks FILM in the shop.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT);
		yield return true;
	}

	// conv_02_judy_filmA
	public IEnumerator conv_02_judy_filmA_3()
	{
		ScriptShopItems.UnlockItem(ScriptShopItems.SHOP_ITEM.FILM);
		yield return true;
	}

	// conv_02_judy_filmA
	public IEnumerator conv_02_judy_filmA_5()
	{
		// Both conditions are needed to return to hub C. For example, PostGame "0" with
		// SEARCH_EVIDENCE_JUDY still open goes to C. PostGame "1", or any value other than "0",
		// goes to hub E.
		if (Get("PostGame") == "0" && !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_EVIDENCE_JUDY))
		{
			Goto("conv_02_judy_choicesC");
		}
		else
		{
			Goto("conv_02_judy_choicesE");
		}
		yield return true;
	}

	// conv_02_judy_filmB
	public IEnumerator conv_02_judy_filmB_2()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_filmC
	public IEnumerator conv_02_judy_filmC_1()
	{
		// Removes FILM before completing ARRESTED_DEVELOPMENT. After this, choicesE skips the FILM
		// branch and reaches the FIND_EXTRA_EVIDENCE checks.
		ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.FILM);
		yield return true;
	}

	// conv_02_judy_filmC
	public IEnumerator conv_02_judy_filmC_2()
	{
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.ARRESTED_DEVELOPMENT);
		yield return true;
	}

	// conv_02_judy_filmC
	public IEnumerator conv_02_judy_filmC_4()
	{
		Goto("conv_02_judy_evidence_choices");
		yield return true;
	}

	// conv_02_judy_evidence_choices
	public IEnumerator conv_02_judy_evidence_choices()
	{
		ClearChoices();
		// Two options, yes and no. Both paths through the yes and no conversations end back at hub
		// E.
		On("choice_02_judy_extra_evidence_yes", "choice_02_judy_extra_evidence_no");
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_extra_evidence_yes()
	{
		Goto("conv_02_judy_extra_evidence_yes");
		yield return true;
	}

	public IEnumerator choice_02_judy_extra_evidence_no()
	{
		// The first decline, with the flag at "0", plays noA, whose step 1 sets the flag to "1".
		// Later declines, or any stored value other than "0", play noB.
		if (Get("02_JudyExtraEvidenceNo") == "0")
		{
			Goto("conv_02_judy_extra_evidence_noA");
		}
		else
		{
			Goto("conv_02_judy_extra_evidence_noB");
		}
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_1()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_2()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_3()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_4()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_5()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_6()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_7()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_8()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_11()
	{
		// Adds FIND_EXTRA_EVIDENCE and WAXING_LYRICAL and gives CRAYON. When step 14 returns to
		// hub E, FIND_EXTRA_EVIDENCE is added but not complete, so E_7 is offered.
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_EXTRA_EVIDENCE);
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_12()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.WAXING_LYRICAL);
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_13()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.CRAYON);
		yield return true;
	}

	// conv_02_judy_extra_evidence_yes
	public IEnumerator conv_02_judy_extra_evidence_yes_14()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_extra_evidence_noA
	public IEnumerator conv_02_judy_extra_evidence_noA_1()
	{
		// Set here in step 1, before the rest of noA runs, so choice_02_judy_extra_evidence_no
		// picks noB next time.
		Set("02_JudyExtraEvidenceNo", "1");
		yield return true;
	}

	// conv_02_judy_extra_evidence_noA
	public IEnumerator conv_02_judy_extra_evidence_noA_2()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_noA
	public IEnumerator conv_02_judy_extra_evidence_noA_3()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_noA
	public IEnumerator conv_02_judy_extra_evidence_noA_4()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_extra_evidence_noB
	public IEnumerator conv_02_judy_extra_evidence_noB_1()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidence_noB
	public IEnumerator conv_02_judy_extra_evidence_noB_2()
	{
		Goto("conv_02_judy_choicesE");
		yield return true;
	}

	// conv_02_judy_extra_evidenceA
	public IEnumerator conv_02_judy_extra_evidenceA_2()
	{
		Goto("conv_02_judy_evidence_choices");
		yield return true;
	}

	// conv_02_judy_early_edition
	public IEnumerator conv_02_judy_early_edition_1()
	{
		// Completes EARLY_EDITION, then adds RETURN_EARLY_EDITION and gives NEWSPAPER in the next
		// two steps.
		ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.EARLY_EDITION);
		yield return true;
	}

	// conv_02_judy_early_edition
	public IEnumerator conv_02_judy_early_edition_2()
	{
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EARLY_EDITION);
		yield return true;
	}

	// conv_02_judy_early_edition
	public IEnumerator conv_02_judy_early_edition_3()
	{
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.NEWSPAPER);
		yield return true;
	}

	// conv_02_judy_early_edition
	public IEnumerator conv_02_judy_early_edition_4()
	{
		yield return true;
	}

	// conv_02_judy_early_edition
	public IEnumerator conv_02_judy_early_edition_5()
	{
		yield return true;
	}

	// conv_02_judy_extra_evidenceB
	public IEnumerator conv_02_judy_extra_evidenceB_2()
	{
		// Same pattern as conv_02_judy_C2_2 but for extra-evidence quests. With 0 active it goes
		// to hub G, otherwise to hub F.
		if (ScriptQuestlog.GetNumJudyExtraEvidenceQuestsActive() == 0)
		{
			Goto("conv_02_judy_choicesG");
		}
		else
		{
			Goto("conv_02_judy_choicesF");
		}
		yield return true;
	}

	// conv_02_judy_choicesF
	public IEnumerator conv_02_judy_choicesF()
	{
		// F_6 is always listed. Each of F_1 to F_5 is added only while RETURN_EXTRA_EVIDENCE_1 to
		// _5, respectively, is active.
		ClearChoices();
		On("choice_02_judy_F_6");
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_1))
		{
			On("choice_02_judy_F_1");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2))
		{
			On("choice_02_judy_F_2");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_3))
		{
			On("choice_02_judy_F_3");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_4))
		{
			On("choice_02_judy_F_4");
		}
		if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_5))
		{
			On("choice_02_judy_F_5");
		}
		GotoChoices();
		yield return true;
	}

	public IEnumerator choice_02_judy_F_1()
	{
		Goto("conv_02_judy_F1");
		yield return true;
	}

	public IEnumerator choice_02_judy_F_2()
	{
		Goto("conv_02_judy_F2");
		yield return true;
	}

	public IEnumerator choice_02_judy_F_3()
	{
		Goto("conv_02_judy_F3");
		yield return true;
	}

	public IEnumerator choice_02_judy_F_4()
	{
		Goto("conv_02_judy_F4");
		yield return true;
	}

	public IEnumerator choice_02_judy_F_5()
	{
		Goto("conv_02_judy_F5");
		yield return true;
	}

	public IEnumerator choice_02_judy_F_6()
	{
		Goto("conv_02_judy_F6");
		yield return true;
	}

	public IEnumerator choice_02_judy_F_7()
	{
		Goto("conv_02_judy_F7");
		yield return true;
	}

}
