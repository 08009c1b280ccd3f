/*
 * Controls one laser-bar piece that switches between ON and OFF, swapping its sprite animation,
 * blocking flag and looping idle sound. Awake makes the bar blocking and attaches an idle-audio
 * component; FixedUpdate then runs each state's entry work once per change by comparing against
 * lastState. Switching ON destroys a pushable object found with DIRECTION.NONE, and ToggleState
 * flips the state and applies it at once rather than waiting for the next FixedUpdate.
 */
using UnityEngine;

public class ObjectGameLaserBar : ObjectGame
{
    public enum STATE
    {
        OFF = 0,
        ON,
        NONE,
    }


    public enum PIECE
    {
        LASERBAR01 = 0,
        LASERBAR02,
        LASERBAR03,
        LASERBAR04,
        LASERBAR05,
    }

    public STATE currentState = STATE.ON;
    private STATE lastState = STATE.NONE;
    public PIECE piece = PIECE.LASERBAR01;
    private ObjectAudioSource laserIdle;

    /// <summary>
    /// Both tables are indexed by (int)piece in PIECE order; the null OFF entry for LASERBAR04
    /// means that piece has no off art and is hidden instead.
    /// </summary>
    private static string[] laserBarNamesOn = new string[5] { "LaserBars01", "LaserBars03", "LaserBars05", "LaserBars07", "LaserBars08" };
    private static string[] laserBarNamesOff = new string[5] { "LaserBars02", "LaserBars04", "LaserBars06", null, "LaserBars09" };

    protected override void Start()
    {
        base.Start();
    }
    protected override void Awake()
    {
        layer = 4;
        base.Awake();
        blocking = true;
        laserIdle = gameObject.AddComponent<ObjectAudioSource>();
        laserIdle.startOn = false;
        laserIdle.audioName = "sfx_laser_idle";
    }

    void FixedUpdate()
    {
        UpdateState();
    }

    public override int GetCurrentState()
    {
        return (int)currentState;
    }

    void UpdateState()
    {
        if (sprite != null)
        {
            switch (currentState)
            {
                case STATE.OFF:
                    UpdateStateOff();
                    break;
                case STATE.ON:
                    UpdateStateOn();
                    break;
            }
            lastState = currentState;
        }
    }

    public override void ChangeState(int newState)
    {
        currentState = (STATE)newState;
    }

    void UpdateStateOff()
    {
        if (lastState != STATE.OFF)
        {
            string name = laserBarNamesOff[(int)piece];
            if (name != null)
            {
                sprite.PlayAnim(laserBarNamesOff[(int)piece]);
                sprite.Hide(false);
            }
            else
            {
                sprite.Hide(true);
            }

            // Only LASERBAR03 and LASERBAR04 stop blocking when switched off; the other three
            // pieces stay blocking in both states.
            if (piece != PIECE.LASERBAR01 && piece != PIECE.LASERBAR02 &&
                piece != PIECE.LASERBAR05)
            {
                blocking = false;
            }
            
            laserIdle.StopAudioSource();
        }
    }

    void UpdateStateOn()
    {
        if (lastState != STATE.ON)
        {
            string name = laserBarNamesOn[(int)piece];
            if (name != null)
            {
                sprite.PlayAnim(laserBarNamesOn[(int)piece]);
                sprite.Hide(false);
            }
            else
            {
                sprite.Hide(true);
            }

            // The pushable is destroyed only when the game is interactive or the player is thawing
            // or falling; otherwise it is left where it is.
            GameObject pushable = GetObjectGamePushable(DIRECTION.NONE);
			ObjectPlayer player = ManagerGame.instance.player;
            if(pushable){
				ObjectGame go = pushable.GetComponent<ObjectGame>();

				if(!ScriptMain.instance.NonInteractive() || 
                    player.GetCurrentState() == (int)PLAYER_STATE.THAW ||
                   player.GetCurrentState() == (int)PLAYER_STATE.FALL){
					if(go) go.DestroyWithLasers();
				}
			}

            blocking = true;
            laserIdle.PlayAudioSource();
        }
    }


    public void ToggleState()
    {
        // The activation sound is skipped during a transition, so bars switched on as part of one
        // come on silently; switching off plays no sound here.
        bool transitioning = ManagerGame.instance.IsTransitioning();

        if (currentState == STATE.OFF)
        {
        	if( !transitioning ){
        		ScriptMain.instance.managerAudio.PlayAudio("sfx_laser_activate");
        	}
            ChangeState((int)STATE.ON);
        }
        else
        {
            ChangeState((int)STATE.OFF);
        }
        // Calling UpdateState here applies the entry work immediately and sets lastState, so the
        // next FixedUpdate sees no change and does not repeat it.
        UpdateState();
    }

    protected override string GizmoImageName()
    {
        string flipStr =
            (spriteFlipX ? "X" : string.Empty) +
            (spriteFlipY ? "Y" : string.Empty);
        // Unlike the junk pile, flip letters come before the rotation, so LASERBAR01 flipped in Y
        // with spriteRotation 90 resolves to
        // LevelEditor/FlipArt/Y90/Art/Objects/General/<name>/LaserBars01.png.
        string rotationStr = (spriteRotation == 0) ? string.Empty : (string.Empty + spriteRotation);
        string flipArtStr = (spriteFlipX || spriteFlipY || spriteRotation != 0) ? "FlipArt/" : string.Empty;
        string flipArtStr2 = (spriteFlipX || spriteFlipY || spriteRotation != 0) ? "/" : string.Empty;
        string spritename = laserBarNamesOn[(int)piece];
        return "LevelEditor/" + flipArtStr + flipStr + rotationStr + flipArtStr2 + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }

    protected override string GizmoAssetName()
    {
        string spritename = laserBarNamesOn[(int)piece];
        return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }
}
