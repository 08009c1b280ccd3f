using UnityEngine;
using System.Collections;

/// <summary>
/// Safe or vault that opens, gives loot once and stores its looted flag as a script variable keyed
/// by lootItem.
/// </summary>
public class ObjectGameSafe : ObjectGame
{
	// public/private field
	public STATE currentState = STATE.CLOSED;
		public ParticleEmitter openParticle;
		/// <summary>
		/// Script variable holding the running count of opened safes as a decimal string; vaults
		/// never add to it.
		/// </summary>
		public static string SAFES_CRACKED_VARIABLE = "SafesCracked";
	public DIRECTION direction;
	/// <summary>
	/// lootItem is also the prefix of the looted key, so two safes with the same lootItem share one
	/// looted flag.
	/// </summary>
	public string lootItem = "TODO!";
	public int treasureAmount = 20;
	public bool looted;
	public TYPE type;
	public bool triggerRoomCompleteOnLoot;
	public string lootScript;
	
	// -------------------------------------------------------------------
	// OnAwake()
	// -------------------------------------------------------------------
	protected override void Awake()
	{
		// call base class function
		base.Awake();

		// do we need to change state based upon script setting?
		string stateString = ScriptMain.instance.Get(lootItem + "_LOOTED");
		// A missing or empty variable leaves the safe in its inspector state; only the exact value
		// "1" opens it.
		if(stateString != null && stateString.Length > 0)
		{
			if(stateString == "1")
			{
				looted = true;
				// Already looted safes start open so the player can't loot them twice after a
				// reload.
				ChangeState(STATE.OPEN);
			}
		}
		
		// we are a vault that can't be pushed
		if(type == TYPE.VAULT)
		{
			// Vaults stay in place and block movement regardless of prefab settings.
			pushable = false;
			pullable = false;
			blocking = true;
		}
	}
	
	// -------------------------------------------------------------------
	// Start(), initializes variables
	// -------------------------------------------------------------------
	protected override void Start()
	{
		// call base class function
		base.Start();
	}
	
	// -------------------------------------------------------------------
	// FixedUpdate(), it's all about the sprite state
	// -------------------------------------------------------------------
	void FixedUpdate()
	{
		UpdateState();
	}
	
	// -------------------------------------------------------------------
	// GetCurrentState()
	// -------------------------------------------------------------------
	public override int GetCurrentState()
	{
		return (int)currentState;
	}
	
	// -------------------------------------------------------------------
	// Open()
	// -------------------------------------------------------------------
	public void Open()
	{
		// Only safes count toward SAFES_CRACKED_VARIABLE and open at once; vaults open through the
		// timed coroutine.
		if(type == TYPE.SAFE)
		{
			// update safes cracked variable
			string safesCracked = ScriptMain.instance.Get(SAFES_CRACKED_VARIABLE);
			if(safesCracked == null || safesCracked.Length <= 0)
			{
				ScriptMain.instance.Set(SAFES_CRACKED_VARIABLE, "1");
			}
			else
			{
				// Parsed as short, so the count throws on non-numeric text and on values above
				// 32767.
				int amount = short.Parse(safesCracked);
				++amount;
				ScriptMain.instance.Set(SAFES_CRACKED_VARIABLE, "" + amount);
			}
			
			// change state
			ChangeState(STATE.OPEN);

			// play sound effect
			ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_open");

			// should we save open state?
			if(saveState == true)
			{
				SaveState(true);
			}
		}
		// we run a vault specific routine to show effects after it's opened
		else
		{
			// The vault switches to OPEN only when the coroutine ends, about 1.1 seconds later, so
			// the state reads CLOSED until then.
			StartCoroutine(OpenVault());
		}
	}
	
	// -------------------------------------------------------------------
	// OpenVault(), open the vault and do some cool effects
	// -------------------------------------------------------------------
	IEnumerator OpenVault()
	{
		// start cutscene
		ManagerGame.instance.CutsceneStart();
		// The player is locked in cutscene mode until the last step of the routine; stopping the
		// coroutine early leaves that mode on.
		ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.CUTSCENE);

		// what lightshaft particles do we have?
		ParticleEmitter[] shaftParticles = transform.parent.GetComponentsInChildren<ParticleEmitter>();
		ParticleEmitter shaft1 = null;
		ParticleEmitter shaft2 = null;
		ParticleEmitter shaft3 = null;

		// make sure we found our systems
		foreach(ParticleEmitter particle in shaftParticles)
		{
			if(particle.name == "LightshaftParticles1")
			{
				shaft1 = particle;
			}
			else if(particle.name == "LightshaftParticles2")
			{
				shaft2 = particle;
			}
			else if(particle.name == "LightshaftParticles3")
			{
				shaft3 = particle;
			}
		}
		
