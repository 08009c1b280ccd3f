/*
 * Scripts the library level. On each scene entry it fades a tint in or out, depending on whether
 * one of four scenes is entered, and uses the 10_TintOn flag to avoid fading again. In scene 10_25
 * it plays one-time restricted-section conversations that can advance the main quest. Awake
 * exposes six coroutines for pickups, Compton's dialogue, credits and his bubble. Pickups bracket
 * their nested coroutines with CutsceneStart and CutsceneEnd and change quest, inventory and
 * evidence state after those finish. TalkCompton and UpdateBubbleCompton walk the same quest
 * checks in the same order.
 */
using UnityEngine;
using System.Collections;

public class SceneLevel_10_library : SceneLevel
{
	public SceneLevel_10_library(): base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		ExposeScript("GetCoffeeCup", GetCoffeeCup);
		ExposeScript("GetEvidence", GetEvidence);
		ExposeScript("GetBook", GetBook);
		ExposeScript("TalkCompton", TalkCompton);
		ExposeScript("Credits", Credits);
		ExposeScript("UpdateBubbleCompton", UpdateBubbleCompton);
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
		string sceneName = ManagerGame.instance.GetSceneName();
		string tintOn = Get("10_TintOn");
		// In the four tinted scenes, a missing, empty or "0" flag means the tint is off, so it
		// fades on with duration 2f. A "1" means the previous scene was already tinted, so the
		// tint is applied at 0f without a visible fade. The color is RGB 0.15, 0.15, 0.35 at alpha
		// 0.25.
		if(sceneName == "10_21" || sceneName == "10_16" || sceneName == "10_11" || sceneName == "10_10")
		{
			Color tintColor = new Color(0.15f, 0.15f, 0.35f, 0.25f);
			if(tintOn == null || tintOn.Length <= 0 || tintOn == "0")
			{
				ScriptMenuGame.instance.FadeOnTint(tintColor, 2f);
			}
			else
			{
				ScriptMenuGame.instance.FadeOnTint(tintColor, 0f);
			}
			
			Set("10_TintOn", "1");
		}
		else
		{
			// The tint is faded off only if the flag says it was on. For example, moving from
			// 10_21 to 10_25 finds "1", fades off over 2f and stores "0".
			if(tintOn != null && tintOn.Length > 0 && tintOn == "1")
			{
				ScriptMenuGame.instance.FadeOffTint(2f);
			}
			
			Set("10_TintOn", "0");
		}

