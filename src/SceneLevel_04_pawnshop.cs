/*
 * Scripts the pawnshop: Awake exposes three coroutines by name. TalkHarvey picks Harvey's
 * conversation by walking quest-log checks in a fixed order, and UpdateBubbleHarvey walks the same
 * order to set his bubble to OFF, INCOMPLETE or COMPLETE. The rent step is the only place here
 * that changes quests. Credits forwards to the base Credits overload with a condition built from
 * two optional quests.
 */
using System.Collections;
using UnityEngine;

public class SceneLevel_04_pawnshop : SceneLevel 
{
	protected override void Awake() 
	{
		base.Awake();
		ExposeScript("TalkHarvey", new SceneBase.SceneScriptDelegate(TalkHarvey));
		ExposeScript("Credits", new SceneBase.SceneScriptDelegate(Credits));
		ExposeScript("UpdateBubbleHarvey", new SceneBase.SceneScriptDelegate(UpdateBubbleHarvey));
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
 		yield return false;
	}

	protected override IEnumerator OnResetScene()
	{
		yield return false;
	}
	
	private IEnumerator TalkHarvey()
	{
		if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.HEAD_HOME))
		{ 	
 			// Before HEAD_HOME is complete Harvey turns the player away: A plays once and sets
 			// 04_HarveyNotReady to "1", after which B repeats.
 			if(Get("04_HarveyNotReady") == "0")	
			{
				Set("04_HarveyNotReady", "1");
				yield return StartCoroutine(RunConversation("conv_04_harvey_not_readyA"));
			}
			else
			{
				yield return StartCoroutine(RunConversation("conv_04_harvey_not_readyB"));
			}
 		}
		else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_amuletA"));
			// The mansion search is added before RENT_IS_DUE is completed. RefreshAll then updates
			// every bubble, since completing RENT_IS_DUE moves Ruby, Gran and Harvey past their
			// rent branches.
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTMAIN.SEARCH_CONNELLS_MANSION);
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE);
			ObjectGameBubble.RefreshAll();
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP))
		{
			yield return StartCoroutine(RunConversation("conv_04_wardrobe"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RUG_UP))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_scarf"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_raid_mansion"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_STATUES_HARVEY))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_raided_mansion"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_give_gems"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_raid_treasury"));
		}
		else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_TREASURY_TREASURE))
		{
			yield return StartCoroutine(RunConversation("conv_04_harvey_raided_treasury"));
		}
		else
		{
			// With no matching quest, the intro conversation plays.
			yield return StartCoroutine(RunConversation("conv_04_harvey_intro"));
		}
	}

	private IEnumerator Credits()
	{
		// This is true only when both RETURN_GEMS_HARVEY and RUG_UP are complete.
		bool creditsCondition = (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY) && ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RUG_UP));
		yield return StartCoroutine(Credits(3,1,"conv_04_creditsA", creditsCondition));
	}

	private IEnumerator UpdateBubbleHarvey()
	{
		ObjectGameBubble bubble = GetBubbleCaller();
		if(bubble)
		{
			// This mirrors TalkHarvey: OFF before HEAD_HOME, INCOMPLETE while the amulet talk is
			// still due, then one state per active quest.
			if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.HEAD_HOME))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
			}
			else if(!ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTMAIN.RENT_IS_DUE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTMAIN.BUY_WARDROBE_PAWN_SHOP))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RUG_UP))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.SEE_HARVEY_AGAIN))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_STATUES_HARVEY))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_GEMS_HARVEY))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.INCOMPLETE);
			}
			else if(ScriptQuestlog.QuestActive(ScriptQuestlog.QUESTOPTIONAL.RETURN_TREASURY_TREASURE))
			{
				bubble.ChangeState((int)ObjectGameBubble.STATE.COMPLETE);
			}
			else
				bubble.ChangeState((int)ObjectGameBubble.STATE.OFF);
		}
		// A single yield, so this runs as a coroutine like the other exposed scripts.
		yield return false;
	}
	
}