		// play the earthquake rumble and shake the screen
		ScriptMain.instance.managerAudio.PlaySFX("sfx_earthquake_growl");
		// The timings add up to 0.1 + 0.2 + 0.3 + 0.2 + 0.3 = 1.1 seconds before the vault opens.
		yield return new WaitForSeconds(0.1f);
		ManagerGame.instance.ScreenShake(1.0f,0.15f,0.15f);
		
		// wait to start opening animation
		yield return new WaitForSeconds(0.2f);

		// emit the open particles
		if(openParticle)
		{
			openParticle.Emit();
		}

		// emit a lightshaft piece
		if(shaft1)
		{
			shaft1.Emit();
		}
		
		// wait to reveal more
		yield return new WaitForSeconds(0.3f);
		
		// emit another lightshaft piece
		if(shaft2)
		{
			shaft2.Emit();
		}
		
		// reveal everything!
		yield return new WaitForSeconds(0.2f);
		if(shaft3)
		{
			shaft3.Emit();
		}
		
		// end sequence!
		yield return new WaitForSeconds(0.3f);
		
		// stop emiting them
		if(shaft1)
		{
			// Turning off continuous emission leaves particles already emitted to fade out on
			// their own.
			shaft1.emit = false;
		}
		if(shaft2)
		{
			shaft2.emit = false;
		}
		if(shaft3)
		{
			shaft3.emit = false;
		}
		
		// change state
		ChangeState(STATE.OPEN);

		// end cutscene
		ManagerGame.instance.CutsceneEnd();
		ManagerGame.instance.player.SetMode(ObjectPlayer.MODE.INTERACTIVE);
		
