/*
 * Runs a breakable junk pile through NOT_DESTROYED, BEING_DESTROYED and DESTROYED, choosing the
 * indoor or outdoor animation set by type. FixedUpdate dispatches on currentState each tick, and
 * each handler does its entry work only on the first tick after the state changes. BEING_DESTROYED
 * plays the break animation, sound and particle burst, then moves itself to DESTROYED once the
 * animation stops; DESTROYED clears blocking, hides the sprite and deactivates the object.
 */
using UnityEngine;

public class ObjectGameJunkPile : ObjectGame
{
    public enum STATE
    {
        NOT_DESTROYED = 0,
        BEING_DESTROYED,
        DESTROYED,
        NONE,
    }

    public enum TYPE
    {
        INDOOR = 0,
        OUTDOOR
    }

    public STATE currentState = STATE.NOT_DESTROYED;
    private STATE lastState = STATE.NONE;
    public TYPE type = TYPE.INDOOR;

    protected override void Awake()
    {
        layer = 4;
        base.Awake();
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

    void UpdateState()
    {
        if (sprite != null)
        {
            // Capturing the state before the handler matters here: when UpdateStateBeingDestroyed
            // switches to DESTROYED, lastState is still BEING_DESTROYED, so the DESTROYED entry
            // work runs on the next tick.
            STATE oldState = currentState;
            switch (currentState)
            {
                case STATE.NOT_DESTROYED:
                    UpdateStateNotDestroyed();
                    break;
                case STATE.BEING_DESTROYED:
                    UpdateStateBeingDestroyed();
                    break;
                case STATE.DESTROYED:
                    UpdateStateDestroyed();
                    break;
            }
            lastState = oldState;
        }
    }

    /// <summary>
    /// This overload takes a STATE and does not override the base ChangeState(int), so a call
    /// through an ObjectGame reference reaches the base version instead.
    /// </summary>
    public void ChangeState(STATE newState)
    {
        currentState = newState;
    }

    void UpdateStateNotDestroyed()
    {
        if (lastState != STATE.NOT_DESTROYED)
        {
            sprite.Hide(false);
            gameObject.active = true;
            if (type == TYPE.INDOOR)
            {
                sprite.PlayAnim("NotDestroyed");
            }
            else
            {
                sprite.PlayAnim("NotDestroyed2");
            }
        }
    }

    // Searches the object's children for a ParticleEmitter
    void DoExplosion()
    {
        ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();

        // If there's no ParticleEmitter, leave
        if (emitter == null)
            return;

        emitter.Emit();
    }

    void UpdateStateBeingDestroyed()
    {
        if (lastState != STATE.BEING_DESTROYED)
        {
            if (type == TYPE.INDOOR)
            {
                sprite.PlayAnim("BeingDestroyed");
            }
            else
            {
                sprite.PlayAnim("BeingDestroyed2");
            }
            ScriptMain.instance.managerAudio.PlaySFX("sfx_break_junk");
            DoExplosion();
        }

        // Checked every tick, including the entry tick, so the switch to DESTROYED happens on the
        // first tick the break animation reports it is no longer playing.
        if (!sprite.IsAnimating())
        {
            ChangeState(STATE.DESTROYED);
        }
    }

    void UpdateStateDestroyed()
    {
        if (lastState != STATE.DESTROYED)
        {
            blocking = false;
            sprite.Hide(true);
            // Once the object is inactive Unity stops calling FixedUpdate, so this is the last
            // state work it does.
            gameObject.active = false;
        }
    }

    protected override string GizmoImageName()
    {
        string spritename = (type == TYPE.INDOOR) ? "Junk01" : "Junk02";
        // Negating z and converting back through Euler gives the counter-rotation in degrees; for
        // example a z of 90 becomes 270 and a z of 0 stays 0.
        int rotation = (int)Quaternion.Euler(0, 0, -transform.rotation.eulerAngles.z).eulerAngles.z;
        string flipStr =
            (spriteFlipX ? "X" : string.Empty) +
            (spriteFlipY ? "Y" : string.Empty);
        string rotationStr = (rotation == 0) ? string.Empty : (string.Empty + rotation);
        string flipArtStr = (spriteFlipX || spriteFlipY || rotation != 0) ? "FlipArt/" : string.Empty;
        string flipArtStr2 = (spriteFlipX || spriteFlipY || rotation != 0) ? "/" : string.Empty;
        // Rotation comes before the flip letters here, so a pile rotated to 270 and flipped in X
        // resolves to LevelEditor/FlipArt/270X/Art/Objects/General/<name>/Junk01.png.
        return "LevelEditor/" + flipArtStr + rotationStr + flipStr + flipArtStr2 + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }

    protected override string GizmoAssetName()
    {
        string spritename = (type == TYPE.INDOOR) ? "Junk01" : "Junk02";
        return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }
}
