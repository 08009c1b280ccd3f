/*
 * Runs the scripted interactions of the museum level. Awake hands five coroutines to ExposeScript
 * under string keys. When run, each one plays conversations and then updates the quest log,
 * inventory and evidence through the static ScriptQuestlog, ScriptInventory and ScriptEvidence
 * classes. TalkMan and UpdateBubbleMan check the same scene flag and optional quests in the same
 * order, so in non-wolf form the man's bubble state follows the conversation he will give next.
 * Entering or resetting the scene does nothing beyond a single yield.
 */
using UnityEngine;
using System.Collections;

public class SceneLevel_09_museum : SceneLevel 
{
	public SceneLevel_09_museum(): base()
	{
	}

	protected override void Awake()
	{
		base.Awake();

		// Each string key is paired with the coroutine of the same name. ExposeScript receives the
		// key, not the method name, so renaming a method alone leaves the key unchanged.
		ExposeScript("GetEvidence", GetEvidence);
		ExposeScript("Credits", Credits);
		ExposeScript("TalkMan", TalkMan);
		ExposeScript("LootSafe_09_18", LootSafe_09_18);
		ExposeScript("UpdateBubbleMan", UpdateBubbleMan);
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
		// Yielding one value and falling off the end makes the coroutine finish after a single
		// step.
		yield return false;
	}

	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}

	private IEnumerator GetEvidence()
	{
		// If no EvidenceMuseum object is found, Unity's null check fails and no quest, inventory
		// or evidence changes happen. Quest updates wait until the nested pickup and conversation
		// coroutines have finished.
		ObjectGame evidence = GetObjectGame("EvidenceMuseum");
		if(evidence)
		{
			yield return StartCoroutine(PlayerGetInventory(evidence.GetComponent<ObjectGameInventory>()));
			yield return StartCoroutine(RunConversation("conv_09_get_evidence"));
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_MUSEUM_EVIDENCE);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_MUSEUM_EVIDENCE);
			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.SINFUL_PHOTO, false);
			ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.SINFUL_PHOTO);
		}
	}

	private IEnumerator Credits()
	{
		// creditsCondition is true only when both optional quests are complete. It is passed with
		// the conversation key and the values 8 and 50 to the base Credits overload.
		bool creditsCondition = ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD) 
			&& ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.CHAIN_GANG);
		yield return StartCoroutine(Credits(8, 50, "conv_09_creditsA", creditsCondition));
	}

	private IEnumerator TalkMan()
	{		
		// Wolf form keeps its own counter in TalkManWolf. "0" plays A and stores "1", "1" plays B
		// and stores "2", and "2" plays C on every later talk because the value is no longer
		// advanced. Any other value plays nothing. The flag is written before its conversation
		// runs.
		if(ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{	// werewolf lines
			if(Get("TalkManWolf") == "0")
			{
				Set ("TalkManWolf", "1");
				yield return StartCoroutine(RunConversation("conv_09_man_A_w"));
			}
			else if(Get("TalkManWolf") == "1")
			{
				Set("TalkManWolf", "2");
				yield return StartCoroutine(RunConversation("conv_09_man_B_w"));
			}
			else if(Get("TalkManWolf") == "2")
			{
				yield return StartCoroutine(RunConversation("conv_09_man_C_w"));
			}
		}
		else if(Get("09_TalkManFirst") == "0")
		{
			Set("09_TalkManFirst", "1");
			yield return StartCoroutine(RunConversation("conv_09_man_intro"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHAIN_GANG))
		{
			yield return StartCoroutine(RunConversation("conv_09_man_chain"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK))
		{
			yield return StartCoroutine(RunConversation("conv_09_man_gotcharm"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD))
		{
			yield return StartCoroutine(RunConversation("conv_09_man_gotbadge"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHEER_MUSEUM_GUARD))
		{
			yield return StartCoroutine(RunConversation("conv_09_man_badgehint"));
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_09_manA"));
		}
	}
	
	private IEnumerator LootSafe_09_18()
	{
		ObjectPlayer player = ManagerGame.instance.player;

		// The cutscene is started and the player put in cutscene mode before the conversation.
		// Afterwards they are undone in reverse order, and the quest, receipt and evidence are
		// granted only once the conversation ends.
		ManagerGame.instance.CutsceneStart();
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		yield return StartCoroutine(RunConversation("conv_09_18_loot_safe"));
		ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_EXTRA_EVIDENCE_2);
		ScriptInventory.AddInventory(ScriptInventory.INVENTORY.RECEIPT, false);
		ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.RECIEPT);
		player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		ManagerGame.instance.CutsceneEnd();

		yield return false;
	}
	
	/// <summary>
	/// Order must match TalkMan's non-wolf branches. CHEER_MUSEUM_GUARD has no branch here and
	/// falls to OFF, and wolf form is not checked.
	/// </summary>
	private IEnumerator UpdateBubbleMan()
	{
		// When GetBubbleCaller gives no bubble, the coroutine only yields.
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble)
		{
			// Before the first talk the state is INCOMPLETE, any of the three checked quests gives
			// COMPLETE, and anything else gives OFF.
			if(Get("09_TalkManFirst") == "0")
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHAIN_GANG))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GUARDS_LUCK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_BADGE_GUARD))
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
