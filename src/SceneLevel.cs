/*
 * Base level script over SceneBase. On Awake it registers itself with ScriptMain and exposes the
 * level and scene lifecycle coroutines, plus a warp, under string names; the lifecycle coroutines
 * here yield once and do nothing, so subclasses override them. It also provides lookups that find
 * scene objects by tag and then by exact name, coroutines that wait on NPC or player state, and
 * coroutines that run conversations before sending the player to another level through
 * ManagerGame. State is shared through the Get/Set value store and ManagerGame.instance.player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneLevel : SceneBase {

	public SceneLevel(){
		// empty
	}
	
	// Use this for initialization
	override protected void Awake () {
		base.Awake();
		ScriptMain.instance.SetLevelScript(this);
		// Each delegate binds a virtual method, so a subclass override is what runs under the
		// exposed name; subclasses expose their own names after calling base.Awake.
		ExposeScript("OnEnterLevel", new SceneScriptDelegate(OnEnterLevel));
		ExposeScript("OnEnterScene", new SceneScriptDelegate(OnEnterScene));
		ExposeScript("OnExitLevel", new SceneScriptDelegate(OnExitLevel));
		ExposeScript("OnExitScene", new SceneScriptDelegate(OnExitScene));
		ExposeScript("OnResetScene", new SceneScriptDelegate(OnResetScene));
		ExposeScript("GotoWarpLevel", new SceneScriptDelegate(GotoWarpLevel));
	}
	
	// Use this for initialization
	override protected void Start () {
		base.Start();
	}
	
	override protected void FixedUpdate () {
		base.FixedUpdate();
	}

	public override void OnLoad(){

	}

	public override void OnDestroy(){

	}

	/// <summary>
	/// The default hooks yield false once and end.
	/// </summary>
	virtual protected IEnumerator OnEnterLevel(){
		yield return false;
	}
	
	virtual protected IEnumerator OnEnterScene(){
		yield return false;
	}
	
	virtual protected IEnumerator OnExitLevel(){
		yield return false;
	}
	
	virtual protected IEnumerator OnExitScene(){
		yield return false;
	}
	
	virtual protected IEnumerator OnResetScene(){
		yield return false;
	}

	/// <summary>
	/// Yields true once per frame while the NPC is still walking to its point, then yields false;
	/// callers use it with yield return StartCoroutine so they resume after the walk.
	/// </summary>
	protected IEnumerator WaitWalkTo(ObjectNPC NPC){
		while(NPC.WalkingToPoint()){
			yield return true;
		}
		yield return false;
	}
	
	/// <summary>
	/// Linear search over every object with the tag. The first exact name match wins, so with
	/// duplicate names the result depends on Unity's listing order. No match returns null, and a
	/// match without the component gives GetComponent's null. The other Get lookups below work the
	/// same way with their own tag and component.
	/// </summary>
	protected ObjectGame GetObjectGame(string name){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("ObjectGame");
		foreach(GameObject obj in objs){
			if(obj.name == name){
				return obj.GetComponent<ObjectGame>();
			}
		}
		return null;
	}
	
	protected ParticleEmitter GetParticleEffect(string name){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("ParticleEffect");
		foreach(GameObject obj in objs){
			if(obj.name == name){
				return obj.GetComponent<ParticleEmitter>();
			}
		}
		return null;
	}
	
	/// <summary>
	/// Clones a named template emitter and parents the clone beside the template; returns null when
	/// no template is found.
	/// </summary>
	protected ParticleEmitter SpawnParticleEffect(string name, Vector3 position){
		ParticleEmitter effect = GetParticleEffect(name);
		if(effect){
			ParticleEmitter instance = (ParticleEmitter)Object.Instantiate(effect);
			instance.transform.parent = effect.transform.parent;
			// Only x and y are taken from the caller; z comes from the clone, e.g. position (4, 2,
			// 0) with a clone at z = -1 places it at (4, 2, -1).
			position.z = instance.transform.position.z;
			instance.transform.position = position;
			return instance;
		}
		return null;
	}
	
	protected ObjectTile GetObjectTile(string name){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("ObjectTile");
		foreach(GameObject obj in objs){
			if(obj.name == name){
				return obj.GetComponent<ObjectTile>();
			}
		}
		return null;
	}
	
	protected ObjectNPC GetObjectNPC(string name){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("ObjectNPC");
		foreach(GameObject obj in objs){
			if(obj.name == name){
				return obj.GetComponent<ObjectNPC>();
			}
		}
		return null;
	}

	protected Waypoint GetWaypoint(string name){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Waypoint");
		foreach(GameObject obj in objs){
			if(obj.name == name){
				return obj.GetComponent<Waypoint>();
			}
		}
		return null;
	}

	protected ActionBase GetAction(string name){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Action");
		foreach(GameObject obj in objs){
			if(obj.name == name){
				return obj.GetComponent<ActionBase>();
			}
		}
		return null;
	}	

	/// <summary>
	/// Returns null when there is no caller or the caller has no ObjectGameBubble component.
	/// </summary>
	protected ObjectGameBubble GetBubbleCaller(){
		ObjectGameBubble bubble = null;
		if(caller != null){
			bubble = caller.GetComponent<ObjectGameBubble>();
		}
		return bubble;
	}

	/// <summary>
	/// Drops the player out of the walk state so the fight starts from state 0;
	/// interactive mode is only restored if no scripted walk is in progress.
	/// </summary>
	protected void BossFightBegin(){
		ObjectPlayer player = ManagerGame.instance.player;
		if(player){
			if(player.GetCurrentState() == (int)PLAYER_STATE.WALK){
				player.ChangeState((int)PLAYER_STATE.STAND);
				if(!player.WalkingToPoint()){
					player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
				}
			}
		}
	}
	
	protected void BossFightEnd(){
	}

	/// <summary>
	/// Waits through the pickup animation, then turns the item OFF (taken) and waits while
	/// the player finishes the pickup. A null inventory skips the OFF step, and the player
	/// is assumed to exist.
	/// </summary>
	public IEnumerator PlayerGetInventory(ObjectGameInventory inventory){
		ObjectPlayer player = ManagerGame.instance.player;
		player.ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
		while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_SHORT_BEGIN){
			yield return true;
		}

		if(inventory){
			inventory.ChangeState((int)ObjectGameInventory.STATE.OFF);
		}
		
		// If the player has already left INTERACT_SHORT_END by this point, the loop does not wait
		// at all.
		while(player.GetCurrentState() == (int)PLAYER_STATE.INTERACT_SHORT_END){
			yield return true;
		}
	}

	/// <summary>
	/// Waits out any cutscene walk and plays the conversation only when the flag is true. Then it
	/// locks the player in cutscene mode and asks ManagerGame for the next level.
	/// </summary>
	public IEnumerator Credits(int nextLevel, int nextRoom, string optionalString, bool stringCondition){
		ObjectPlayer player = ManagerGame.instance.player;

		while(player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE){
				yield return true;
		}
		if(stringCondition){
			yield return StartCoroutine(RunConversation(optionalString));
		}

		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		// The level is passed one lower than given, e.g. Credits(2, 50, ...) calls
		// GotoNextLevel(1, 50).
		ManagerGame.instance.GotoNextLevel(nextLevel-1, nextRoom);
		yield return false;
	}

	/// <summary>
	/// Same as the one-conversation form, but with two conversations. Each is gated by its own flag
	/// and they play in order.
	/// </summary>
	public IEnumerator Credits(int nextLevel, int nextRoom, string optionalString1, string optionalString2, bool stringCondition1, bool stringCondition2){
		ObjectPlayer player = ManagerGame.instance.player;

		while(player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE){
				yield return true;
		}
		if(stringCondition1){
			yield return StartCoroutine(RunConversation(optionalString1));
		}
		if(stringCondition2){
			yield return StartCoroutine(RunConversation(optionalString2));
		}

		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		ManagerGame.instance.GotoNextLevel(nextLevel-1, nextRoom);
		yield return false;
	}

	/// <summary>
	/// Marks this person as signed, then counts only the four fixed names. A name outside them is
	/// stored but never counted. E.g. with Jane and Rena already signed, signing Gran gives 3 and
	/// nothing more happens; the fourth signature completes the quest and adds the return quest.
	/// </summary>
	public IEnumerator CensusTaker(string person){
		int numSignatures = 0;
		Set("CensusSigned_"+person, "1");

		numSignatures += Get("CensusSigned_Jane") == "1" ? 1 : 0;
		numSignatures += Get("CensusSigned_Rena") == "1" ? 1 : 0;
		numSignatures += Get("CensusSigned_Gran") == "1" ? 1 : 0;
		numSignatures += Get("CensusSigned_Judy") == "1" ? 1 : 0;

		if(numSignatures == 4){
			yield return StartCoroutine(RunConversation("conv_census_taker_quest_complete"));
			ScriptQuestlog.CompleteQuest(ScriptQuestlog.QUESTOPTIONAL.CENSUS_TAKER);
			ScriptQuestlog.AddQuest(ScriptQuestlog.QUESTOPTIONAL.RETURN_CENSUS_FORM);
		}
	}

	/// <summary>
	/// Records level 1, room 1 as current, then requests GotoNextLevel(13, 1) once any cutscene
	/// walk has ended.
	/// </summary>
	private IEnumerator GotoWarpLevel(){
		ObjectPlayer player = ManagerGame.instance.player;
		while(player.GetMode() == ObjectPlayer.MODE.WALKTO_CUTSCENE){
			yield return true;
		}
		player.SetMode(ObjectPlayer.MODE.CUTSCENE);
		ScriptMain.instance.SetCurrentLevel(1);
		ScriptMain.instance.SetCurrentRoom(1);
		ManagerGame.instance.GotoNextLevel(13, 1);
	}
}
