/*
 * Base for scene scripts. Subclasses register named coroutine methods with ExposeScript, and
 * RunScript looks one up by name and runs it as a coroutine. Once the script ends, it finishes the
 * calling object's running action. It also offers helpers for reading and writing ScriptMain
 * values, waiting out level transitions and pauses, and running a conversation with the player
 * held in cutscene mode.
 */
using UnityEngine;
using System.Collections;

public class SceneBase : MonoBehaviour
{
    /// <summary>
    /// Set on every RunScript call, even when the name is unknown, and overwritten by the next
    /// call.
    /// </summary>
    protected GameObject caller = null;

    //Stores all of the scripts used by the scene.
	protected Hashtable sceneScripts = new Hashtable();

    /// <summary>
    /// Signature of every exposed script: a parameterless coroutine method.
    /// </summary>
    protected delegate IEnumerator SceneScriptDelegate();

	protected virtual void Awake()
	{
    }

	// Use this for initialization
	protected virtual void Start()
	{
    }

    protected virtual void FixedUpdate()
	{
    }


    public virtual void OnLoad()
	{
		
	}
    
    public virtual void OnDestroy()
	{
        
    }
    
    //Runs a script, returns true if the script exists, false if not.
	public bool RunScript(string scriptName)
	{
        return RunScript(null, scriptName);
	}

    /// <summary>
    /// Returns false without starting anything when the name was never exposed; string keys match
    /// case-sensitively.
    /// </summary>
    public bool RunScript(GameObject scriptCaller, string scriptName)
    {
        caller = scriptCaller;

        if (sceneScripts.Contains(scriptName))
        {
            StartCoroutine(RunScriptRoutine(scriptCaller, scriptName));

            return true;
        }

        return false;
    }

    IEnumerator RunScriptRoutine(GameObject scriptCaller, string scriptName)
    {
        //This is where the script actually runs.
        yield return StartCoroutine(((SceneScriptDelegate)sceneScripts[scriptName])());

        // After the script finishes, a still-running ActionBase on the caller is finished, so an
        // action that triggered a script ends when the script does.
        if (scriptCaller != null)
        {
            ActionBase actionBase = scriptCaller.GetComponent<ActionBase>();

            if (actionBase != null && actionBase.ActionRunning())
            {
                actionBase.FinishAction();
            }
        }
    }
    // exposes a script as global
    protected void ExposeScript(string scriptName, SceneScriptDelegate scriptFunction)
    {
        // Indexer assignment replaces an earlier script of the same name instead of throwing.
        sceneScripts[scriptName] = scriptFunction;
    }

    // instance helpers
    protected void Set(string ID, string value)
    {
        ScriptMain.instance.Set(ID, value);
    }
    /// <summary>
    /// Returns "0" when the value is null or empty, so unset flags read as "0".
    /// </summary>
    protected string Get(string ID)
    {
        string value = ScriptMain.instance.Get(ID);

        if (value != null && value.Length > 0)
            return value;

        return "0";
    }

    /// <summary>
    /// Yields each frame while a ManagerGame exists and is transitioning or paused; with no
    /// ManagerGame it ends at once.
    /// </summary>
    protected IEnumerator WaitTransition()
    {
        // wait until the level is ready
        while (ManagerGame.instance 
               && (ManagerGame.instance.IsTransitioning()
                   || ManagerGame.instance.GetMode() == ManagerGame.MODE.PAUSED))
            yield return true;

        yield return false;
    }

    protected IEnumerator RunConversation(string stringID)
    {
        yield return StartCoroutine(RunConversation(stringID, false));
    }
    /// <summary>
    /// Picks name overrides by player form: a human with NoAmulet set to "1" passes the pair LUCAS,
    /// LUCASNOAMULET; any other form passes LUCAS, WOLFLUCAS; otherwise none are passed.
    /// </summary>
    protected IEnumerator RunConversation(string stringID, bool cutscene)
    {
        string[] nameOverride = null;

        ObjectPlayer player = ManagerGame.instance.player;
		
        if(player.GetForm() == PLAYER_FORM.HUMAN)
        {
			
            string noAmulet = ScriptMain.instance.Get("NoAmulet");
			
            if(noAmulet != null && noAmulet.Length > 0 && noAmulet == "1")
			{
				nameOverride = new string[]{"LUCAS", "LUCASNOAMULET"};
			
            }
		}
		else
	    {
            nameOverride = new string[]{"LUCAS", "WOLFLUCAS"};
        }
			
        // Saves the game and raises the cutscene count before locking the player, then polls
        // conversationRunning once per frame until it clears.
        ScriptMain.instance.SaveGame();
        
        ScriptMain.instance.IncrementCutsceneCount();
        
        player.SetMode(ObjectPlayer.MODE.CUTSCENE);
        
        ScriptMenuGame.instance.StartConversation(stringID, nameOverride);
        
        while(ScriptMenuGame.instance.conversationRunning)
        {
            yield return true;
        }
        
        ScriptMain.instance.DecrementCutsceneCount();
                
        // With cutscene true the player stays in CUTSCENE mode so a longer cutscene can continue;
        // the cutscene count is lowered either way.
        if(!cutscene)
        {
            player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
        }
        
        yield return false;
    }
}
