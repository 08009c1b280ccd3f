/*
 * Drives the player character, a grid-walking figure that switches between a human and a wolf
 * form, as a state machine run from FixedUpdate. Each fixed step reads input or a walk-to target
 * in UpdateMovement, checks whether the current tile forces swimming, records recent step
 * directions, then runs the update method for currentState. Every state change goes through
 * ChangeState, which runs the old state's Exit method and then the new state's Enter method before
 * storing the new state, so Enter methods still see the previous state. The MODE value, changed
 * only through SetMode, decides whether input moves the player and keeps the shared cutscene count
 * balanced. Animations come from per-direction name tables, where a leading '-' means play the
 * named clip mirrored horizontally.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

public class ObjectPlayer : ObjectMovable
{
	//state source object game flags
	public enum MODE
	{
		CUTSCENE=0,
		INTERACTIVE=1,
		WALKTO=2,
		WALKTO_CUTSCENE=3,
		NONE=4
	};
	//movement speeds
	public const float humanSpeed = 4.0f;
	/// <summary>
	/// Movement speeds written to movement.speed when entering water, pushing, pulling or changing
	/// form. pushHeavySpeed is not read anywhere in this class.
	/// </summary>
	public const float swimSpeed = 2.0f;
	public const float wolfSpeed = 3.0f;
	public const float pushSpeed = 2.0f;
	public const float pullSpeed = 2.0f;
	public const float pushHeavySpeed = 1.5f;
	//---

	const float idleMin = 15.0f;
	/// <summary>
	/// Bounds in seconds for the random wait before an idle animation. Each entry into STAND picks
	/// a new wait in this range, for example 22.4, and IDLE starts once idleTimer reaches it.
	/// </summary>
	const float idleMax = 30.0f;
	
	public PLAYER_FORM form;
	public PLAYER_STATE currentState=PLAYER_STATE.NONE;
	public MODE mode = MODE.INTERACTIVE;
	/// <summary>
	/// Wait before the idle animation. The 5.0 default is replaced the first time STAND is entered.
	/// </summary>
	float idleTime=5.0f;

	private InputGame input;

	//animations
	private string[] standAnim;
	private string[] walkAnim;
	/// <summary>
	/// Human-form stand and walk names. They differ from standAnim and walkAnim only in the NONE
	/// slot, which faces east rather than west for standing.
	/// </summary>
	private string[] lucasStandAnim;
	private string[] lucasWalkAnim;
	private string[] pushAnim;
	private string[] pushFailAnim;
	private string[] pullAnim;
	private string[] windowInAnim;
	private string[] windowOutAnim;
	private string[] swimAnim;
	private string[] swimIdleAnim;
	private string[] diveAnim;
	private string[] surfaceAnim;
	private string[] digAnim;
	private string[] swipeAnim;
	private string[] interactAnim;
	private string[] interactShortAnim;
	private string[] interactFailAnim;
	private string[] scanAnim;
	private string[] scanSpecialAnim;
	private string[] idle1Anim;
	private string[] idle2Anim;
	private string[] headshakeAnim;
	private string[] interactControlAnim;
	private string[] hitAnim;
	private string[] dieAnim;
	//---

	public DIRECTION currentDirection;
	public DIRECTION lastDirection;
	/// <summary>
	/// Holds at most the two most recent step directions, oldest first. EnterStateScanBegin reads
	/// the older one to pick the special scan.
	/// </summary>
	private Queue lastDirections=new Queue();
	/// <summary>
	/// Target position for walk-to modes, and the teleport destination for window and dive
	/// sequences. Every setter rounds x and y to whole units.
	/// </summary>
	public Vector3 walkToPoint;
	/// <summary>
	/// Optional chain of Waypoint objects. When walkToPoint is reached, UpdateMovement advances to
	/// nextWaypoint and walks on.
	/// </summary>
	public GameObject waypoint;
	/// <summary>
	/// Object the current action targets: the dirt mound being dug or the split mirror being
	/// entered.
	/// </summary>
	public GameObject actionObject;
	/// <summary>
	/// Object moved along with the player while pushing or pulling. It is looked up again every
	/// frame in those states and cleared when the state exits.
	/// </summary>
	public GameObject pushObject;
	public GameObject pullObject;

	/// <summary>
	/// Sprite containers for each look. The inherited sprite field always points at whichever of
	/// these is currently shown and animated.
	/// </summary>
	protected PackedSpriteContainer humanSprite;
	protected PackedSpriteContainer wolfSprite;
	protected PackedSpriteContainer humanNoAmuletSprite;

	/// <summary>
	/// reverseWindow makes the window sequence run out-then-in with reversed clips. pushFail is
	/// raised by CanMoveAll when the push button is held against something that can't be pushed,
	/// and pushFailing is set while the push-fail animation is showing.
	/// </summary>
	public bool swimming=false;
	public bool reverseWindow=false;
	public bool pushFail;
	public bool pushFailing;
	public bool pushing;

	/// <summary>
	/// idleTimer counts up only while standing still. stateTimer is reset to zero on every
	/// ChangeState, so it gives the time spent in the current state.
	/// </summary>
	float idleTimer=0.0f;
	float stateTimer=0.0f;

	ObjectAudioSource swimIdle;
	ObjectAudioSource dragSound;

	/// <summary>
	/// Result of the last UpdateMovement call, passed to the state updates as step.
	/// </summary>
	bool step = false;

	/// <summary>
	/// Set when the scan starts with the special sequence, and used to choose frame thresholds for
	/// the scan states. It is cleared when the scan ends.
	/// </summary>
	bool specialScan=false;

	/// <summary>
	/// Builds the animation tables, sets the starting human speed, adds two silent audio components
	/// for swimming and dragging, and caches the game input. The animation tables must exist before
	/// any PlayAnim call.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		//state vars
		this.currentDirection = DIRECTION.NONE;
		this.lastDirection = DIRECTION.NONE;
		//--

		//load default anims
		standAnim = new string[5];
		// Casting each DIRECTION to int as the slot index requires the enum's values to fit in
		// 0..4.
		standAnim[(int)DIRECTION.LEFT] = "StandW";
		standAnim[(int)DIRECTION.RIGHT] = "StandE";
		standAnim[(int)DIRECTION.UP] = "StandN";
		standAnim[(int)DIRECTION.DOWN] = "StandS";
		standAnim[(int)DIRECTION.NONE] = "StandW";
		walkAnim = new string[5];
		walkAnim[(int)DIRECTION.LEFT] = "WalkW";
		walkAnim[(int)DIRECTION.RIGHT] = "WalkE";
		walkAnim[(int)DIRECTION.UP] = "WalkN";
		walkAnim[(int)DIRECTION.DOWN] = "WalkS";
		walkAnim[(int)DIRECTION.NONE] = "WalkE";
		lucasStandAnim = new string[5];
		lucasStandAnim[(int)DIRECTION.LEFT] = "StandW";
		lucasStandAnim[(int)DIRECTION.RIGHT] = "StandE";
		lucasStandAnim[(int)DIRECTION.UP] = "StandN";
		lucasStandAnim[(int)DIRECTION.DOWN] = "StandS";
		lucasStandAnim[(int)DIRECTION.NONE] = "StandE";
		lucasWalkAnim = new string[5];
		lucasWalkAnim[(int)DIRECTION.LEFT] = "WalkW";
		lucasWalkAnim[(int)DIRECTION.RIGHT] = "WalkE";
		lucasWalkAnim[(int)DIRECTION.UP] = "WalkN";
		lucasWalkAnim[(int)DIRECTION.DOWN] = "WalkS";
		lucasWalkAnim[(int)DIRECTION.NONE] = "WalkE";
		pushAnim = new string[5];
		pushAnim[(int)DIRECTION.LEFT] = "PushW";
		pushAnim[(int)DIRECTION.RIGHT] = "PushE";
		pushAnim[(int)DIRECTION.UP] = "PushN";
		pushAnim[(int)DIRECTION.DOWN] = "PushS";
		pushAnim[(int)DIRECTION.NONE] = "PushE";
		pushFailAnim = new string[5];
		pushFailAnim[(int)DIRECTION.LEFT] = "PushfailW";
		pushFailAnim[(int)DIRECTION.RIGHT] = "PushfailE";
		pushFailAnim[(int)DIRECTION.UP] = "PushfailN";
		pushFailAnim[(int)DIRECTION.DOWN] = "PushfailS";
		pushFailAnim[(int)DIRECTION.NONE] = "PushfailE";
		pullAnim = new string[5];
		pullAnim[(int)DIRECTION.LEFT] = "PullW";
		pullAnim[(int)DIRECTION.RIGHT] = "PullE";
		pullAnim[(int)DIRECTION.UP] = "PullN";
		pullAnim[(int)DIRECTION.DOWN] = "PullS";
		pullAnim[(int)DIRECTION.NONE] = "PullE";
		windowInAnim = new string[5];
		windowInAnim[(int)DIRECTION.LEFT] = "WindowInW";
		windowInAnim[(int)DIRECTION.RIGHT] = "WindowInE";
		windowInAnim[(int)DIRECTION.UP] = "WindowInN";
		windowInAnim[(int)DIRECTION.DOWN] = "WindowInS";
		// The NONE slot of the window tables reuses the west clip mirrored.
		windowInAnim[(int)DIRECTION.NONE] = "-WindowInW";
		windowOutAnim = new string[5];
		windowOutAnim[(int)DIRECTION.LEFT] = "WindowOutW";
		windowOutAnim[(int)DIRECTION.RIGHT] = "WindowOutE";
		windowOutAnim[(int)DIRECTION.UP] = "WindowOutN";
		windowOutAnim[(int)DIRECTION.DOWN] = "WindowOutS";
		windowOutAnim[(int)DIRECTION.NONE] = "-WindowOutW";
		swimAnim = new string[5];
		swimAnim[(int)DIRECTION.LEFT] = "SwimW";
		// Right-facing swim, tread, interact, idle2, hit and die clips have no east art of their
		// own. They reuse the west clip mirrored through the '-' prefix.
		swimAnim[(int)DIRECTION.RIGHT] = "-SwimW";
		swimAnim[(int)DIRECTION.UP] = "SwimN";
		swimAnim[(int)DIRECTION.DOWN] = "SwimS";
		swimAnim[(int)DIRECTION.NONE] = "-SwimW";
		swimIdleAnim = new string[5];
		swimIdleAnim[(int)DIRECTION.LEFT] = "TreadW";
		swimIdleAnim[(int)DIRECTION.RIGHT] = "-TreadW";
		swimIdleAnim[(int)DIRECTION.UP] = "TreadN";
		swimIdleAnim[(int)DIRECTION.DOWN] = "TreadS";
		swimIdleAnim[(int)DIRECTION.NONE] = "-TreadW";
		diveAnim = new string[5];
		// Dive, surface and dig use the same south-facing clip for every direction, so facing
		// doesn't matter for these actions.
		diveAnim[(int)DIRECTION.LEFT] = "DiveS";
		diveAnim[(int)DIRECTION.RIGHT] = "DiveS";
		diveAnim[(int)DIRECTION.UP] = "DiveS";
		diveAnim[(int)DIRECTION.DOWN] = "DiveS";
		diveAnim[(int)DIRECTION.NONE] = "DiveS";
		surfaceAnim = new string[5];
		surfaceAnim[(int)DIRECTION.LEFT] = "SurfaceS";
		surfaceAnim[(int)DIRECTION.RIGHT] = "SurfaceS";
		surfaceAnim[(int)DIRECTION.UP] = "SurfaceS";
		surfaceAnim[(int)DIRECTION.DOWN] = "SurfaceS";
		surfaceAnim[(int)DIRECTION.NONE] = "SurfaceS";
		digAnim = new string[5];
		digAnim[(int)DIRECTION.LEFT] = "DigS";
		digAnim[(int)DIRECTION.RIGHT] = "DigS";
		digAnim[(int)DIRECTION.UP] = "DigS";
		digAnim[(int)DIRECTION.DOWN] = "DigS";
		digAnim[(int)DIRECTION.NONE] = "DigS";
		swipeAnim = new string[5];
		swipeAnim[(int)DIRECTION.LEFT] = "SwipeW";
		swipeAnim[(int)DIRECTION.RIGHT] = "SwipeE";
		swipeAnim[(int)DIRECTION.UP] = "SwipeN";
		swipeAnim[(int)DIRECTION.DOWN] = "SwipeS";
		swipeAnim[(int)DIRECTION.NONE] = "SwipeW";
		interactAnim = new string[5];
		interactAnim[(int)DIRECTION.LEFT] = "InteractW";
		interactAnim[(int)DIRECTION.RIGHT] = "-InteractW";
		interactAnim[(int)DIRECTION.UP] = "InteractN";
		interactAnim[(int)DIRECTION.DOWN] = "InteractS";
		interactAnim[(int)DIRECTION.NONE] = "-InteractW";
		interactShortAnim = new string[5];
		interactShortAnim[(int)DIRECTION.LEFT] = "InteractShortW";
		interactShortAnim[(int)DIRECTION.RIGHT] = "-InteractShortW";
		interactShortAnim[(int)DIRECTION.UP] = "InteractShortN";
		interactShortAnim[(int)DIRECTION.DOWN] = "InteractShortS";
		interactShortAnim[(int)DIRECTION.NONE] = "-InteractShortW";
		interactFailAnim = new string[5];
		interactFailAnim[(int)DIRECTION.LEFT] = "InteractFailW";
		interactFailAnim[(int)DIRECTION.RIGHT] = "InteractFailE";
		interactFailAnim[(int)DIRECTION.UP] = "InteractFailN";
		interactFailAnim[(int)DIRECTION.DOWN] = "InteractFailS";
		interactFailAnim[(int)DIRECTION.NONE] = "-InteractFailW";
		scanAnim = new string[5];
		scanAnim[(int)DIRECTION.LEFT] = "ScanW";
		scanAnim[(int)DIRECTION.RIGHT] = "ScanE";
		scanAnim[(int)DIRECTION.UP] = "ScanN";
		scanAnim[(int)DIRECTION.DOWN] = "ScanS";
		scanAnim[(int)DIRECTION.NONE] = "ScanE";
		scanSpecialAnim = new string[5];
		scanSpecialAnim[(int)DIRECTION.LEFT] = "ScanSpecialW";
		scanSpecialAnim[(int)DIRECTION.RIGHT] = "ScanSpecialE";
		// The special scan only has west and east clips. Up maps to east and down to west.
		scanSpecialAnim[(int)DIRECTION.UP] = "ScanSpecialE";
		scanSpecialAnim[(int)DIRECTION.DOWN] = "ScanSpecialW";
		scanSpecialAnim[(int)DIRECTION.NONE] = "ScanSpecialW";
		idle1Anim = new string[5];
		idle1Anim[(int)DIRECTION.LEFT] = "Idle1W";
		idle1Anim[(int)DIRECTION.RIGHT] = "Idle1E";
		idle1Anim[(int)DIRECTION.UP] = "Idle1N";
		idle1Anim[(int)DIRECTION.DOWN] = "Idle1S";
		idle1Anim[(int)DIRECTION.NONE] = "Idle1E";
		idle2Anim = new string[5];
		idle2Anim[(int)DIRECTION.LEFT] = "Idle2W";
		idle2Anim[(int)DIRECTION.RIGHT] = "-Idle2W";
		idle2Anim[(int)DIRECTION.UP] = "Idle2N";
		idle2Anim[(int)DIRECTION.DOWN] = "Idle2S";
		idle2Anim[(int)DIRECTION.NONE] = "-Idle2W";
		headshakeAnim = new string[5];
		headshakeAnim[(int)DIRECTION.LEFT] = "HeadshakeW";
		headshakeAnim[(int)DIRECTION.RIGHT] = "HeadshakeE";
		headshakeAnim[(int)DIRECTION.UP] = "HeadshakeN";
		headshakeAnim[(int)DIRECTION.DOWN] = "HeadshakeS";
		headshakeAnim[(int)DIRECTION.NONE] = "HeadshakeE";
		interactControlAnim = new string[5];
		interactControlAnim[(int)DIRECTION.LEFT] = "InteractControlW";
		interactControlAnim[(int)DIRECTION.RIGHT] = "InteractControlE";
		interactControlAnim[(int)DIRECTION.UP] = "InteractControlN";
		interactControlAnim[(int)DIRECTION.DOWN] = "InteractControlS";
		interactControlAnim[(int)DIRECTION.NONE] = "InteractControlE";
		hitAnim = new string[5];
		hitAnim[(int)DIRECTION.LEFT] = "HitW";
		hitAnim[(int)DIRECTION.RIGHT] = "-HitW";
		hitAnim[(int)DIRECTION.UP] = "HitN";
		hitAnim[(int)DIRECTION.DOWN] = "HitS";
		hitAnim[(int)DIRECTION.NONE] = "-HitW";
		dieAnim = new string[5];
		dieAnim[(int)DIRECTION.LEFT] = "DieW";
		dieAnim[(int)DIRECTION.RIGHT] = "-DieW";
		dieAnim[(int)DIRECTION.UP] = "DieN";
		dieAnim[(int)DIRECTION.DOWN] = "DieS";
		dieAnim[(int)DIRECTION.NONE] = "-DieW";
		//---

		//set speed
		if(movement)
		{
			movement.speed = humanSpeed;
		}
		//---

		//swim idle sound effect
		swimIdle = gameObject.AddComponent<ObjectAudioSource>();
		// startOn is false so neither loop plays until swimming or dragging starts. The swim loop
		// starts in FixedUpdate, and the drag loop starts in EnterStatePush and EnterStatePull.
		swimIdle.startOn = false;
		swimIdle.audioName = "sfx_water_swim";
		dragSound = gameObject.AddComponent<ObjectAudioSource>();
		dragSound.startOn = false;
		dragSound.audioName = "sfx_move_object";
		//---

		//get input
		input = ScriptMain.instance.inputGame;
		//---
	}

	protected override void Start()
	{
		// The sprite choice is deferred until the game manager reports that loading has finished,
		// because sprites are attached during loading.
		base.Start();

		ManagerGame.instance.CallWhenDoneLoading(DoneLoading);
	}

	/// <summary>
	/// Called back once loading completes. It applies the saved form to the now-loaded sprites.
	/// </summary>
	void DoneLoading()
	{
		StartCoroutine(UpdateSpriteFromLoad());
	}

	/// <summary>
	/// Waits one frame at a time until LoadSprite has assigned sprite. It then shows the container
	/// for the current form, hides the other, stores the form in the PLAYER_FORM script variable,
	/// and replays the current state's animation. SetForm also runs it when the form changes.
	/// </summary>
	IEnumerator UpdateSpriteFromLoad()
	{
		while(sprite==null)
		{
			yield return true;
		}

		if(form == PLAYER_FORM.WOLF)
		{
			sprite = wolfSprite;
			wolfSprite.Hide(false);
			humanSprite.Hide(true);
			ScriptMain.instance.Set("PLAYER_FORM","WOLF");
		}
		else if(form == PLAYER_FORM.HUMAN)
		{
			sprite = humanSprite;
			humanSprite.Hide(false);
			wolfSprite.Hide(true);
			ScriptMain.instance.Set("PLAYER_FORM", "HUMAN");
		}

		UpdateSprite();
		
		// Wolf speed is applied here because the stored form can be WOLF after loading, while
		// Awake always sets human speed.
		if (form == PLAYER_FORM.WOLF)
			movement.speed = ObjectPlayer.wolfSpeed;
	}

	/// <summary>
	/// Replays the animation that belongs to currentState, after a facing, form or swim change.
	/// Several states reuse other clips: the transform states show stand, PULL_FAILING shows pull,
	/// and mirror states show walk or push. States not listed, such as the END and LOOP stages,
	/// INTERACT_MID and DEAD, leave the running animation alone.
	/// </summary>
	void UpdateSprite()
	{
		//set animation based on state
		switch(currentState)
		{
		case PLAYER_STATE.STAND:
		case PLAYER_STATE.NONE:
			PlayStandAnim();
			break;
		case PLAYER_STATE.WALK:
			PlayWalkAnim();
			break;
		case PLAYER_STATE.PUSH:
			PlayPushAnim();
			break;
		case PLAYER_STATE.PULL:
			PlayPullAnim();
			break;
		case PLAYER_STATE.TRANSFORM_WOLF:
			PlayStandAnim();
			break;
		case PLAYER_STATE.TRANSFORM_HUMAN:
			PlayStandAnim();
			break;
		case PLAYER_STATE.WINDOW_IN:
			PlayWindowInAnim();
			break;
		case PLAYER_STATE.DIVE:
			PlayDiveAnim();
			break;
		case PLAYER_STATE.SURFACE:
			PlaySurfaceAnim();
			break;
		case PLAYER_STATE.DIG:
			PlayDigAnim();
			break;
		case PLAYER_STATE.SWIPE_BEGIN:
			PlaySwipeAnim();
			break;
		case PLAYER_STATE.INTERACT_BEGIN:
			PlayInteractAnim();
			break;
		case PLAYER_STATE.INTERACT_SHORT_BEGIN:
			PlayInteractShortAnim();
			break;
		case PLAYER_STATE.INTERACT_FAIL_BEGIN:
			PlayInteractFailAnim();
			break;
		case PLAYER_STATE.SCAN_BEGIN:
			PlayScanAnim();
			break;
		case PLAYER_STATE.IDLE:
			PlayIdleAnim();
			break;
		case PLAYER_STATE.WINDOW_OUT:
			PlayWindowOutAnim();
			break;
		case PLAYER_STATE.HEADSHAKE:
			PlayHeadshakeAnim();
			break;
		case PLAYER_STATE.INTERACT_CONTROL_BEGIN:
			PlayInteractControlAnim();
			break;
		case PLAYER_STATE.PULL_FAILING:
			PlayPullAnim();
			break;
		case PLAYER_STATE.SUCCESS_DANCE:
			PlaySuccessDanceAnim();
			break;
		case PLAYER_STATE.HIT:
			PlayHitAnim();
			break;
		case PLAYER_STATE.DIE:
			PlayDieAnim();
			break;
		case PLAYER_STATE.MIRROR_IN:
			PlayWalkAnim();
			break;
		case PLAYER_STATE.MIRROR_OUT:
			PlayWalkAnim();
			break;
		case PLAYER_STATE.MIRROR_TRAPPED:
			PlayPushAnim();
			break;
		}
		//---
	}

	/// <summary>
	/// Per-fixed-step driver that does nothing until a sprite is loaded. The order matters:
	/// movement is applied before the swim check and the direction history, so both use this step's
	/// tile and direction, and UpdateState runs last with the step result.
	/// </summary>
	void FixedUpdate()
	{
		//update sprite based on frame data
		if(sprite!=null)
		{
			if(!collidersAwake)
			{
				StartCoroutine(WakeColliders(false));
			}

			UpdateContextIcons();

			//update for moving parent
			movement.UpdateFromParent();
			//---

			//player current state
			//update each frame
			step = UpdateMovement();

			//swim forcing
			GameObject currentTile = GetTile(DIRECTION.NONE);
			GameObject currentObject = GetObjectGame(DIRECTION.NONE);
			bool shouldSwim = false;
			if(currentTile)
			{
				ObjectTile currentTileComponent = currentTile.GetComponent<ObjectTile>();

				if(currentTileComponent.tileType==TILE_TYPE.WATER05)
				{
					ObjectGame currentObjectGame = null;
					if(currentObject!=null)
					{
						currentObjectGame = currentObject.GetComponent<ObjectGame>();
						if(currentObjectGame==null || currentObjectGame.objectGameType==OBJECT_GAME_TYPE.DIVE_POINT)
						{
							shouldSwim = true;
						}
					}
					else
					{
						shouldSwim = true;
					}
				}
			}

			// Leaving water restores human speed, stops the tread loop and swaps back to the dry
			// animation. Only a human ever gets to swim, because of the wolf branch below.
			if(swimming && !shouldSwim)
			{
				movement.speed = humanSpeed;
				swimming = false;
				swimIdle.StopAudioSource(true);
				UpdateSprite();
			}
			else if(!swimming && shouldSwim)
			{
				if(!ManagerGame.instance.IsTransitioning())
				{
					// The splash sound is skipped during a transition so that being placed in
					// water by a scene change is silent.
					ScriptMain.instance.managerAudio.PlayAudio("sfx_water_in");
				}
				if(GetForm()==PLAYER_FORM.WOLF)
				{
					// A wolf entering water is removed to limbo, frozen in cutscene mode and the
					// room is reset.
					ObjectBase.SendToLimbo(gameObject);
					SetMode(MODE.CUTSCENE);
					ScriptMenuGame.instance.ResetRoom();
				}
				else
				{
					movement.speed = swimSpeed;
					swimming = true;
					UpdateSprite();
					swimIdle.PlayAudioSource();
				}
			}
			//---

			//last directions
			if(step)
			{
				// Keeps only the last two step directions. With DOWN and LEFT queued, a new UP
				// step drops DOWN, leaving LEFT then UP.
				if(lastDirections.Count>=2)
				{
					lastDirections.Dequeue();
				}
				lastDirections.Enqueue(movement.GetDirection());
			}
			//---

			UpdateState(step);
			//---
		}
	}

	/// <summary>
	/// Attaches both form sprites from searchObjects and returns true only if every load succeeded,
	/// since each result is ANDed in. At screen heights 640 and 1536 each form is loaded from two
	/// named parts into the same container field. Otherwise one name per form is used. It always
	/// ends with the wolf hidden and the human container active, and UpdateSpriteFromLoad later
	/// corrects this for the saved form.
	/// </summary>
	public override bool LoadSprite(ref GameObject[] searchObjects)
	{
		bool loadComplete=false;

		if (UIManager.SCREEN_HEIGHT == 640 || UIManager.SCREEN_HEIGHT == 1536)
		{
			Debug.Log(UIManager.SCREEN_HEIGHT);
			loadComplete = LoadSprite(ref humanSprite,"LucasSpriteA",ref searchObjects);
			loadComplete &= LoadSprite(ref humanSprite, "LucasSpriteB", ref searchObjects);
			loadComplete &= LoadSprite(ref wolfSprite, "WolfSpriteA", ref searchObjects);
			loadComplete &= LoadSprite(ref wolfSprite, "WolfSpriteB", ref searchObjects);
		}
		else
		{
			loadComplete = LoadSprite(ref humanSprite,"LucasSprite",ref searchObjects);
			loadComplete &= LoadSprite(ref wolfSprite,"WolfSprite",ref searchObjects);
		}

		wolfSprite.Hide(true);
		sprite = humanSprite;
		
		return loadComplete;
	}

	/// <summary>
	/// Loads the extra human sprite used without the amulet and hides it at once. Once the field is
	/// non-null, PlayAnim starts choosing between the containers on every clip.
	/// </summary>
	public bool LoadNoAmuletSprite(ref GameObject[] searchObjects)
	{
		bool loadComplete = LoadSprite(ref humanNoAmuletSprite,"LucasNoAmuletSprite",ref searchObjects);
		humanNoAmuletSprite.Hide(true);
		return loadComplete;
	}

	/// <summary>
	/// Destroys the first child whose name starts with the no-amulet sprite name, then clears the
	/// field so PlayAnim goes back to the normal form sprites.
	/// </summary>
	public void DestroyNoAmuletSprite()
	{
		foreach (Transform child in this.transform)
		{
			if (child.name.StartsWith("LucasNoAmuletSprite"))
			{
				Destroy(child.gameObject);
				break;
			}
		}
		humanNoAmuletSprite = null;
	}
	
	public override string GetSpriteName()
	{
		return "LucasSprite";
	}

	public override int GetCurrentState()
	{
		return (int)currentState;
	}

	/// <summary>
	/// For a wolf, shows the push/pull icon when any of the five direction slots, including NONE,
	/// holds something pushable. The break shows the icon at most once per frame. Looping up to
	/// (int)DIRECTION.NONE relies on NONE being the highest value.
	/// </summary>
	protected void UpdateContextIcons()
	{
		if(form==PLAYER_FORM.WOLF)
		{
			for(int i=0; i<=(int)DIRECTION.NONE; i++)
			{
				if(CheckPushable((DIRECTION)i))
				{
					ScriptMenuGame.instance.ShowContextIcon(ScriptMenuGame.CONTEXT_ICONS.PUSH_PULL);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Adds the wolf's water rule on top of the base move check. A wolf may step onto a WATER05
	/// tile only where a BRIDGE object stands whose state is not 0. Water with no object, or with
	/// any other object, blocks the move and may start the water tutorial. Every other case falls
	/// through to the base check.
	/// </summary>
	public override bool CanMove(DIRECTION direction)
	{
		GameObject tileCheck = GetTile(direction);
		GameObject objectGameCheck = GetObjectGame(direction);

		if(tileCheck)
		{
			ObjectTile tileComponent = tileCheck.GetComponent<ObjectTile>();

			//check water
			if(tileComponent.tileType==TILE_TYPE.WATER05 && form==PLAYER_FORM.WOLF)
			{
				if(objectGameCheck)
				{
					//object game underwater
					ObjectGame gameComponent = objectGameCheck.GetComponent<ObjectGame>();
					if(gameComponent && gameComponent.objectGameType==OBJECT_GAME_TYPE.BRIDGE)
					{
						//if bridge not active, can't move
						if(gameComponent.GetCurrentState()==0)
						{
							return false;
						}
					}
					else
					{
						//water tutorial
						WolfWaterTutorial();
						return false;
					}
				}
				else
				{
					//water tutorial
					WolfWaterTutorial();
					return false;
				}
			}
		}

		return base.CanMove(direction);
	}

	/// <summary>
	/// Starts the wolf water tutorial scene once, and only in level 0. The flag counts as unset
	/// when it is null, empty or "0", and it is set to "1" before the scene runs so later blocked
	/// moves don't replay it.
	/// </summary>
	void WolfWaterTutorial()
	{
		//first time wolf water tutorial
		if(ScriptMain.instance.GetCurrentLevel()==0)
		{
			string wolfWaterTutorial = ScriptMain.instance.Get("01_WaterTutorialWolf");
			if(wolfWaterTutorial==null || wolfWaterTutorial!=null && (wolfWaterTutorial.Length==0 || wolfWaterTutorial=="0"))
			{
				ScriptMain.instance.Set("01_WaterTutorialWolf", "1");
				ScriptMain.instance.RunSceneScript(null,"WaterTutorialWolf");
			}
		}
	}

	/// <summary>
	/// Changes mode and keeps the global cutscene count in step: it goes up only when moving from a
	/// non-cutscene mode into CUTSCENE or WALKTO_CUTSCENE, and down only on the reverse. Moving
	/// from CUTSCENE to WALKTO_CUTSCENE, or setting CUTSCENE twice, leaves the count unchanged, so
	/// callers may set cutscene mode repeatedly without unbalancing it.
	/// </summary>
	public void SetMode(MODE newMode)
	{
		bool curModeInt=mode==MODE.CUTSCENE || mode==MODE.WALKTO_CUTSCENE;
		bool newModeInt=newMode==MODE.CUTSCENE || newMode==MODE.WALKTO_CUTSCENE;

		if(curModeInt && !newModeInt)
		{
			ScriptMain.instance.DecrementCutsceneCount();
		}
		else if(!curModeInt && newModeInt)
		{
			ScriptMain.instance.IncrementCutsceneCount();
		}

		mode = newMode;
	}

	public MODE GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Starts walking toward an object's position, rounded to the grid, and remembers the object as
	/// the first waypoint so the walk can continue along its chain. The cutscene flag picks which
	/// walk mode is used, and with it which mode UpdateMovement falls back to on arrival.
	/// </summary>
	public void WalkTo(GameObject walkToObject, bool cutscene)
	{
		if(cutscene)
		{
			SetMode(MODE.WALKTO_CUTSCENE);
		}
		else
		{
			SetMode(MODE.WALKTO);
		}
		waypoint = walkToObject;
		walkToPoint = walkToObject.GetComponent<Transform>().position;
		walkToPoint.x = Mathf.Round(walkToPoint.x);
		walkToPoint.y = Mathf.Round(walkToPoint.y);
	}

	/// <summary>
	/// Same as the object overload but without a waypoint. Rounding uses the parameter, which
	/// shadows the field, so a target of (3.6, -1.2) is stored as (4, -1).
	/// </summary>
	public void WalkTo(Vector3 walkToPoint, bool cutscene)
	{
		if(cutscene)
		{
			SetMode(MODE.WALKTO_CUTSCENE);
		}
		else
		{
			SetMode(MODE.WALKTO);
		}
		this.walkToPoint = walkToPoint;
		this.walkToPoint.x = Mathf.Round(walkToPoint.x);
		this.walkToPoint.y = Mathf.Round(walkToPoint.y);
	}

	public bool WalkingToPoint()
	{
		return mode==MODE.WALKTO || mode==MODE.WALKTO_CUTSCENE;
	}

	/// <summary>
	/// Turns the player without moving, sets both direction fields so the next UpdateState doesn't
	/// see a turn, and replays the current state's animation.
	/// </summary>
	public void FaceDirection(DIRECTION direction)
	{
		movement.SetDirection(direction);
		currentDirection = direction;
		lastDirection = direction;
		UpdateSprite();
	}

	/// <summary>
	/// Picks the axis with the larger distance to the target. Ties go to the vertical axis, so an
	/// offset of (2, -2) faces DOWN and a zero offset faces UP.
	/// </summary>
	public void FaceDirection(Vector3 position)
	{
		Vector3 distance = position-transform.position;
		DIRECTION direction=DIRECTION.NONE;

		if(Mathf.Abs(distance.x)>Mathf.Abs(distance.y))
		{
			if(distance.x<0.0f)
			{
				direction = DIRECTION.LEFT;
			}
			else
			{
				direction = DIRECTION.RIGHT;
			}
		}
		else
		{
			if(distance.y<0.0f)
			{
				direction = DIRECTION.DOWN;
			}
			else
			{
				direction = DIRECTION.UP;
			}
		}

		movement.SetDirection(direction);
		currentDirection = direction;
		lastDirection = direction;
		UpdateSprite();
	}

	/// <summary>
	/// Builds a velocity from input in interactive mode, or from the remaining distance to
	/// walkToPoint in walk-to modes, and hands only one axis to movement, with horizontal taking
	/// priority. Input is only read while both the player and the game manager are interactive. It
	/// returns movement's step result and syncs the base object's destination.
	/// </summary>
	private bool UpdateMovement()
	{
		Vector3 velocity = new Vector3(0.0f,0.0f);

		if(mode==MODE.INTERACTIVE && ManagerGame.instance.GetMode()==ManagerGame.MODE.INTERACTIVE)
		{
			velocity.x = input.GetHorizontal();
			velocity.y = input.GetVertical();
		}
		else if(mode==MODE.WALKTO || mode==MODE.WALKTO_CUTSCENE)
		{
			velocity.x = walkToPoint.x - localTransform.position.x;
			velocity.y = walkToPoint.y - localTransform.position.y;

			// The target counts as reached within 0.001 on both axes. The walk then follows the
			// waypoint's nextWaypoint if there is one. Otherwise WALKTO returns to INTERACTIVE and
			// WALKTO_CUTSCENE drops to CUTSCENE, leaving the cutscene count unchanged.
			if(Mathf.Abs(velocity.x)<0.001 && Mathf.Abs(velocity.y)<0.001)
			{
				if(waypoint)
				{
					Waypoint waypointComponent = waypoint.GetComponent<Waypoint>();
					if(waypointComponent)
					{
						waypoint = waypointComponent.nextWaypoint;
					}
				}

				if(waypoint)
				{
					walkToPoint = waypoint.GetComponent<Transform>().position;
					walkToPoint.x = Mathf.Round(walkToPoint.x);
					walkToPoint.y = Mathf.Round(walkToPoint.y);
				}
				else if(mode==MODE.WALKTO)
				{
					waypoint = null;
					SetMode(MODE.INTERACTIVE);
				}
				else
				{
					waypoint = null;
					SetMode(MODE.CUTSCENE);
				}
			}
		}

		step = false;
		
		if(velocity.x != 0.0f)
		{
			// The second argument tells movement whether the way is blocked in that direction, so
			// the blocked test also runs the push logic in CanMoveAll.
			step = movement.MoveHorizontal(velocity.x, !CanMoveHorizontal(velocity.x));
		}
		else if(velocity.y != 0.0f)
		{
			step = movement.MoveVertical(velocity.y, !CanMoveVertical(velocity.y));
		}

		SetDestination(movement.GetDestination());
		
		return step;
	}

	/// <summary>
	/// Turns the sign of the amount into a direction. A zero amount gives NONE, which CanMoveAll
	/// always rejects.
	/// </summary>
	public override bool CanMoveHorizontal(float amount)
	{
		DIRECTION direction=DIRECTION.NONE;

		if(amount<0)
		{
			direction = DIRECTION.LEFT;
		}
		else if(amount>0)
		{
			direction = DIRECTION.RIGHT;
		}

		return CanMoveAll(direction);
	}

	public override bool CanMoveVertical(float amount)
	{
		DIRECTION direction=DIRECTION.NONE;

		if(amount<0)
		{
			direction = DIRECTION.DOWN;
		}
		else if(amount>0)
		{
			direction = DIRECTION.UP;
		}

		return CanMoveAll(direction);
	}

	/// <summary>
	/// Handles the push button. With it held against something pushable, only a wolf that CheckPush
	/// allows may move, and anything else sets pushFail so STAND can show the strain animation.
	/// Without a push, pushFail is cleared and the normal move check applies.
	/// </summary>
	public bool CanMoveAll(DIRECTION dir)
	{
		if(dir!=DIRECTION.NONE)
		{
			if(CheckPushable(dir) && input.GetAction2())
			{
				//if can push with wolf
				if(CheckPush(dir) && form==PLAYER_FORM.WOLF)
				{
					return true;
				}
				else
				{
					//can't push
					pushFail = true;
					return false;
				}
			}
			else
			{
				pushFail=false;
				return CanMove(dir);
			}
		}

		return false;
	}

	/// <summary>
	/// Starts the window sequence toward endLocation, rounded to the grid. A normal entry plays
	/// WINDOW_IN, jumps to the end point, then plays WINDOW_OUT. A reverse entry runs WINDOW_OUT
	/// first, with reversed clips, then jumps and plays WINDOW_IN. The state is changed before
	/// cutscene mode is set, and SetMode won't count cutscene mode twice.
	/// </summary>
	public void EnterWindow(Vector3 endLocation, bool reverse = false)
	{
		walkToPoint = endLocation;
		this.reverseWindow = reverse;
		walkToPoint.x = Mathf.Round(walkToPoint.x);
		walkToPoint.y = Mathf.Round(walkToPoint.y);

		if (reverse)
		{
			ChangeState((int)PLAYER_STATE.WINDOW_OUT);
		}
		else
		{
			ChangeState((int)PLAYER_STATE.WINDOW_IN);
		}

		SetMode(MODE.CUTSCENE);

		ScriptMain.instance.managerAudio.PlaySFX("sfx_window_whoosh");
	}

	/// <summary>
	/// Walks to the mirror as a cutscene and enters MIRROR_IN. That state waits until movement
	/// stops before deciding what happens.
	/// </summary>
	public void EnterMirror(GameObject mirror)
	{
		actionObject = mirror;
		WalkTo(actionObject, true);
		ChangeState((int)PLAYER_STATE.MIRROR_IN);
	}

	/// <summary>
	/// Stores the resurface point, enters DIVE and stops movement. UpdateStateDive teleports to
	/// walkToPoint when the dive clip ends, so the point must be set before the state change.
	/// </summary>
	public void Dive(Vector3 endLocation)
	{
		walkToPoint = endLocation;
		walkToPoint.x = Mathf.Round(walkToPoint.x);
		walkToPoint.y = Mathf.Round(walkToPoint.y);	

		ChangeState((int)PLAYER_STATE.DIVE);
		SetMode(MODE.CUTSCENE);
		movement.StopDead();
	}

	/// <summary>
	/// Diving needs the human form and no game object on the player's own tile.
	/// </summary>
	public bool CanDive()
	{
		//human form
		if(GetForm()==PLAYER_FORM.HUMAN)
		{
			//no objects in way
			GameObject gameObjectCheck = GetObjectGame(DIRECTION.NONE);
			if(gameObjectCheck==null)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Begins digging the given mound. EnterStateDig reads actionObject, so it is assigned before
	/// the state change.
	/// </summary>
	public void DigDirtMound(GameObject dirtMound)
	{
		actionObject = dirtMound;
		ChangeState((int)PLAYER_STATE.DIG);
		SetMode(MODE.CUTSCENE);
	}

	public void Swipe()
	{
		ChangeState((int)PLAYER_STATE.SWIPE_BEGIN);
	}

	public void Interact()
	{
		ChangeState((int)PLAYER_STATE.INTERACT_BEGIN);
	}

	public void InteractShort()
	{
		ChangeState((int)PLAYER_STATE.INTERACT_SHORT_BEGIN);
	}

	public void InteractFail()
	{
		ChangeState((int)PLAYER_STATE.INTERACT_FAIL_BEGIN);
	}

	public void Scan()
	{
		ChangeState((int)PLAYER_STATE.SCAN_BEGIN);
	}

	/// <summary>
	/// Reads health before removing one point, so the last point plays DIE: with health 2 the
	/// player is hit and left on 1, and with health 1 the player dies.
	/// </summary>
	public void Hit()
	{
		int curHealth = ScriptMenuGame.instance.GetHealth();
		if(curHealth>1)
		{
			ChangeState((int)PLAYER_STATE.HIT);
		}
		else
		{
			ChangeState((int)PLAYER_STATE.DIE);
		}
		ScriptMenuGame.instance.RemoveHealth(1);
	}

	/// <summary>
	/// Refreshes both direction fields and the state timer before dispatching, so every state
	/// update sees this frame's facing and time in state. NONE is the startup state and moves
	/// straight to STAND.
	/// </summary>
	void UpdateState(bool step)
	{
		lastDirection = currentDirection;
		currentDirection = movement.GetDirection();

		stateTimer += Time.deltaTime;

		switch(currentState)
		{
		case PLAYER_STATE.STAND:
			UpdateStateStand(step);
			break;
		case PLAYER_STATE.WALK:
			UpdateStateWalk(step);
			break;
		case PLAYER_STATE.PUSH:
			UpdateStatePush(step);
			break;
		case PLAYER_STATE.TRANSFORM_WOLF:
			UpdateStateTransformWolf(step);
			break;
		case PLAYER_STATE.TRANSFORM_HUMAN:
			UpdateStateTransformHuman(step);
			break;
		case PLAYER_STATE.PULL:
			UpdateStatePull(step);
			break;
		case PLAYER_STATE.WINDOW_IN:
			UpdateStateWindowIn(step);
			break;
		case PLAYER_STATE.DIVE:
			UpdateStateDive(step);
			break;
		case PLAYER_STATE.SURFACE:
			UpdateStateSurface(step);
			break;
		case PLAYER_STATE.DIG:
			UpdateStateDig(step);
			break;
		case PLAYER_STATE.SWIPE_BEGIN:
			UpdateStateSwipeBegin(step);
			break;
		case PLAYER_STATE.INTERACT_SHORT_BEGIN:
			UpdateStateInteractShortBegin(step);
			break;
		case PLAYER_STATE.INTERACT_SHORT_END:
			UpdateStateInteractShortEnd(step);
			break;
		case PLAYER_STATE.INTERACT_BEGIN:
			UpdateStateInteractBegin(step);
			break;
		case PLAYER_STATE.INTERACT_END:
			UpdateStateInteractEnd(step);
			break;
		case PLAYER_STATE.INTERACT_FAIL_BEGIN:
			UpdateStateInteractFailBegin(step);
			break;
		case PLAYER_STATE.INTERACT_FAIL_END:
			UpdateStateInteractFailEnd(step);
			break;
		case PLAYER_STATE.SCAN_BEGIN:
			UpdateStateScanBegin(step);
			break;
		case PLAYER_STATE.SCAN_LOOP:
			UpdateStateScanLoop(step);
			break;
		case PLAYER_STATE.SCAN_END:
			UpdateStateScanEnd(step);
			break;
		case PLAYER_STATE.IDLE:
			UpdateStateIdle(step);
			break;
		case PLAYER_STATE.WINDOW_OUT:
			UpdateStateWindowOut(step);
			break;
		case PLAYER_STATE.HEADSHAKE:
			UpdateStateHeadshake(step);
			break;
		case PLAYER_STATE.SWIPE_END:
			UpdateStateSwipeEnd(step);
			break;
		case PLAYER_STATE.INTERACT_CONTROL_BEGIN:
			UpdateStateInteractControlBegin(step);
			break;
		case PLAYER_STATE.INTERACT_CONTROL_END:
			UpdateStateInteractControlEnd(step);
			break;
		case PLAYER_STATE.INTERACT_MID:
			UpdateStateInteractMid(step);
			break;
		case PLAYER_STATE.PULL_FAILING:
			UpdateStatePullFailing(step);
			break;
		case PLAYER_STATE.SUCCESS_DANCE:
			UpdateStateSuccessDance(step);
			break;
		case PLAYER_STATE.HIT:
			UpdateStateHit(step);
			break;
		case PLAYER_STATE.DIE:
			UpdateStateDie(step);
			break;
		case PLAYER_STATE.DEAD:
			UpdateStateDead(step);
			break;
		case PLAYER_STATE.MIRROR_IN:
			UpdateStateMirrorIn(step);
			break;
		case PLAYER_STATE.MIRROR_OUT:
			UpdateStateMirrorOut(step);
			break;
		case PLAYER_STATE.MIRROR_TRAPPED:
			UpdateStateMirrorTrapped(step);
			break;
		case PLAYER_STATE.NONE:
			ChangeState((int)PLAYER_STATE.STAND);
			break;
		}
	}

	/// <summary>
	/// Sets the form without the transform animation, then re-applies the sprite swap and animation
	/// through UpdateSpriteFromLoad.
	/// </summary>
	public void SetForm(PLAYER_FORM newForm)
	{
		form = newForm;
		StartCoroutine(UpdateSpriteFromLoad());
	}

	/// <summary>
	/// Sets the new form's speed now, but the form field and sprite only change in the transform
	/// state's Exit method once the animation ends.
	/// </summary>
	public void ChangeForm()
	{
		if(GetForm()==PLAYER_FORM.HUMAN)
		{
			movement.speed = ObjectPlayer.wolfSpeed;
			ChangeState((int)PLAYER_STATE.TRANSFORM_WOLF);
		}
		else
		{
			movement.speed = ObjectPlayer.humanSpeed;
			ChangeState((int)PLAYER_STATE.TRANSFORM_HUMAN);
		}
	}

	/// <summary>
	/// Changing form is allowed only when both the NoAmulet and InSplitMirror flags are off, where
	/// null, empty and "0" all count as off.
	/// </summary>
	public bool CanChangeForm()
	{
		string noAmuletCheck = ScriptMain.instance.Get("NoAmulet");
		string inMirrorCheck = ScriptMain.instance.Get("InSplitMirror");
		if(noAmuletCheck==null || noAmuletCheck!=null && (noAmuletCheck.Length==0 || noAmuletCheck=="0"))
		{
			if(inMirrorCheck==null || inMirrorCheck!=null && (inMirrorCheck.Length==0 || inMirrorCheck=="0"))
			{
				return true;
			}
		}
		return false;
	}

	public PLAYER_FORM GetForm()
	{
		return form;
	}

	/// <summary>
	/// Runs the old state's Exit, then the new state's Enter, then stores newState and resets
	/// stateTimer. Because currentState still holds the old state during Enter, EnterStateStand can
	/// tell it came from PULL. stateTimer is reset after Enter, so timing starts from the moment
	/// the new state is fully entered. Values outside both switches run no handlers but are still
	/// stored.
	/// </summary>
	public override void ChangeState(int newState)
	{
		//check old state
		switch(currentState)
		{
		case PLAYER_STATE.STAND:
			ExitStateStand();
			break;
		case PLAYER_STATE.WALK:
			ExitStateWalk();
			break;
		case PLAYER_STATE.PUSH:
			ExitStatePush();
			break;
		case PLAYER_STATE.TRANSFORM_WOLF:
			ExitStateTransformWolf();
			break;
		case PLAYER_STATE.TRANSFORM_HUMAN:
			ExitStateTransformHuman();
			break;
		case PLAYER_STATE.PULL:
			ExitStatePull();
			break;
		case PLAYER_STATE.WINDOW_IN:
			ExitStateWindowIn();
			break;
		case PLAYER_STATE.DIVE:
			ExitStateDive();
			break;
		case PLAYER_STATE.SURFACE:
			ExitStateSurface();
			break;
		case PLAYER_STATE.DIG:
			ExitStateDig();
			break;
		case PLAYER_STATE.SWIPE_BEGIN:
			ExitStateSwipeBegin();
			break;
		case PLAYER_STATE.INTERACT_BEGIN:
			ExitStateInteractBegin();
			break;
		case PLAYER_STATE.INTERACT_END:
			ExitStateInteractEnd();
			break;
		case PLAYER_STATE.INTERACT_SHORT_BEGIN:
			ExitStateInteractShortBegin();
			break;
		case PLAYER_STATE.INTERACT_SHORT_END:
			ExitStateInteractShortEnd();
			break;
		case PLAYER_STATE.INTERACT_FAIL_BEGIN:
			ExitStateInteractFailBegin();
			break;
		case PLAYER_STATE.INTERACT_FAIL_END:
			ExitStateInteractFailEnd();
			break;
		case PLAYER_STATE.SCAN_BEGIN:
			ExitStateScanBegin();
			break;
		case PLAYER_STATE.SCAN_LOOP:
			ExitStateScanLoop();
			break;
		case PLAYER_STATE.SCAN_END:
			ExitStateScanEnd();
			break;
		case PLAYER_STATE.IDLE:
			ExitStateIdle();
			break;
		case PLAYER_STATE.WINDOW_OUT:
			ExitStateWindowOut();
			break;
		case PLAYER_STATE.HEADSHAKE:
			ExitStateHeadshake();
			break;
		case PLAYER_STATE.SWIPE_END:
			ExitStateSwipeEnd();
			break;
		case PLAYER_STATE.INTERACT_CONTROL_BEGIN:
			ExitStateInteractControlBegin();
			break;
		case PLAYER_STATE.INTERACT_CONTROL_END:
			ExitStateInteractControlEnd();
			break;
		case PLAYER_STATE.INTERACT_MID:
			ExitStateInteractMid();
			break;
		case PLAYER_STATE.PULL_FAILING:
			ExitStatePullFailing();
			break;
		case PLAYER_STATE.SUCCESS_DANCE:
			ExitStateSuccessDance();
			break;
		case PLAYER_STATE.HIT:
			ExitStateHit();
			break;
		case PLAYER_STATE.DIE:
			ExitStateDie();
			break;
		case PLAYER_STATE.DEAD:
			ExitStateDead();
			break;
		case PLAYER_STATE.MIRROR_IN:
			ExitStateMirrorIn();
			break;
		case PLAYER_STATE.MIRROR_OUT:
			ExitStateMirrorOut();
			break;
		case PLAYER_STATE.MIRROR_TRAPPED:
			ExitStateMirrorTrapped();
			break;
		}

		//check new state
		switch((PLAYER_STATE)newState)
		{
		case PLAYER_STATE.STAND:
			EnterStateStand();
			break;
		case PLAYER_STATE.WALK:
			EnterStateWalk();
			break;
		case PLAYER_STATE.PUSH:
			EnterStatePush();
			break;
		case PLAYER_STATE.TRANSFORM_WOLF:
			EnterStateTransformWolf();
			break;
		case PLAYER_STATE.TRANSFORM_HUMAN:
			EnterStateTransformHuman();
			break;
		case PLAYER_STATE.PULL:
			EnterStatePull();
			break;
		case PLAYER_STATE.WINDOW_IN:
			EnterStateWindowIn();
			break;
		case PLAYER_STATE.DIVE:
			EnterStateDive();
			break;
		case PLAYER_STATE.SURFACE:
			EnterStateSurface();
			break;
		case PLAYER_STATE.DIG:
			EnterStateDig();
			break;
		case PLAYER_STATE.SWIPE_BEGIN:
			EnterStateSwipeBegin();
			break;
		case PLAYER_STATE.INTERACT_BEGIN:
			EnterStateInteractBegin();
			break;
		case PLAYER_STATE.INTERACT_END:
			EnterStateInteractEnd();
			break;
		case PLAYER_STATE.INTERACT_SHORT_BEGIN:
			EnterStateInteractShortBegin();
			break;
		case PLAYER_STATE.INTERACT_SHORT_END:
			EnterStateInteractShortEnd();
			break;
		case PLAYER_STATE.INTERACT_FAIL_BEGIN:
			EnterStateInteractFailBegin();
			break;
		case PLAYER_STATE.INTERACT_FAIL_END:
			EnterStateInteractFailEnd();
			break;
		case PLAYER_STATE.SCAN_BEGIN:
			EnterStateScanBegin();
			break;
		case PLAYER_STATE.SCAN_LOOP:
			EnterStateScanLoop();
			break;
		case PLAYER_STATE.SCAN_END:
			EnterStateScanEnd();
			break;
		case PLAYER_STATE.IDLE:
			EnterStateIdle();
			break;
		case PLAYER_STATE.WINDOW_OUT:
			EnterStateWindowOut();
			break;
		case PLAYER_STATE.HEADSHAKE:
			EnterStateHeadshake();
			break;
		case PLAYER_STATE.SWIPE_END:
			EnterStateSwipeEnd();
			break;
		case PLAYER_STATE.INTERACT_CONTROL_BEGIN:
			EnterStateInteractControlBegin();
			break;
		case PLAYER_STATE.INTERACT_CONTROL_END:
			EnterStateInteractControlEnd();
			break;
		case PLAYER_STATE.INTERACT_MID:
			EnterStateInteractMid();
			break;
		case PLAYER_STATE.PULL_FAILING:
			EnterStatePullFailing();
			break;
		case PLAYER_STATE.SUCCESS_DANCE:
			EnterStateSuccessDance();
			break;
		case PLAYER_STATE.HIT:
			EnterStateHit();
			break;
		case PLAYER_STATE.DIE:
			EnterStateDie();
			break;
		case PLAYER_STATE.DEAD:
			EnterStateDead();
			break;
		case PLAYER_STATE.MIRROR_IN:
			EnterStateMirrorIn();
			break;
		case PLAYER_STATE.MIRROR_OUT:
			EnterStateMirrorOut();
			break;
		case PLAYER_STATE.MIRROR_TRAPPED:
			EnterStateMirrorTrapped();
			break;
		}

		currentState = (PLAYER_STATE)newState;
		stateTimer = 0.0f;
	}

	//---

	private void EnterStateStand()
	{
		//continue movement into wall if just pulling
		CanMoveAll(currentDirection);

		if(currentState==PLAYER_STATE.PULL)
		{
			// Pulling moves the player away from the object, so on stopping the facing is flipped
			// back toward it.
			currentDirection = MovementBase.OppositeDirection(currentDirection);
			lastDirection = currentDirection;
			movement.SetDirection(currentDirection);
		}

		if (currentState != PLAYER_STATE.PULL && pushFail)
		{
			pushFail = false;
			PlayPushFailAnim();
			pushFailing = true;
		}
		else
		{
			PlayStandAnim();
		}

		idleTimer=0.0f;
		// A new random idle wait is chosen on every entry into STAND, so idle animations come at
		// irregular times.
		idleTime = UnityEngine.Random.Range(idleMin,idleMax);
	}

	/// <summary>
	/// Also runs from UpdateStateIdle, so movement input can break out of idle. Movement leads to
	/// PULL, PUSH, PULL_FAILING or WALK. The pull checks look at the tile behind the player, the
	/// opposite of the movement direction, because pulling walks backward. Pulling is chosen only
	/// when nothing ahead can be pushed.
	/// </summary>
	private void UpdateStateStand(bool step)
	{
		if(movement.IsMoving())
		{
			pushFail=false;
			pushFailing=false;
			if(step && form==PLAYER_FORM.WOLF && input.GetAction2() && CanPull(MovementBase.OppositeDirection(currentDirection)) && !CanPush(currentDirection))
			{
				ChangeState((int)PLAYER_STATE.PULL);
			}
			else if(step && form==PLAYER_FORM.WOLF && input.GetAction2() && CanPush(currentDirection))
			{
				ChangeState((int)PLAYER_STATE.PUSH);
			}
			else if(step && form==PLAYER_FORM.WOLF && input.GetAction2() && CheckPushable(MovementBase.OppositeDirection(currentDirection)) && !CanPull(MovementBase.OppositeDirection(currentDirection)))
			{
				ChangeState((int)PLAYER_STATE.PULL_FAILING);
			}
			else
			{
				ChangeState((int)PLAYER_STATE.WALK);
			}
		}
		else if(pushFail)
		{
			pushFail = false;
			// A raised pushFail starts the strain animation only when no clip is running, so it
			// doesn't cut into another animation.
			if(!sprite.IsAnimating())
			{
				PlayPushFailAnim();
				pushFailing=true;
			}
		}
		else
		{
			//push failing
			bool clearFail=false;

			// While standing still, holding the button next to something that can be pushed or
			// pulled ends a strain animation but keeps the flag state. Otherwise the stand clip
			// replays when the player turned or a strain animation needs clearing.
			if(form==PLAYER_FORM.WOLF && input.GetAction2())
			{
				if(CanPull(currentDirection) || CanPush(currentDirection))
				{
					if(pushFailing)
					{
						PlayStandAnim();
						pushFailing = false;
					}
					clearFail = false;
				}
				else
				{
					clearFail = true;
				}
			}
			else
			{
				clearFail = true;
			}

			if(clearFail)
			{
				if(form==PLAYER_FORM.WOLF && input.GetAction2())
				{
					if(pushFailing)
					{
						PlayStandAnim();
						pushFailing=false;
					}
				}
				else if(lastDirection!=currentDirection || pushFailing)
				{
					PlayStandAnim();
					pushFailing = false;
				}
			}
		}

		//start idle
		if(currentState==PLAYER_STATE.STAND && !swimming && !pushFailing && !ScriptMain.instance.IsPaused() && ScriptMenuGame.instance.conversationRunning==false)
		{
			idleTimer += Time.deltaTime;
			if(idleTimer>=idleTime)
			{
				ChangeState((int)PLAYER_STATE.IDLE);
			}
		}
	}

	private void ExitStateStand()
	{
		pushFailing=false;
	}

	private void EnterStateWalk()
	{
		PlayWalkAnim();
	}

	private void UpdateStateWalk(bool step)
	{
		if(!movement.IsMoving())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
		else if(step && form==PLAYER_FORM.WOLF && input.GetAction2() && CanPull(MovementBase.OppositeDirection(currentDirection)) && !CanPush(currentDirection))
		{
			ChangeState((int)PLAYER_STATE.PULL);
		}
		else if(step && form==PLAYER_FORM.WOLF && input.GetAction2() && CanPush(currentDirection))
		{
			ChangeState((int)PLAYER_STATE.PUSH);
		}
		else if(step && form==PLAYER_FORM.WOLF && input.GetAction2() && CheckPushable(MovementBase.OppositeDirection(currentDirection)) && !CanPull(MovementBase.OppositeDirection(currentDirection)))
		{
			ChangeState((int)PLAYER_STATE.PULL_FAILING);
		}
		else if(lastDirection!=currentDirection)
		{
			PlayWalkAnim();
		}
	}

	private void ExitStateWalk()
	{
	}

	/// <summary>
	/// Pushing is entered only by a wolf, which is why ExitStatePush restores wolf speed.
	/// </summary>
	private void EnterStatePush()
	{
		pushing = true;
		movement.speed = pushSpeed;
		PlayPushAnim();
		dragSound.PlayAudioSource();
	}

	private void UpdateStatePush(bool step)
	{
		if(!movement.IsMoving())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
		else
		{
			//can't push anymore
			if(step && (!CanPush(currentDirection) || !input.GetAction2()))
			{
				//if still pulling stay pulled
				if(input.GetAction2() && CanPull(MovementBase.OppositeDirection(currentDirection)))
				{
					ChangeState((int)PLAYER_STATE.PULL);
				}
				else
				{
					if(!CanMove(currentDirection))
					{
						movement.StopDead();
						ChangeState((int)PLAYER_STATE.STAND);
					}
					else
					{
						ChangeState((int)PLAYER_STATE.WALK);
					}
				}
			}
			else
			{
				if(lastDirection!=currentDirection)
				{
					// On a turn, the object pushed until now is snapped one tile ahead in the
					// previous direction before a new object is looked up.
					if(pushObject)
					{
						pushObject.transform.position = transform.position + MovementBase.GetDirectionOffset(lastDirection);
					}
					PlayPushAnim();
				}
				
				// The pushed object is looked up each frame and placed one tile ahead of the
				// player in the facing direction, so it moves in step with the player.
				pushObject = GetObjectGamePushable(currentDirection);

				if(pushObject)
				{
					pushObject.transform.position = transform.position + MovementBase.GetDirectionOffset(currentDirection);
				}
			}
		}
	}

	/// <summary>
	/// Puts the pushed object on the tile ahead in the last direction and lets its ObjectGame
	/// update from the external move. It also sets the FirstMovedObject flag.
	/// </summary>
	private void ExitStatePush()
	{
		pushing = false;
		dragSound.StopAudioSource(false);
		movement.speed = wolfSpeed;

		if(pushObject)
		{
			pushObject.transform.position = transform.position + MovementBase.GetDirectionOffset(lastDirection);
			// Run again for the final position. Its return value is not used.
			CanPush(lastDirection);
			ObjectGame objectGame = pushObject.GetComponent<ObjectGame>();
			if(objectGame)
			{
				objectGame.UpdateExternalMovement();
			}
			pushObject = null;
		}

		ScriptMain.instance.Set("FirstMovedObject","1");
	}

	/// <summary>
	/// Faces down, stops and plays the transform clip while still showing the human sprite. There
	/// is a 90% chance of Transform1 with its sound, otherwise Transform2 with a special sound.
	/// </summary>
	private void EnterStateTransformWolf()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);

		//face direction
		FaceDirection(DIRECTION.DOWN);

		//play transform anim
		if(UnityEngine.Random.value<0.9f)
		{ 
			ScriptMain.instance.managerAudio.PlayAudio("sfx_transform_wolf");
			sprite.PlayAnim("Transform1");
		}
		else
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_transform_wolf_special");
			sprite.PlayAnim("Transform2");
		}

		movement.StopDead();
	}

	private void UpdateStateTransformWolf(bool step)
	{
		//end of animation, return to normal
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}

	/// <summary>
	/// The actual form switch happens here, after the clip ends: the wolf sprite is shown, the form
	/// and script variable are updated, and control is handed back to the player.
	/// </summary>
	private void ExitStateTransformWolf()
	{
		//cleanup
		wolfSprite.Hide(false);
		humanSprite.Hide(true);
		this.form=PLAYER_FORM.WOLF;
		ScriptMain.instance.Set("PLAYER_FORM","WOLF");
		sprite = wolfSprite;
		//end cutscene
		SetMode(MODE.INTERACTIVE);
	}

	/// <summary>
	/// Same sequence in the other direction, with one transform sound for both clip variants.
	/// </summary>
	private void EnterStateTransformHuman()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);

		//face direction
		FaceDirection(DIRECTION.DOWN);

		//play transform anim
		if(UnityEngine.Random.value<0.9f)
			sprite.PlayAnim("Transform1");
		else
			sprite.PlayAnim("Transform2");
		ScriptMain.instance.managerAudio.PlayAudio("sfx_transform_human");

		movement.StopDead();
	}

	private void UpdateStateTransformHuman(bool step)
	{
		//end of animation, return to normal
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}

	private void ExitStateTransformHuman()
	{
		//cleanup
		wolfSprite.Hide(true);
		humanSprite.Hide(false);
		this.form=PLAYER_FORM.HUMAN;
		ScriptMain.instance.Set("PLAYER_FORM","HUMAN");
		sprite = humanSprite;
		//end cutscene
		SetMode(MODE.INTERACTIVE);
	}

	/// <summary>
	/// Entering PULL raises the layer by one and ExitStatePull lowers it by one. Because
	/// ChangeState always runs the old state's Exit, the pair stays balanced as long as the player
	/// only leaves this state through ChangeState. PULL_FAILING uses the same pairing.
	/// </summary>
	private void EnterStatePull()
	{
		pushing = true;
		movement.speed = pullSpeed;
		PlayPullAnim();
		layer++;
		dragSound.PlayAudioSource();
	}

	private void UpdateStatePull(bool step)
	{
		//can't pull anymore
		if(!movement.IsMoving())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
		else
		{
			//stop pull while pushing in opposite direction
			if(step && (!input.GetAction2() || !CanPull(MovementBase.OppositeDirection(currentDirection)) || CanPush(currentDirection)))
			{
				//if still pushing stay pushed
				if(form==PLAYER_FORM.WOLF && input.GetAction2() && CanPush(currentDirection))
				{
					ChangeState((int)PLAYER_STATE.PUSH);
				}
				else
				{
					ChangeState((int)PLAYER_STATE.WALK);
				}
			}
			else
			{
				if(lastDirection!=currentDirection)
				{
					if(pullObject)
					{
						pullObject.transform.position = transform.position - MovementBase.GetDirectionOffset(lastDirection);
					}
					PlayPullAnim();
				}

				// The pulled object sits one tile behind the player, the opposite of the movement
				// direction, and is repositioned every frame.
				pullObject = GetObjectGamePushable(MovementBase.OppositeDirection(currentDirection));

				if(pullObject)
				{
					pullObject.transform.position = transform.position - MovementBase.GetDirectionOffset(currentDirection);
				}
			}
		}			
	}

	/// <summary>
	/// Leaves the pulled object on the tile behind in the last direction, then restores the layer,
	/// the drag sound and wolf speed.
	/// </summary>
	private void ExitStatePull()
	{
		pushing = false;
		layer--;
		dragSound.StopAudioSource(false);
		movement.speed = wolfSpeed;

		if(pullObject)
		{
			pullObject.transform.position = transform.position - MovementBase.GetDirectionOffset(lastDirection);
			CanPull(MovementBase.OppositeDirection(lastDirection));
			pullObject = null;
		}

		ScriptMain.instance.Set("FirstMovedObject","1");
	}

	private void EnterStateWindowIn()
	{
		PlayWindowInAnim();
	}

	/// <summary>
	/// In the normal order the player is teleported to the window's far side and climbs out. In the
	/// reverse order this clip is the second half, so the sequence simply ends.
	/// </summary>
	private void UpdateStateWindowIn(bool step)
	{
		if(!sprite.IsAnimating())
		{
			if(reverseWindow)
			{
				ChangeState((int)PLAYER_STATE.STAND);
			}
			else
			{
				transform.position = walkToPoint;
				ChangeState((int)PLAYER_STATE.WINDOW_OUT);
			}
		}
	}

	/// <summary>
	/// After a reverse sequence the player turns to face away from the window and gets control
	/// back.
	/// </summary>
	private void ExitStateWindowIn()
	{
		if(reverseWindow)
		{
			FaceDirection(MovementBase.OppositeDirection(currentDirection));
			SetMode(MODE.INTERACTIVE);
		}
	}

	/// <summary>
	/// DIVE and SURFACE each set cutscene mode and clear it on exit. The handover runs DIVE's exit
	/// before SURFACE's entry, so the cutscene count drops by one and rises again within the same
	/// ChangeState.
	/// </summary>
	private void EnterStateDive()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		//face direction
		FaceDirection(DIRECTION.DOWN);
		
		PlayDiveAnim();
		movement.StopDead();
		ScriptMain.instance.managerAudio.PlaySFX("sfx_dive_down");
	}
	
	private void UpdateStateDive(bool step)
	{
		if(!sprite.IsAnimating())
		{
			// The move to the resurface point happens while the player is out of sight, between
			// the dive and surface clips.
			transform.position = walkToPoint;
			ChangeState((int)PLAYER_STATE.SURFACE);
		}
	}
	
	private void ExitStateDive()
	{
		//end cutscene
		SetMode(MODE.INTERACTIVE);
	}
	
	private void EnterStateSurface()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		PlaySurfaceAnim();
		ScriptMain.instance.managerAudio.PlaySFX("sfx_dive_surface");
	}
	
	private void UpdateStateSurface(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateSurface()
	{
		//end cutscene
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateDig()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		//face direction
		FaceDirection(DIRECTION.DOWN);
		
		PlayDigAnim();

		//tell action object to change states
		if(actionObject)
		{
			ObjectGameDirtMound actionObjectComponent = actionObject.GetComponent<ObjectGameDirtMound>();
			if(actionObjectComponent)
			{
				actionObjectComponent.ChangeState((int)ObjectGameDirtMound.STATE.DIGGING);
			}
		}
	}

	private void UpdateStateDig(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}

	private void ExitStateDig()
	{
		//end cutscene
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateSwipeBegin()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		PlaySwipeAnim();
	}
	
	private void UpdateStateSwipeBegin(bool step)
	{
		//wait until animation hits a certain point
		if(sprite.GetCurAnim()==null || sprite.GetCurAnim().GetCurPosition()>=3)
		{
			ChangeState((int)PLAYER_STATE.SWIPE_END);
		}
	}
	
	private void ExitStateSwipeBegin()
	{
	}

	private void EnterStateInteractBegin()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		PlayInteractAnim();
	}
	
	private void UpdateStateInteractBegin(bool step)
	{
		//wait until animation hits a certain point
		if(sprite.GetCurAnim()==null || sprite.GetCurAnim().GetCurPosition()>=15)
		{
			ChangeState((int)PLAYER_STATE.INTERACT_MID);
		}
	}
	
	private void ExitStateInteractBegin()
	{
	}

	private void EnterStateInteractEnd()
	{
	}
	
	private void UpdateStateInteractEnd(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateInteractEnd()
	{
		//done with cutscene
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateInteractShortBegin()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		PlayInteractShortAnim();
	}
	
	private void UpdateStateInteractShortBegin(bool step)
	{
		//wait until animation hits a certain point
		if(sprite.GetCurAnim()==null || sprite.GetCurAnim().GetCurPosition()>=3)
		{
			// The swish plays at the moment the item changes hands, between the two stages of the
			// short interaction.
			ScriptMain.instance.managerAudio.PlaySFX("sfx_give_take_swish");
			ChangeState((int)PLAYER_STATE.INTERACT_SHORT_END);
		}
	}
	
	private void ExitStateInteractShortBegin()
	{
	}
	
	private void EnterStateInteractShortEnd()
	{
	}
	
	private void UpdateStateInteractShortEnd(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateInteractShortEnd()
	{
		//done with cutscene
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateInteractFailBegin()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		PlayInteractFailAnim();
	}
	
	private void UpdateStateInteractFailBegin(bool step)
	{
		//wait until animation hits a certain point
		if(sprite.GetCurAnim()==null || (form==PLAYER_FORM.HUMAN && sprite.GetCurAnim().GetCurPosition()>=4) ||
			(form==PLAYER_FORM.WOLF && sprite.GetCurAnim().GetCurPosition()>=4))
		{
			ChangeState((int)PLAYER_STATE.INTERACT_FAIL_END);
		}
	}
	
	private void ExitStateInteractFailBegin()
	{
	}
	
	private void EnterStateInteractFailEnd()
	{
	}
	
	private void UpdateStateInteractFailEnd(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateInteractFailEnd()
	{
		//done with cutscene
		SetMode(MODE.INTERACTIVE);
	}

	/// <summary>
	/// The game is saved before the scan takes control.
	/// </summary>
	private void EnterStateScanBegin()
	{
		//save game on open of scan
		ScriptMain.instance.SaveGame(true);

		//start cutscene
		SetMode(MODE.CUTSCENE);

		//check if should check last directions for secret
		if(lastDirections.Count>0)
		{
			object[] dirArray = lastDirections.ToArray();

			//left or right
			if(currentDirection==DIRECTION.LEFT || currentDirection==DIRECTION.RIGHT)
			{
				//if old direction was down
				if((DIRECTION)dirArray[0]==DIRECTION.DOWN)
				{
					specialScan=true;
				}
			}
		}
		else
		{
			specialScan=false;
		}

		if(specialScan)
		{
			PlayScanSpecialAnim();
		}
		else
		{
			PlayScanAnim();
		}
	}
	
	/// <summary>
	/// The begin stage hands over at frame 4, or 5 for the special scan. The loop stage then
	/// freezes the clip at frame 7, or 10.
	/// </summary>
	private void UpdateStateScanBegin(bool step)
	{
		//NOTE: will pause at 7 for a loop
		if(sprite.GetCurAnim()==null || (!specialScan && sprite.GetCurAnim().GetCurPosition()>=4) ||
			(specialScan && sprite.GetCurAnim().GetCurPosition()>=5))
		{
			ChangeState((int)PLAYER_STATE.SCAN_LOOP);
		}
	}
	
	private void ExitStateScanBegin()
	{
	}

	private void EnterStateScanLoop()
	{
	}
	
	/// <summary>
	/// Only pauses the clip. This state has no exit of its own; the scan continues when ChangeState
	/// is called with SCAN_END, which unpauses the clip.
	/// </summary>
	private void UpdateStateScanLoop(bool step)
	{
		//pause anim at loop and wait for timer
		if(sprite.IsAnimating() && sprite.GetCurAnim()!=null)
		{
			if((!specialScan&&sprite.GetCurAnim().GetCurPosition()>=7)||(specialScan&&sprite.GetCurAnim().GetCurPosition()>=10))
			{
				sprite.PauseAnim();
			}
		}
	}
	
	private void ExitStateScanLoop()
	{
	}

	private void EnterStateScanEnd()
	{
		//continue anim after timer is done
		sprite.UnpauseAnim();
	}
	
	private void UpdateStateScanEnd(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateScanEnd()
	{
		specialScan=false;
		//done with cutscene
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateIdle()
	{
		PlayIdleAnim();
	}
	
	/// <summary>
	/// Runs the stand logic first so input can leave idle for WALK, PUSH or PULL. If that hasn't
	/// already changed state, the end of the idle clip returns to STAND.
	/// </summary>
	private void UpdateStateIdle(bool step)
	{
		//return if direction is pressed
		UpdateStateStand(step);
		
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateIdle()
	{
	}

	private void EnterStateWindowOut()
	{
		PlayWindowOutAnim();
	}

	/// <summary>
	/// In the normal order climbing out ends the sequence. In the reverse order it is the first
	/// half, so the player is teleported and the WINDOW_IN clip plays next.
	/// </summary>
	private void UpdateStateWindowOut(bool step)
	{
		if(!sprite.IsAnimating())
		{
			if(reverseWindow)
			{
				transform.position = walkToPoint;
				ChangeState((int)PLAYER_STATE.WINDOW_IN);
			}
			else
			{
				ChangeState((int)PLAYER_STATE.STAND);
			}
		}
	}

	/// <summary>
	/// Control is returned here only for the normal order. The reverse order returns it in
	/// ExitStateWindowIn.
	/// </summary>
	private void ExitStateWindowOut()
	{
		if(!reverseWindow)
		{
			SetMode(MODE.INTERACTIVE);
		}
	}

	private void EnterStateHeadshake()
	{
		PlayHeadshakeAnim();
		SetMode(MODE.CUTSCENE);
	}

	private void UpdateStateHeadshake(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}

	private void ExitStateHeadshake()
	{
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateSwipeEnd()
	{
	}

	private void UpdateStateSwipeEnd(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}

	private void ExitStateSwipeEnd()
	{
		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateInteractControlBegin()
	{
		//start cutscene
		SetMode(MODE.CUTSCENE);
		
		PlayInteractControlAnim();
	}
	
	private void UpdateStateInteractControlBegin(bool step)
	{
		//wait until animation hits a certain point
		if(sprite.GetCurAnim()==null || sprite.GetCurAnim().GetCurPosition()>=5)
		{
			ChangeState((int)PLAYER_STATE.INTERACT_CONTROL_END);
		}
	}
	
	private void ExitStateInteractControlBegin()
	{
	}
	
	private void EnterStateInteractControlEnd()
	{
	}
	
	private void UpdateStateInteractControlEnd(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateInteractControlEnd()
	{
		//done with cutscene
		SetMode(MODE.INTERACTIVE);
	}

	/// <summary>
	/// Freezes the interaction clip at frame 15. UpdateStateInteractMid resumes it after one
	/// second, measured by stateTimer, and moves to INTERACT_END.
	/// </summary>
	private void EnterStateInteractMid()
	{
		//pause anim
		sprite.PauseAnim();
	}
	
	private void UpdateStateInteractMid(bool step)
	{
		//after timer is done continue anim
		if(stateTimer>=1.0f)
		{
			sprite.UnpauseAnim();
			ChangeState((int)PLAYER_STATE.INTERACT_END);
		}
	}
	
	private void ExitStateInteractMid()
	{
	}

	private void EnterStatePullFailing()
	{
		PlayPullAnim();
		layer++;
	}
	
	private void UpdateStatePullFailing(bool step)
	{
		// A failed pull holds the player in place. Releasing the button after a step lets the
		// player walk off. Once movement stops, the player turns back toward the object and
		// stands.
		if(movement.IsMoving())
		{
			if(step && form==PLAYER_FORM.WOLF && !input.GetAction2())
			{
				ChangeState((int)PLAYER_STATE.WALK);
			}
			else
			{
				movement.StopDead();
			}
		}
		else
		{
			FaceDirection(MovementBase.OppositeDirection(currentDirection));
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStatePullFailing()
	{
		layer--;
	}

	/// <summary>
	/// The success jingle pauses the current music, and ExitStateSuccessDance resumes it.
	/// </summary>
	private void EnterStateSuccessDance()
	{
		ScriptMenuGame.instance.DisplayIris(transform.position);

		PlaySuccessDanceAnim();

		//fade music out
		ScriptMain.instance.managerAudio.PauseCurrentMusic();
		
		ScriptMain.instance.managerAudio.PlaySFX("sfx_success_jingle");

		SetMode(MODE.CUTSCENE);
	}
	
	private void UpdateStateSuccessDance(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateSuccessDance()
	{
		//fade in music
		ScriptMain.instance.managerAudio.UnpauseCurrentMusic();

		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateHit()
	{
		SetMode(MODE.CUTSCENE);
		movement.StopDead();

		PlayHitAnim();
	}
	
	private void UpdateStateHit(bool step)
	{
		// Interactive mode is restored before returning to STAND because ExitStateHit does
		// nothing.
		if(!sprite.IsAnimating())
		{
			SetMode(MODE.INTERACTIVE);
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}
	
	private void ExitStateHit()
	{
	}

	private void EnterStateDie()
	{
		SetMode(MODE.CUTSCENE);
		movement.StopDead();

		PlayDieAnim();
	}

	private void UpdateStateDie(bool step)
	{
		// The room resets only after the clip has finished and at least 2 seconds have passed in
		// this state. DEAD then has no updates, so the player stays in it until something else
		// changes the state.
		if(!sprite.IsAnimating() && stateTimer>=2.0f)
		{
			ScriptMenuGame.instance.ResetRoom();
			ChangeState((int)PLAYER_STATE.DEAD);
		}
	}

	private void ExitStateDie()
	{
	}

	private void EnterStateDead()
	{
	}

	private void UpdateStateDead(bool step)
	{
	}

	private void ExitStateDead()
	{
	}

	/// <summary>
	/// The mirror sequence: MIRROR_IN walks to the mirror. A human entering from outside a split
	/// mirror goes to MIRROR_TRAPPED and is pushed back out. Otherwise the player's form is swapped
	/// with the mirror's, the InSplitMirror flag is updated, and MIRROR_OUT walks to the far side.
	/// For a mirror facing DOWN the upper sprite is shown while the player walks in.
	/// </summary>
	private void EnterStateMirrorIn()
	{
		PlayWalkAnim();

		//hide vertical
		if(actionObject)
		{
			ObjectGameSplitMirror mirrorComponent = actionObject.GetComponent<ObjectGameSplitMirror>();
			if(mirrorComponent)
			{
				if(mirrorComponent.GetDirection()==DIRECTION.DOWN)
				{
					mirrorComponent.switchToUpperSprite();
				}
			}
		}
	}

	private void UpdateStateMirrorIn(bool step)
	{
		if(!movement.IsMoving())
		{
			//check switch from split mirror state
			string inSplitMirrorCheck = ScriptMain.instance.Get("InSplitMirror");
			// The flag counts as off when it is null, empty or "0", and as on for any other value.
			bool inSplitMirror=true;
			if(inSplitMirrorCheck==null || inSplitMirrorCheck!=null && (inSplitMirrorCheck.Length==0 || inSplitMirrorCheck=="0"))
			{
				inSplitMirror=false;	
			}

			//move towards the back of the mirror before switching
			if(form==PLAYER_FORM.HUMAN && !inSplitMirror)
			{
				if(actionObject)
				{
					ObjectGameSplitMirror mirrorComponent = actionObject.GetComponent<ObjectGameSplitMirror>();
					if(mirrorComponent)
					{
						if(mirrorComponent.GetDirection()==DIRECTION.DOWN)
						{
							mirrorComponent.switchToLowerSprite();
						}
					}
				}

				ChangeState((int)PLAYER_STATE.MIRROR_TRAPPED);
			}
			else
			{
				//if in split mirror toggle sprite
				if(actionObject)
				{
					ObjectGameSplitMirror mirrorComponent = actionObject.GetComponent<ObjectGameSplitMirror>();
					if(mirrorComponent)
					{
						//set appropriate sprite
						if(mirrorComponent.GetDirection()==DIRECTION.DOWN)
						{
							mirrorComponent.switchToLowerSprite();
						}
						else
						{
							mirrorComponent.switchToUpperSprite();
						}

						//set forms
						if(form==PLAYER_FORM.HUMAN)
						{
							// The mirror is given the form the player is leaving behind. A human
							// becomes a wolf and clears InSplitMirror, and a wolf becomes a human
							// and sets it.
							mirrorComponent.SetForm(ObjectGameSplitMirror.FORM.WOLF);
						}
						else
						{
							mirrorComponent.SetForm(ObjectGameSplitMirror.FORM.HUMAN);
						}

						//walk to other side
						WalkTo(mirrorComponent.GetColliderLocation(mirrorComponent.GetDirection()),true);
					}
				}

				//update form and save setting
				if(form==PLAYER_FORM.HUMAN)
				{
					SetForm(PLAYER_FORM.WOLF);
					ScriptMain.instance.Set("InSplitMirror","0");
				}
				else
				{
					ScriptMain.instance.Set("InSplitMirror","1");
					SetForm(PLAYER_FORM.HUMAN);
				}

				ChangeState((int)PLAYER_STATE.MIRROR_OUT);
			}
		}
	}

	private void ExitStateMirrorIn()
	{
	}

	private void EnterStateMirrorOut()
	{
		PlayWalkAnim();
	}

	private void UpdateStateMirrorOut(bool step)
	{
		if(!movement.IsMoving())
		{
			ChangeState((int)PLAYER_STATE.STAND);
		}
	}

	/// <summary>
	/// After walking out, a mirror facing UP is switched to its lower sprite and control is handed
	/// back.
	/// </summary>
	private void ExitStateMirrorOut()
	{
		//hide vertical
		if(actionObject)
		{
			ObjectGameSplitMirror mirrorComponent = actionObject.GetComponent<ObjectGameSplitMirror>();
			if(mirrorComponent)
			{
				if(mirrorComponent.GetDirection()==DIRECTION.UP)
				{
					mirrorComponent.switchToLowerSprite();
				}
			}
		}

		SetMode(MODE.INTERACTIVE);
	}

	private void EnterStateMirrorTrapped()
	{
		PlayPushFailAnim();
	}

	/// <summary>
	/// After the strain clip the player leaves through MIRROR_OUT. ExitStateMirrorTrapped starts
	/// the walk out before MIRROR_OUT is entered.
	/// </summary>
	private void UpdateStateMirrorTrapped(bool step)
	{
		if(!sprite.IsAnimating())
		{
			ChangeState((int)PLAYER_STATE.MIRROR_OUT);
		}
	}

	private void ExitStateMirrorTrapped()
	{
		//toggle vertical split mirror sprites
		if(actionObject)
		{
			ObjectGameSplitMirror mirrorComponent = actionObject.GetComponent<ObjectGameSplitMirror>();
			if(mirrorComponent)
			{
				//set upper sprite
				if(mirrorComponent.GetDirection()==DIRECTION.UP)
				{
					mirrorComponent.switchToUpperSprite();
				}

				//walk to other side
				WalkTo(mirrorComponent.GetColliderLocation(mirrorComponent.GetDirection()),true);
			}
		}
	}

	//---

	void PlayStandAnim()
	{
		// Stand, walk and the other Play helpers pick a clip name from their table by
		// currentDirection. Swimming overrides the form, and the human form uses the lucas tables.
		if(swimming)
		{
			PlayAnim(swimIdleAnim[(int)currentDirection]);
		}
		else if(form==PLAYER_FORM.HUMAN)
		{
			PlayAnim(lucasStandAnim[(int)currentDirection]);
		}
		else
		{
			PlayAnim(standAnim[(int)currentDirection]);
		}
	}

	void PlayWalkAnim()
	{
		if(swimming)
		{
			PlayAnim(swimAnim[(int)currentDirection]);
		}
		else if(form==PLAYER_FORM.HUMAN)
		{
			PlayAnim(lucasWalkAnim[(int)currentDirection]);
		}
		else
		{
			PlayAnim(walkAnim[(int)currentDirection]);
		}
	}

	void PlayPushAnim()
	{
		PlayAnim(pushAnim[(int)currentDirection]);
	}

	/// <summary>
	/// Only the human has push-fail clips. The wolf strains with its normal push clip.
	/// </summary>
	void PlayPushFailAnim()
	{
		if(form==PLAYER_FORM.HUMAN)
		{
			PlayAnim(pushFailAnim[(int)currentDirection]);
		}
		else
		{
			PlayAnim(pushAnim[(int)currentDirection]);
		}
	}

	void PlayPullAnim()
	{
		// The pull clip is chosen by the opposite of the movement direction, so it faces the
		// object: walking LEFT while pulling plays PullE.
		PlayAnim(pullAnim[(int)MovementBase.OppositeDirection(currentDirection)]);
	}

	void PlayWindowInAnim()
	{
		// The reverse window sequence plays the opposite direction's clip backwards. Facing LEFT
		// this plays WindowInE in reverse.
		if(this.reverseWindow)
		{
			PlayAnim(windowInAnim[(int)MovementBase.OppositeDirection(currentDirection)],reverseWindow);
		}
		else
		{
			PlayAnim(windowInAnim[(int)currentDirection],reverseWindow);
		}
	}

	void PlayDiveAnim()
	{
		PlayAnim(diveAnim[(int)currentDirection]);
	}

	void PlaySurfaceAnim()
	{
		PlayAnim(surfaceAnim[(int)currentDirection]);
	}

	void PlayDigAnim()
	{
		PlayAnim(digAnim[(int)currentDirection]);
	}

	void PlaySwipeAnim()
	{
		PlayAnim(swipeAnim[(int)currentDirection]);
		
		ScriptMain.instance.managerAudio.PlaySFX("sfx_wolf_swipe");
	}

	void PlayInteractAnim()
	{
		PlayAnim(interactAnim[(int)currentDirection]);
	}

	void PlayInteractShortAnim()
	{
		if(form==PLAYER_FORM.HUMAN)
		{
			PlayAnim(interactShortAnim[(int)currentDirection]);
		}
		else
		{
			PlayAnim(swipeAnim[(int)currentDirection]);
		}
	}

	void PlayInteractFailAnim()
	{
		PlayAnim(interactFailAnim[(int)currentDirection]);

		if(form==PLAYER_FORM.WOLF)
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_wolf_headshake");
		}
	}

	void PlayScanAnim()
	{
		PlayAnim(scanAnim[(int)currentDirection]);
		
		ScriptMain.instance.managerAudio.PlayAudio("sfx_door_scan");
	}

	void PlayScanSpecialAnim()
	{
		PlayAnim(scanSpecialAnim[(int)currentDirection]);

		ScriptMain.instance.managerAudio.PlayAudio("sfx_sliding_door_fireball");
		ScriptMain.instance.managerAudio.PlayAudio("sfx_door_scan");
	}

	void PlayIdleAnim()
	{
		// There is about a 25% chance of the second idle, which for the wolf also howls.
		if(UnityEngine.Random.value>0.75f)
		{
			if(form==PLAYER_FORM.WOLF)
			{
				ScriptMain.instance.managerAudio.PlayAudio("sfx_howl");
			}
			PlayAnim(idle2Anim[(int)currentDirection]);
		}
		else
		{
			PlayAnim(idle1Anim[(int)currentDirection]);
		}
	}

	void PlayWindowOutAnim()
	{
		if(this.reverseWindow)
		{
			PlayAnim(windowOutAnim[(int)MovementBase.OppositeDirection(currentDirection)],reverseWindow);
		}
		else
		{
			PlayAnim(windowOutAnim[(int)currentDirection],reverseWindow);
		}
	}

	void PlayHeadshakeAnim()
	{
		PlayAnim(headshakeAnim[(int)currentDirection]);

		if(form==PLAYER_FORM.WOLF)
		{
			ScriptMain.instance.managerAudio.PlayAudio("sfx_wolf_headshake");
		}
	}

	void PlayInteractControlAnim()
	{
		PlayAnim(interactControlAnim[(int)currentDirection]);
		ScriptMain.instance.managerAudio.PlayAudio("sfx_switch_toggle");
	}

	void PlaySuccessDanceAnim()
	{
		// Picks from two named clips, about 75% SuccessDance1. It calls sprite directly, so the
		// '-' convention and the no-amulet swap are not applied.
		sprite.PlayAnim(UnityEngine.Random.value<0.75f?"SuccessDance1":"SuccessDance2");
	}

	void PlayHitAnim()
	{
		PlayAnim(hitAnim[(int)currentDirection]);
	}

	void PlayDieAnim()
	{
		PlayAnim(dieAnim[(int)currentDirection]);
	}

	/// <summary>
	/// While the no-amulet sprite is loaded, each clip first picks the container to show. Facing
	/// DOWN on land uses the no-amulet sprite in either form, and any other case uses the current
	/// form's sprite. Only the chosen container stays visible.
	/// </summary>
	void PlayAnim(string anim)
	{
		//human no amulet form
		if(humanNoAmuletSprite!=null)
		{
			if(currentDirection==DIRECTION.DOWN && !swimming)
			{
				sprite = humanNoAmuletSprite;
				humanNoAmuletSprite.Hide(false);
				wolfSprite.Hide(true);
				humanSprite.Hide(true);
			}
			else if(form==PLAYER_FORM.HUMAN)
			{
				sprite = humanSprite;
				humanNoAmuletSprite.Hide(true);
				wolfSprite.Hide(true);
				humanSprite.Hide(false);
			}
			else
			{
				sprite = wolfSprite;
				humanNoAmuletSprite.Hide(true);
				wolfSprite.Hide(false);
				humanSprite.Hide(true);
			}
		}

		PlayAnim(anim,false);
	}

	/// <summary>
	/// A leading '-' mirrors the sprite and plays the name without the dash, so "-SwimW" plays
	/// SwimW flipped. Any other name clears the flip. Empty names are not supported because the
	/// first character is always read.
	/// </summary>
	void PlayAnim(string anim, bool reverse)
	{
		if(anim[0]=='-')
		{
			FlipSpriteX(true);
			if(reverse)
			{
				sprite.PlayAnimInReverse(anim.Substring(1));
			}
			else
			{
				sprite.PlayAnim(anim.Substring(1));
			}
		}
		else
		{
			FlipSpriteX(false);
			if(reverse)
			{
				sprite.PlayAnimInReverse(anim);
			}
			else
			{
				sprite.PlayAnim(anim);
			}
		}
	}

	/// <summary>
	/// Flips by setting the sign of the x scale while keeping its size, so calling it twice with
	/// the same flag changes nothing.
	/// </summary>
	void FlipSpriteX(bool flip)
	{
		if(flip)
		{
			Vector3 scale = sprite.transform.localScale;
			scale.x = Mathf.Abs(scale.x)*-1.0f;
			sprite.transform.localScale = scale;
		}
		else
		{
			Vector3 scale = sprite.transform.localScale;
			scale.x = Mathf.Abs(scale.x);
			sprite.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Draws the player's marker at its grid-rounded position, with z set from the layer. The
	/// editor shows a plane with the standing art, and play mode shows an icon.
	/// </summary>
	void OnDrawGizmos()
	{
		Vector3 location = transform.position;

		location.x = Mathf.Round(location.x);
		location.y = Mathf.Round(location.y);
		location.z = -layer;

		if(!Application.isPlaying)
		{
			DrawPlaneGizmo(
				"assets/3_raw/Animation/Characters/Lucas/StandS.png",
				location);
		}
		else
		{
			Gizmos.DrawIcon(location, "Player.png");
		}
	}

}
