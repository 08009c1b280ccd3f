/*
 * Runs a one-way door through CLOSED, UNLOCK and OPEN, with an optional lock overlay sprite drawn
 * one layer above the door. Opening and closing rotate the collider and sprite by 90 degrees and
 * move a side collider, with LEFT and RIGHT doors mirroring each other. FixedUpdate dispatches
 * each tick, and entry work runs once per change through lastState; ChangeState also saves the
 * state when saveState is set. CanMove reports whether the door may move in a direction and
 * refuses any occupied or blocking cell.
 */
using UnityEngine;

public class ObjectGameOneWayDoor : ObjectGame
{
    public enum STATE
    {
        OPEN = 0,
        CLOSED,
        UNLOCK,
        NONE,
    }

    public enum OPEN
    {
        LEFT = 0,
        RIGHT,
    }

    public STATE currentState = STATE.CLOSED;
    private STATE lastState = STATE.NONE;
    public OPEN open = OPEN.LEFT;

    public bool locked = false;
    private PackedSpriteContainer spriteLock;

    protected override void Awake()
    {
        layer = 4;
        base.Awake();
		// The locked door type always starts locked; for other types the inspector value of locked
		// stands.
		if( objectGameType == OBJECT_GAME_TYPE.ONE_WAY_DOOR_LOCKED )
			locked = true;
    }

    protected override void Start()
    {
        base.Start();
    }

    void FixedUpdate()
    {
        UpdateState();
    }

    public override bool LoadSprite(ref GameObject[] searchObjects)
    {
        bool result = base.LoadSprite(ref searchObjects);

        if (useUpperSprite)
        {
            // spriteLock is loaded from the same sprite name as the door, upper or lower by
            // useUpperSprite, and result ends true only if both loads succeeded.
            result &= LoadSprite(ref spriteLock, GetUpperSpriteName(), ref searchObjects);
        }
        else
        {
            result &= LoadSprite(ref spriteLock, GetSpriteName(), ref searchObjects);
        }

        // The overlay draws one layer above the door sprite and starts hidden until CLOSED shows
        // it for a locked door.
        spriteLock.SetDrawLayer(sprite.DrawLayer + 1);
        spriteLock.Hide(true);

        return result;
    }

    public override int GetCurrentState()
    {
        return (int)currentState;
    }

    public bool IsLocked()
    {
        return locked;
    }

    void UpdateState()
    {
        if (sprite != null)
        {
            // Capturing the state before the handler lets UNLOCK switch to OPEN mid-tick while
            // lastState stays UNLOCK, so the OPEN entry work still runs on the next tick.
            STATE oldState = currentState;
            switch (currentState)
            {
                case STATE.OPEN:
                    UpdateStateOpen();
                    break;
                case STATE.CLOSED:
                    UpdateStateClosed();
                    break;
                case STATE.UNLOCK:
                    UpdateStateUnlock();
                    break;
            }
            lastState = oldState;
        }
    }

    public override void ChangeState(int newState)
    {
        currentState = (STATE)newState;
        if (saveState)
            SaveState(true);
    }

    void UpdateStateOpen()
    {
        if (lastState != STATE.OPEN)
        {
            spriteLock.Hide(true);
            sprite.PlayAnim("Open");

            if (open == OPEN.LEFT)
            {

                // The rotation is multiplied onto the current one, so it must happen exactly once
                // per opening; UpdateStateClosed applies the opposite rotation and a -2 shift only
                // when coming from OPEN. NONE is included so a door that starts OPEN is turned on
                // its first tick.
                if (lastState == STATE.CLOSED || lastState == STATE.UNLOCK || lastState == STATE.NONE)
                {
                    collider.transform.localRotation *= Quaternion.Euler(0.0f,0.0f, -90.0f);
                    sprite.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, 90.0f);

                    sprite.transform.localPosition += new Vector3(0.0f,2.0f,0.0f);
                }

                // For a left-opening door the second side collider moves to the RIGHT plus UP
                // offset; CLOSED moves it back to RIGHT plus DOWN.
                colliders[1].transform.localPosition = MovementBase.GetDirectionOffset(DIRECTION.RIGHT) +
                    MovementBase.GetDirectionOffset(DIRECTION.UP);
            }
            else
            {
                // A right-opening door mirrors the sprite with an x scale of -1 and turns the
                // other way.
                Vector3 newScale = Vector3.one;
                newScale.x = -1.0f;
                sprite.transform.localScale = newScale;

                if (lastState == STATE.CLOSED || lastState == STATE.UNLOCK || lastState == STATE.NONE)
                {
                    collider.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, 90.0f);
                    sprite.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, -90.0f);

                    sprite.transform.localPosition += new Vector3(0.0f, 2.0f, 0.0f);
                }

