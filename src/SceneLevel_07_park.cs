/*
 * Runs the scripted events of a park level. Awake registers each private coroutine under a string
 * key through ExposeScript. OnEnterScene branches on the current scene name ("07_13" or "07_04"),
 * shows or hides objects based on quest state and the "PostGame" flag, and for 07_13 starts
 * UpdateStrump. The pickup coroutines share one order: start the cutscene, wait for or force the
 * player mode, hide the object, run a conversation, update the quest log, inventory and evidence,
 * then end the cutscene. One-time events are gated by flags stored as the strings "0" and "1"
 * through Get and Set.
 */
using System.Collections;
using UnityEngine;

public class SceneLevel_07_park : SceneLevel
{
	protected override void Awake()
	{
		base.Awake();
		ExposeScript("GetEvidence", GetEvidence);
		ExposeScript("GetPocketWatch", GetPocketWatch);
		ExposeScript("GetWolfDoll", GetWolfDoll);
		ExposeScript("GetStrumpProfile", GetStrumpProfile);
		ExposeScript("Credits", Credits);
		ExposeScript("TalkTriplets", TalkTriplets);
		ExposeScript("UpdateBubbleTriplets", UpdateBubbleTriplets);
		ExposeScript("UpdateBubbleStrump", UpdateBubbleStrump);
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
		// Only two scene names are handled. Any other scene leaves every object as it is and just
		// yields once.
		if (ManagerGame.instance.GetSceneName() == "07_13")
		{
			ObjectGame watch = GetObjectGame("PocketWatch");
			// Once GetPocketWatch completes this quest, the check fails, so later entries no
			// longer switch the watch on.
			if (watch && ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_GYPSY_LOST_WATCH))
			{
				watch.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.ON);
			}
			// The flag is compared to "0" exactly, so any other value, including "1", skips hiding
			// the mound and moonlight.
			if (Get("PostGame") == "0")
			{
				ObjectGame dirtmound = GetObjectGame("ObjectGameDirtMound");
				ObjectGame moonlight = GetObjectGame("ObjectGameMoonlight");
				if (dirtmound)
				{
					dirtmound.GetComponent<ObjectGameDirtMound>().ChangeState((int)ObjectGameDirtMound.STATE.OFF);
				}
				if (moonlight)
				{
					moonlight.GetComponent<ObjectGameMoonlight>().ChangeState((int)ObjectGameMoonlight.STATE.INACTIVE);
				}
			}
			// The coroutine is started rather than yielded, so OnEnterScene returns without
			// waiting for Strump's conversation.
			StartCoroutine(UpdateStrump());
		}
		else if (ManagerGame.instance.GetSceneName() == "07_04")
		{
			ObjectGame doll = GetObjectGame("WolfDoll");
			if (doll && ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST))
			{
				doll.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.ON);
			}
		}

		yield return false;
	}
	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}

	private IEnumerator UpdateStrump()
	{
		// The flag is set before any yield, so it is already recorded if the scene is entered
		// again before the conversation runs.
		if (Get("TalkedStrumpPark") != "1")
		{
			Set("TalkedStrumpPark", "1");

			yield return StartCoroutine(WaitTransition());

			// In Unity, yielding true resumes on the next frame, so this polls once per frame
			// until the player is interactive.
			while (ManagerGame.instance.player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
			{
				yield return true;
			}
			yield return StartCoroutine(RunConversation("conv_07_13_strump"));
		}
		else if (Get("PostGame") == "1")
		{
			// Reached only on visits after the first. Even with PostGame set to "1", the very
			// first visit plays the normal Strump conversation and leaves the van and Strump in
			// place.
			ObjectTile van = GetObjectTile("ObjectTileVan");
			ObjectNPC strump = GetObjectNPC("ObjectNPC");
			if (van)
			{
				// The van tile's parent is sent to limbo, so the whole object containing the tile
				// is removed, not just the tile.
				ObjectBase.SendToLimbo(van.transform.parent.gameObject);
			}
			if (strump)
			{
				ObjectBase.SendToLimbo(strump.gameObject);
			}
			// Limbo runs on every post-game visit, but the farewell conversation plays only once
			// because of this flag.
			if (Get("ParkStrumpGone") != "1")
			{
				Set("ParkStrumpGone", "1");
				yield return StartCoroutine(WaitTransition());

				while (ManagerGame.instance.player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
				{
					yield return true;
				}
				yield return StartCoroutine(RunConversation("conv_07_13_strump_gone"));
			}
		}
		yield return false;
	}
	private IEnumerator GetEvidence()
	{
		ObjectGame evidence = GetObjectGame("EvidencePark");
		// Completing SEARCH_PARK_EVIDENCE below makes this guard fail afterwards, so the pickup
		// happens at most once.
		if (evidence && !ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE))
		{
			ManagerGame.instance.CutsceneStart();

			ObjectPlayer player = ManagerGame.instance.player;

			// Unlike the watch and doll pickups, this does not force CUTSCENE mode. It waits until
			// the player is interactive before hiding the item.
			while (player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
			{
				yield return true;
			}
			evidence.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.OFF);
			yield return StartCoroutine(RunConversation("conv_07_get_evidence"));

			// Quest and inventory updates run only after the conversation coroutine has finished.
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.SEARCH_PARK_EVIDENCE);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.RETURN_PARK_EVIDENCE);
			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.BANK_STATEMENT, false);
			ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.BANK_STATEMENT);

			ManagerGame.instance.CutsceneEnd();
		}
	}
	private IEnumerator GetPocketWatch()
	{
		ObjectGame watch = GetObjectGame("PocketWatch");
		if (watch && ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_GYPSY_LOST_WATCH))
		{
			ManagerGame.instance.CutsceneStart();

			ObjectPlayer player = ManagerGame.instance.player;
			// The mode is forced directly instead of waited for. It is set back to INTERACTIVE
			// before CutsceneEnd.
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);

			watch.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.OFF);
			yield return StartCoroutine(RunConversation("conv_07_get_watch"));

			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.FIND_GYPSY_LOST_WATCH);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_WATCH);
			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.POCKET_WATCH);

			player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
			ManagerGame.instance.CutsceneEnd();
		}
	}
	private IEnumerator GetWolfDoll()
	{
		ObjectGame doll = GetObjectGame("WolfDoll");
		if (doll && ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST))
		{
			ManagerGame.instance.CutsceneStart();

			ObjectPlayer player = ManagerGame.instance.player;
			player.SetMode(ObjectPlayer.MODE.CUTSCENE);

			doll.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.OFF);
			yield return StartCoroutine(RunConversation("conv_07_get_doll"));

			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.LITTLE_DOLL_LOST);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_LOST_DOLL);
			ScriptInventory.AddInventory(ScriptInventory.INVENTORY.PLUSH_TOY);

			player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
			ManagerGame.instance.CutsceneEnd();
		}
	}
	private IEnumerator GetStrumpProfile()
	{
		ObjectGame evidence = GetObjectGame("EvidenceStrump");
		if (evidence && Get("PostGame") == "1" && !ScriptEvidence.HasEvidence(ScriptEvidence.EVIDENCE.ROGER_STRUMP))
		{
			ManagerGame.instance.CutsceneStart();

			ObjectPlayer player = ManagerGame.instance.player;

			// The evidence is recorded before any yield, so the HasEvidence guard blocks a second
			// run even if this coroutine is interrupted during the wait.
			ScriptEvidence.SetEvidence(ScriptEvidence.EVIDENCE.ROGER_STRUMP);

			while (player.GetMode() != ObjectPlayer.MODE.INTERACTIVE)
			{
				yield return true;
			}
			evidence.GetComponent<ObjectGameInventory>().ChangeState((int)ObjectGameInventory.STATE.OFF);
			yield return StartCoroutine(RunConversation("conv_07_get_strump_profile"));

			ManagerGame.instance.CutsceneEnd();
		}
	}
	private IEnumerator Credits()
	{
		// The flag is true only when both optional quests are complete. It is passed on to the
		// base Credits coroutine with the conversation key.
		bool creditsCondition = ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_STORYBOOK)
			&& ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.CHEERFUL_FLOWERS);
		yield return StartCoroutine(Credits(6, 50, "conv_07_creditsA", creditsCondition));
	}
	private IEnumerator TalkTriplets()
	{
		// Wolf form is checked first, so wolf dialogue overrides every quest branch. If
		// TalkTripletsWolf is neither "0" nor "1", nothing plays.
		if (ManagerGame.instance.player.GetForm() == PLAYER_FORM.WOLF)
		{
			if (Get("TalkTripletsWolf") == "0")
			{
				Set("TalkTripletsWolf", "1");
				yield return StartCoroutine(RunConversation("conv_07_tripletsA_w"));
			}
			else if (Get("TalkTripletsWolf") == "1")
			{
				yield return StartCoroutine(RunConversation("conv_07_tripletsB_w"));
			}
		}
		else if (Get("07_FirstTalkTriplets") == "0")
		{
			// The intro plays once in human form, before any quest-specific dialogue.
			Set("07_FirstTalkTriplets", "1");
			yield return StartCoroutine(RunConversation("conv_07_triplets_intro"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE)
			&& !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK))
		{
			// Branches are tried in order. For example, with FIND_GRIMS_BADGE active and
			// GIVE_GIRL_A_STORYBOOK never added, badge dialogue plays even if CHEERFUL_FLOWERS is
			// also active.
			yield return StartCoroutine(RunConversation("conv_07_triplets_badge"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHEERFUL_FLOWERS))
		{
			yield return StartCoroutine(RunConversation("conv_07_triplets_flowers"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_STORYBOOK))
		{
			yield return StartCoroutine(RunConversation("conv_07_triplets_bookgive"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS))
		{
			yield return StartCoroutine(RunConversation("conv_07_triplets_mittens"));
		}
		else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK))
		{
			// Reached only when GIVE_GIRL_A_STORYBOOK is active and none of the earlier quest
			// checks matched.
			yield return StartCoroutine(RunConversation("conv_07_triplets_badgehint"));
		}
		else
		{
			yield return StartCoroutine(RunConversation("conv_07_tripletsA"));
		}
	}
	private IEnumerator UpdateBubbleTriplets()
	{
		// The bubble follows TalkTriplets' branch order without the intro and hint cases: the
		// badge case gives INCOMPLETE, the flowers, storybook-return and gifts quests give
		// COMPLETE, and everything else gives OFF. So a lone active GIVE_GIRL_A_STORYBOOK shows no
		// bubble.
		ObjectGameBubble bubble = GetBubbleCaller();
		// With no calling bubble, the coroutine does nothing and yields once.
		if (bubble)
		{
			if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.FIND_GRIMS_BADGE)
				&& !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.GIVE_GIRL_A_STORYBOOK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.CHEERFUL_FLOWERS))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_STORYBOOK))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.GRANDMAS_GIFTS))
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
	private IEnumerator UpdateBubbleStrump()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if (bubble)
		{
			// After PostGame the bubble is always OFF. Before it, the bubble is COMPLETE only
			// while GIVE_EVIDENCE_TO_STRUMP is active.
			if (Get("PostGame") != "1")
			{
				if (ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.GIVE_EVIDENCE_TO_STRUMP))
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
		yield return false;
	}
}
