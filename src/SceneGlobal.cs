/*
 * Scene script that registers itself with ScriptMain as the global one and exposes five lifecycle
 * hooks by name. Only OnEnterScene does any work: it plays a conversation once a quest condition
 * holds.
 */
using UnityEngine;
using System.Collections;

public class SceneGlobal : SceneBase
{
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();

        ScriptMain.instance.SetGlobalScript(this);

        // Hooks are exposed under fixed names so RunScript can start them; subclasses override the
        // virtual methods while the names stay the same.
        ExposeScript("OnEnterLevel", OnEnterLevel);
        ExposeScript("OnEnterScene", OnEnterScene);
        ExposeScript("OnExitLevel", OnExitLevel);
        ExposeScript("OnExitScene", OnExitScene);
        ExposeScript("OnResetScene", OnResetScene);
	}

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
	}

    protected override void FixedUpdate()
	{
		base.FixedUpdate();
    }

    public override void OnLoad()
	{
		base.OnLoad();
	}
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected virtual IEnumerator OnEnterLevel()
    {
        yield return false;
    }
    protected virtual IEnumerator OnEnterScene()
    {
        print("EnterScene Global");

        // Fires only when the statue quest is complete, the follow-up quest is not yet added and
        // the flag is unset, which Get reports as "0".
        if (ScriptQuestlog.QuestComplete(ScriptQuestlog.QUESTOPTIONAL.RETURN_STATUES_HARVEY)
            && !ScriptQuestlog.QuestAdded(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB)
            && Get("HarveyTreasuryMessage") == "0")
        {
            ObjectPlayer player = ManagerGame.instance.player;

            // a frame delay so level can finish loading before playing
            int frameCount = 0;

            yield return StartCoroutine(WaitTransition());

            // Counts only frames where the player is interactive and the game is unpaused, so at
            // least 50 such frames pass after the transition; paused or cutscene frames still
            // yield but add nothing.
            while (frameCount < 50)
            {
                if (player.GetMode() == ObjectPlayer.MODE.INTERACTIVE
                    && !ScriptMain.instance.IsPaused())
                    frameCount++;

                yield return true;
            }

            ScriptMain.instance.managerAudio.PlayAudio("sfx_walkie_talkie_use_hint");
            yield return StartCoroutine(RunConversation("conv_harvey_treasury_message"));
            // Adding the quest and setting the flag to "1" make the condition false afterwards, so
            // the message plays once.
            ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.ASK_HARVEY_ABOUT_JOB);
            Set("HarveyTreasuryMessage", "1");
        }

        yield return false;
    }
    protected virtual IEnumerator OnExitLevel()
    {
        yield return false;
    }
	
	protected virtual IEnumerator OnExitScene()
    {
        yield return false;
    }

    protected virtual IEnumerator OnResetScene()
    {
        yield return false;
    }
}