                colliders[0].transform.localPosition = MovementBase.GetDirectionOffset(DIRECTION.LEFT) +
                    MovementBase.GetDirectionOffset(DIRECTION.UP);
            }
        }
    }
    void UpdateStateUnlock()
    {
        if (lastState != STATE.UNLOCK)
        {
            // A locked door plays the unlock sound and animation and then waits; an unlocked one
            // plays the open sound and switches to OPEN straight away.
            if (locked)
            {
                ScriptMain.instance.managerAudio.PlaySFX("sfx_door_unlock");
                spriteLock.PlayAnim("Unlock");
            }
            else
            {
                ScriptMain.instance.managerAudio.PlaySFX("sfx_door_open");
                ChangeState((int)STATE.OPEN);
            }
        }

        // Polled every tick: once the unlock animation stops, locked is cleared and the door
        // opens.
        if (locked && !spriteLock.IsAnimating())
        {
            locked = false;
            ScriptMain.instance.managerAudio.PlaySFX("sfx_door_open");
            ChangeState((int)STATE.OPEN);
        }


    }

    void UpdateStateClosed()
    {
        if (lastState != STATE.CLOSED)
        {
            if (locked)
            {
                spriteLock.Hide(false);
                spriteLock.PlayAnim("Lock");
            }
            else
            {
                spriteLock.Hide(true);
            }
            sprite.PlayAnim("Closed");

            if (open == OPEN.LEFT)
            {
                if (lastState == STATE.OPEN)
                {
                    collider.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, 90.0f);
                    sprite.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, -90.0f);
                    sprite.transform.localPosition += new Vector3(0.0f, -2.0f, 0.0f);
                }

                colliders[1].transform.localPosition = MovementBase.GetDirectionOffset(DIRECTION.RIGHT) +
                    MovementBase.GetDirectionOffset(DIRECTION.DOWN);
            }
            else
            {
                Vector3 newScale = Vector3.one;
                newScale.x = -1.0f;
                sprite.transform.localScale = newScale;
                // Only the closed state mirrors the lock overlay as well, since OPEN hides it.
                spriteLock.transform.localScale = newScale;

                if (lastState == STATE.OPEN)
                {
                    collider.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, -90.0f);
                    sprite.transform.localRotation *= Quaternion.Euler(0.0f, 0.0f, 90.0f);
                    sprite.transform.localPosition += new Vector3(0.0f, -2.0f, 0.0f);
                }

                colliders[0].transform.localPosition = MovementBase.GetDirectionOffset(DIRECTION.LEFT) +
                    MovementBase.GetDirectionOffset(DIRECTION.DOWN);
            }
        }
    }

    protected override string GizmoImageName()
    {
        // Flips come from the transform's own scale rather than spriteFlipX and spriteFlipY, and
        // an integer scale of -1 counts as flipped; the rotation is normalised as for the junk
        // pile, so a z of 90 becomes 270.
        int rotation = (int)Quaternion.Euler(0, 0, -transform.rotation.eulerAngles.z).eulerAngles.z;
        int flipY = (int)transform.localScale.y;
        int flipX = (int)transform.localScale.x;
        string flipStr =
            ((flipX == -1) ? "X" : string.Empty) +
            ((flipY == -1) ? "Y" : string.Empty);
        string rotationStr = (rotation == 0) ? string.Empty : (string.Empty + rotation);
        string flipArtStr = ((flipX == -1) || (flipY == -1) || rotation != 0) ? "FlipArt/" : string.Empty;
        string flipArtStr2 = ((flipX == -1) || (flipY == -1) || rotation != 0) ? "/" : string.Empty;
        string spritename = "Door0001";
		
        // Flip letters come before the rotation, so a door flipped in X and turned to 270 gives
        // LevelEditor/FlipArt/X270/Art/Objects/General/<name>/Door0001.png.
        return "LevelEditor/" + flipArtStr + flipStr + rotationStr + flipArtStr2 + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }

    protected override string GizmoAssetName()
    {
        string spritename = "Door0001";		
        return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }

    /// <summary>
    /// The checks run in order and the first hit decides: a blocking tile, a game object that
    /// blocks or can be pushed or pulled, any pushable, a blocking NPC or any player in that
    /// direction makes the move fail; an empty or non-blocking cell allows it.
    /// </summary>
    public override bool CanMove(DIRECTION direction)
    {

        GameObject tile = GetTile(direction);
        GameObject obj = GetObjectGame(direction);
        GameObject push = GetObjectGamePushable(direction);
        GameObject npc = GetObjectNPC(direction);
        GameObject player = GetObjectPlayer(direction);
        ObjectBase script = null;

        if (tile)
        {
            script = tile.GetComponent<ObjectBase>();
            if (script.blocking)
            {
                return false;
            }
        }

        if (obj)
        {
            script = obj.GetComponent<ObjectBase>();
            if (script.blocking)
            {
                return false;
            }

            if (script.pushable || script.pullable)
            {
                return false;
            }
        }

        if (push)
        {
            return false;
        }

        if (npc)
        {
            script = npc.GetComponent<ObjectBase>();
            if (script.blocking)
            {
                return false;
            }
        }

        if (player)
        {
            return false;
        }

        return true;

    }



}