		// Once the restricted section is unlocked, conversation C plays on the first entry only.
		// Before that, conversation D plays on the first visit and moves the main quest from
		// SEARCH_LIBRARY_EVIDENCE to ASK_COMPTON_RESTRICTED. Each flag is set only after its
		// conversation finishes.
		if(ManagerGame.instance.GetSceneName() == "10_25")
		{
			if(Get("RestrictedSectionUnlocked") == "1" && Get("EnteredRestrictedSection") != "1")
			{
				yield return StartCoroutine(WaitTransition());
				// Yielding a non-special value waits one frame, so this polls every frame until
				// the player is interactive again after the transition.
				while(ManagerGame.instance.player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
				{
					yield return true;
				}
				yield return StartCoroutine(RunConversation("conv_10_restricted_doorC"));
				Set("EnteredRestrictedSection", "1");
			}
			else if(Get("RestrictedSectionDoorFirst") != "1")
			{
				yield return StartCoroutine(WaitTransition());
				while(ManagerGame.instance.player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
				{
					yield return true;
				}
				yield return StartCoroutine(RunConversation("conv_10_restricted_doorD"));
				Set("RestrictedSectionDoorFirst", "1");
				ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_LIBRARY_EVIDENCE);
				ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED);
			}
		}
		yield return false;
	}

	protected override IEnumerator OnExitLevel()
	{
		// The tint is removed at once. The 10_TintOn flag is not cleared here, so a later entry
		// into a tinted scene while the flag still reads "1" applies the tint at 0f.
		ScriptMenuGame.instance.FadeOffTint(0f);

		yield return false;
	}
	
	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}

	/// <summary>
	/// Nothing happens unless both the CoffeeCup object and its ObjectGameInventory component
	/// exist. Without an active FIND_COMPTON_COFFEE quest, only conversation A plays and nothing is
	/// picked up.
	/// </summary>
	private IEnumerator GetCoffeeCup()
	{
		ObjectGame coffeeCup = GetObjectGame("CoffeeCup");
		ObjectGameInventory inventory = null;
		if(coffeeCup)
		{
			inventory = coffeeCup.GetComponent<ObjectGameInventory>();
		}
		
		if(inventory)
		{
			if(!ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.FIND_COMPTON_COFFEE))
			{
				yield return StartCoroutine(RunConversation("conv_10_get_coffee_cupA"));
			}
			else
			{
				ManagerGame.instance.CutsceneStart();
				yield return StartCoroutine(PlayerGetInventory(inventory));
				// coffeeCount is 0 with no partial mug, 1 for the 25 mug, 2 for the 50 mug and 3
				// for the 75 mug. The mugs are checked from 25 upward, so the lowest held mug
				// wins. Each pickup swaps that mug for the next stage in the chain empty, 25, 50,
				// 75, full. For example, holding COFFEE_MUG_50 gives count 2, which removes the
				// 50, adds the 75 and plays D.
				int coffeeCount = 0;
				if(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.COFFEE_MUG_25))
				{
					coffeeCount = 1;
				}
				else if(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.COFFEE_MUG_50))
				{
					coffeeCount = 2;
				}
				else if(ScriptInventory.HasInventory(ScriptInventory.INVENTORY.COFFEE_MUG_75))
				{
					coffeeCount = 3;
				}

				if(coffeeCount == 0)
				{
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.EMPTY_COFFEE_MUG);
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.COFFEE_MUG_25);
					yield return StartCoroutine(RunConversation("conv_10_get_coffee_cupB"));
				}
				else if(coffeeCount == 1)
				{
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.COFFEE_MUG_25);
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.COFFEE_MUG_50);
					yield return StartCoroutine(RunConversation("conv_10_get_coffee_cupC"));
				}
				else if(coffeeCount == 2)
				{
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.COFFEE_MUG_50);
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.COFFEE_MUG_75);
					yield return StartCoroutine(RunConversation("conv_10_get_coffee_cupD"));
				}
				else
				{
					ScriptInventory.RemoveInventory(ScriptInventory.INVENTORY.COFFEE_MUG_75);
					ScriptInventory.AddInventory(ScriptInventory.INVENTORY.FULL_COFFEE_MUG);
					yield return StartCoroutine(RunConversation("conv_10_get_coffee_cupE"));
				}
				// CutsceneEnd runs only in this branch, matching the CutsceneStart above.
				ManagerGame.instance.CutsceneEnd();
			}
		}
	}

	private IEnumerator GetEvidence()
	{
		// The cutscene starts and ends only when the EvidenceLibrary object exists, so both calls
		// stay paired.
		ObjectGame evidence = GetObjectGame("EvidenceLibrary");
		if(evidence)
		{
			ManagerGame.instance.CutsceneStart();
			yield return StartCoroutine(PlayerGetInventory(evidence.GetComponent<ObjectGameInventory>()));
			yield return StartCoroutine(RunConversation("conv_10_get_evidence"));
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_RESTRICTED_AREA);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_LIBRARY_EVIDENCE);
			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.LEGAL_DOCUMENT, false);
			ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.LEGAL_DOCUMENT);
			ManagerGame.instance.CutsceneEnd();
		}
	}
	private IEnumerator GetBook()
	{
		// The lifeline book is checked first, so it wins if both objects are found. inventory
		// stays null and book_inv stays TOTAL unless the matching optional quest is active.
		// Without that quest, only the B conversation plays and no item is added.
		ObjectGame bookLifeline = GetObjectGame("ThrowMeALifeline");
		ObjectGame bookDog = GetObjectGame("AndThenTheDogJumped");
		ObjectGameInventory inventory = null;
		ScriptInventory.INVENTORY book_inv = ScriptInventory.INVENTORY.TOTAL;
		string inv_string = null;
		if(bookLifeline)
		{
			if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.HAVE_FORTUNE_READ))
			{
				inventory = bookLifeline.GetComponent<ObjectGameInventory>();
				book_inv = ScriptInventory.INVENTORY.FORTUNE_TELLER_BOOK;
				inv_string = "conv_10_get_gypsy_bookA";
			}
			else
			{
				inv_string = "conv_10_get_gypsy_bookB";
			}
		}
		else if(bookDog)
		{
			if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK))
			{
				inventory = bookDog.GetComponent<ObjectGameInventory>();
				book_inv = ScriptInventory.INVENTORY.CHILDRENS_BOOK_1;
				inv_string = "conv_10_get_childrens_bookA";
			}
			else
			{
				inv_string = "conv_10_get_childrens_bookB";
			}
		}

		ManagerGame.instance.CutsceneStart();
		if(inventory)
		{
			yield return StartCoroutine(PlayerGetInventory(inventory));
			ScriptInventory.AddInventory(book_inv);
		}
		yield return StartCoroutine(RunConversation(inv_string));
		ManagerGame.instance.CutsceneEnd();
	}

	private IEnumerator TalkCompton() 
	{
		// Until ASK_COMPTON_RESTRICTED has ever been added, the first talk plays A and later talks
		// play B. The flag is set after each conversation. After that, the first matching check in
		// the order below chooses the line, and post_coffee plays when none match.
		if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED))
		{
			if(Get("TalkedComptonPreRestricted") != "1")
			{
				yield return StartCoroutine(RunConversation("conv_10_compton_pre_restrictedA"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_10_compton_pre_restrictedB"));
			}

			Set("TalkedComptonPreRestricted", "1");
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_restrictedA"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.FIND_COMPTON_COFFEE))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_restrictedB"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GIVE_COMPTON_COFFEE))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_coffee"));
		}
		else if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_return_books"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LATE_BOOKS))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_returning_books"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EARLY_EDITION))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_giving_truth"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK))
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_returning_ruby"));
		}
		else 
		{
			yield return StartCoroutine(RunConversation("conv_10_compton_post_coffee"));
		}
	}

	private IEnumerator Credits()
	{
		// creditsCondition requires both book-return quests to be complete. It is passed with the
		// values 9 and 50.
		bool creditsCondition = ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_LATE_BOOKS) 
			&& ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_EARLY_EDITION);
		yield return StartCoroutine(Credits(9, 50, "conv_10_creditsA", creditsCondition));
	}

	private IEnumerator UpdateBubbleCompton()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble)
		{
			// The checks follow TalkCompton's order. The state is OFF before the restricted quest
			// exists and while coffee is being sought, INCOMPLETE when LATE_FEES has not been
			// added, and COMPLETE for the other active quests. The CONSULT_LIBRARY_PROF check has
			// no counterpart in TalkCompton, where that case plays post_coffee.
			if(!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.ASK_COMPTON_RESTRICTED))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.FIND_COMPTON_COFFEE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GIVE_COMPTON_COFFEE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (!ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.LATE_FEES))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_LATE_BOOKS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_EARLY_EDITION))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RUBYS_LIBRARY_BOOK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.CONSULT_LIBRARY_PROF))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
		}

		yield return false;		
	}
}