		// should we save open state?
		if(saveState == true)
		{
			SaveState(true);
		}
	}
	
	// -------------------------------------------------------------------
	// GetNumSafesCracked()
	// -------------------------------------------------------------------
	public static int GetNumSafesCracked()
	{
		// get number of times we've opened a safe so far
		string safesCracked = ScriptMain.instance.Get(SAFES_CRACKED_VARIABLE);
		// Empty or missing variable means zero safes opened.
		int amount = 0;
		if(safesCracked != null && safesCracked.Length > 0)
		{
			// Same short parse as in Open, so the same text and range limits apply.
			amount = short.Parse(safesCracked);
		}
		return amount;
	}
	
	// -------------------------------------------------------------------
	// Loot()
	// -------------------------------------------------------------------
	public void Loot()
	{
		StartCoroutine(LootRoutine());
	}
	
	// -------------------------------------------------------------------
	// LootRoutine()
	// -------------------------------------------------------------------
	IEnumerator LootRoutine()
	{
		// cutscene begins
		ManagerGame.instance.CutsceneStart();

		// get coin
		Coroutine treasureAnimRoutine = null;
		// Only safes with a positive amount show coins; vaults and zero-treasure safes skip the
		// animation.
		if(type == TYPE.SAFE && treasureAmount > 0)
		{
			treasureAnimRoutine = StartCoroutine(ScriptMenuGame.instance.PlayTreasureAnimation(treasureAmount,transform.position));
		}
		
		// play sound effect
		ScriptMain.instance.managerAudio.PlaySFX("sfx_safe_success");

		// set state in script
		looted = true;
		// The looted flag is written before the coin wait, so an interrupted routine still counts
		// as looted.
		ScriptMain.instance.Set(lootItem + "_LOOTED", "1");

		// wait for coins
		if(type == TYPE.SAFE)
		{
			// When treasureAmount is 0 this yields null and waits a single frame.
			yield return treasureAnimRoutine;
		}
		
		// trigger room complete
		if(triggerRoomCompleteOnLoot == true)
		{
			ScriptMain.instance.SetCurrentRoomComplete();
		}

		// finish cutscene and trigger script
		ManagerGame.instance.CutsceneEnd();
		// The loot script runs after the cutscene ends, so it is free to start its own cutscene.
		if(lootScript != null && lootScript.Length > 0)
		{
			// trigger a script!
			ScriptMain.instance.RunSceneScript(gameObject,lootScript);
		}
	}
	
	// -------------------------------------------------------------------
	// IsLooted()
	// -------------------------------------------------------------------
	public bool IsLooted()
	{
		return looted;
	}
	
	// -------------------------------------------------------------------
	// UpdateState(), update the sprite states
	// -------------------------------------------------------------------
	void UpdateState()
	{
		// no need to update sprite state if we don't have a sprite
		if(sprite != null)
		{
			switch(currentState)
			{
			case STATE.OPEN:
				UpdateStateOpen();
				break;
			case STATE.CLOSED:
				UpdateStateClosed();
				break;
			}
			
			// remember the last state
			lastState = currentState;
		}
	}
	
	// -------------------------------------------------------------------
	// ChangeState(), set new state for the sprite
	// -------------------------------------------------------------------
	public void ChangeState(STATE newState)
	{
		currentState = newState;
	}
	
	// private variables
	private STATE lastState = STATE.NONE;
	
	// arrays of sprite names
	private static string[] safeNamesOpen = new string[]
	{
		"OpenW",
		"-OpenW",
		"OpenN",
		"OpenS",
		"OpenS"
	};
	/// <summary>
	/// Entries are indexed by (int)direction, so their order must follow the DIRECTION enum; a
	/// leading '-' means play the W art mirrored.
	/// </summary>
	private static string[] safeNamesClosed = new string[]
	{
		"ClosedW",
		"-ClosedW",
		"ClosedN",
		"ClosedS",
		"ClosedS"
	};

	// -------------------------------------------------------------------
	// UpdateStateOpen()
	// -------------------------------------------------------------------
	void UpdateStateOpen()
	{
		// did our state change in this frame?
		if(lastState != STATE.OPEN)
		{
			string animName = safeNamesOpen[(int)direction];
			PlayAnim(animName);
		}
	}
	
	// -------------------------------------------------------------------
	// UpdateStateClosed()
	// -------------------------------------------------------------------
	void UpdateStateClosed()
	{
		// did our state change in this frame?
		if(lastState != STATE.CLOSED)
		{
			string animName = safeNamesClosed[(int)direction];
			PlayAnim(animName);
		}
	}
	
	// -------------------------------------------------------------------
	// PlayAnim
	// -------------------------------------------------------------------
	void PlayAnim(string anim)
	{
		string prefix = string.Empty;
		if(type == TYPE.VAULT)
		{
			prefix = "Vault";
		}
		// A '-' prefix flips the sprite horizontally and is removed from the animation name; e.g.
		// "-ClosedW" on a vault plays "VaultClosedW" mirrored.
		if(anim[0] == '-')
		{
			FlipSpriteX(true);
			sprite.PlayAnim(prefix + anim.Substring(1));
		}
		else
		{
			FlipSpriteX(false);
			sprite.PlayAnim(prefix + anim);
		}
	}
	
	// -------------------------------------------------------------------
	// FlipSpriteX
	// -------------------------------------------------------------------
	void FlipSpriteX(bool flip)
	{
		if(flip)
		{
			Vector3 scale = sprite.transform.localScale;
			// Abs before negating keeps the flip idempotent, so calling it every time a state
			// changes never flips back.
			scale.x = Mathf.Abs(scale.x) * -1;
			sprite.transform.localScale = scale;
		}
		else
		{
			Vector3 scale = sprite.transform.localScale;
			scale.x = Mathf.Abs(scale.x);
			sprite.transform.localScale = scale;
		}
	}
	
	// -------------------------------------------------------------------
	// GizmoImageName()
	// -------------------------------------------------------------------
	protected override string GizmoImageName()
	{
		// determine anim name
		string anim = (currentState == STATE.CLOSED ? safeNamesClosed[(int)direction] : safeNamesOpen[(int)direction]);
		if(anim[0] == '-')
		{
			anim = anim.Substring(1);
			// spriteFlipX is set here as a side effect so the flip folder and suffix below match
			// the mirrored entry.
			spriteFlipX = true;
		}
		else
		{
			spriteFlipX = false;
		}
		
		// actual gizmo name
		int rotation = (int)Quaternion.Euler(0,0,-transform.rotation.eulerAngles.z).eulerAngles.z;
		string rotationDir = rotation == 0 ? string.Empty : "" + rotation;
		string flipping = (spriteFlipX ? "X" : string.Empty) + (spriteFlipY ? "Y" : string.Empty);
		string folderExt = (spriteFlipX == true || spriteFlipY == true || rotation != 0) ? "FlipArt/" : string.Empty;
		string folderSub = (spriteFlipX == true || spriteFlipY == true || rotation != 0) ? "/" : string.Empty;
		// A flipped west-facing safe at 0 rotation gives
		// "LevelEditor/FlipArt/X/Art/Objects/General/<name>/ClosedW.png".
		return "LevelEditor/" + (folderExt + rotationDir + "" + flipping + "" + folderSub + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/" + anim) + ".png";
	}

	// -------------------------------------------------------------------
	// GizmoAssetName()
	// -------------------------------------------------------------------
	protected override string GizmoAssetName()
	{
		// determine anim name
		string anim = (currentState == STATE.CLOSED ? safeNamesClosed[(int)direction] : safeNamesOpen[(int)direction]);
		if(anim[0] == '-')
		{
			anim = anim.Substring(1);
			spriteFlipX = true;
		}
		else
		{
			spriteFlipX = false;
		}
		// The raw asset path has no flip or rotation folders; flipping only applies to the editor
		// image.
		return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" + anim + ".png";
	}

	// enums
	public enum STATE
	{
		OPEN,
		CLOSED,
		NONE,
	};

	// enums
	public enum TYPE
	{
		SAFE,
		VAULT,
		NORMAL = SAFE,
	};
}
