/*
 * Models a lock-picked door with LOCKED, UNLOCKED and OPEN states, keeping its unlocked status per
 * scene in ScriptMain under the scene name plus _LOCKPICKDOOR_UNLOCKED. Awake starts the door
 * UNLOCKED when that value is 1, and entering OPEN writes 1 back. The first opening in a scene,
 * detected because the value is not yet 1, can complete the current room and sets the flag that
 * IsFirstUnlock reports.
 */
using UnityEngine;

public class ObjectGameLockPickDoor : ObjectGame
{
    public enum STATE
    {
        OPEN = 0,
        LOCKED,
        UNLOCKED,
        NONE,
    }

    static string LockPickDoorPostFix = "_LOCKPICKDOOR_UNLOCKED";
    private bool firstUnlock = false;
    public STATE currentState = STATE.LOCKED;
    private STATE lastState = STATE.NONE;
	
	public bool completeRoomOnOpen = true;
	
    protected override void Awake()
    {
        base.Awake();

        // Only the value 1 changes the start state; anything else keeps the inspector value,
        // LOCKED by default.
        string val = ScriptMain.instance.Get(ManagerGame.instance.GetSceneName() + LockPickDoorPostFix);

        if (val != null && val.Length > 0)
        {
            if (val == "1")
            {
                currentState = STATE.UNLOCKED;
            }
        }

    }

    protected override void Start()
    {
        base.Start();
    }

    void FixedUpdate()
    {
        UpdateState();
    }

    public override int GetCurrentState()
    {
        return (int)currentState;
    }

    public bool IsFirstUnlock()
    {
        return firstUnlock;
    }

    void UpdateState()
    {
        if (sprite != null)
        {
            switch (currentState)
            {
                case STATE.OPEN:
                    UpdateStateOpen();
                    break;
                case STATE.LOCKED:
                    UpdateStateLocked();
                    break;
                case STATE.UNLOCKED:
                    UpdateStateUnlocked();
                    break;
            }
            lastState = currentState;
        }
    }

    public override void ChangeState(int newState)
    {
        currentState = (STATE)newState;
    }

    void UpdateStateOpen()
    {
        if (lastState != STATE.OPEN)
        {
            string val = ScriptMain.instance.Get(ManagerGame.instance.GetSceneName() + LockPickDoorPostFix);
            // A missing, empty or 0 value marks this as the first time the door opens in this
            // scene; a value of 1 skips room completion and leaves firstUnlock as it was.
            if (val == null || val.Length <= 0 || val == "0")
            {
				if( completeRoomOnOpen )
				{
	                ScriptMain.instance.SetCurrentRoomComplete();
				}
                firstUnlock = true;
            }
			
	        // The achievement and story update run on every entry into OPEN, not only the first.
	        ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.ESSENTIAL_UPGRADE);
	        ManagerGame.instance.UpdateWholeStoryAchievement();
			
            ScriptMain.instance.Set(ManagerGame.instance.GetSceneName() + LockPickDoorPostFix, "1");
            switchToUpperSprite();
            sprite.PlayAnim("Open");
            blocking = false;
        }
    }

    void UpdateStateLocked()
    {
        if (lastState != STATE.LOCKED)
        {
            switchToLowerSprite();
            sprite.PlayAnim("Locked");
            blocking = true;
        }
    }

    void UpdateStateUnlocked()
    {
        if (lastState != STATE.UNLOCKED)
        {
            // UNLOCKED looks closed and still blocks; it differs from LOCKED only by playing the
            // Closed animation instead of Locked.
            switchToLowerSprite();
            sprite.PlayAnim("Closed");
            blocking = true;
        }
    }

    protected override string GizmoImageName()
    {
        return "LevelEditor/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            "Locked.png";
    }

    protected override string GizmoAssetName()
    {
        return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" + 
			"Locked.png";
    }
}
