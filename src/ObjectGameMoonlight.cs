/*
 * Drives a moonlight or transform-panel object between ACTIVE and INACTIVE, with its behaviour set
 * by a TYPE that Awake derives from objectGameType. LUCAS_WOLF lights show a beam on spriteUpper,
 * emit moon particles and fade both sprites in or out over fadeTime after ToggleState; the other
 * types switch panel particles and animations without fading. FixedUpdate runs each state's entry
 * work once per change through lastState, while the fade continues every tick until fadeTimer
 * reaches fadeTime.
 */
using UnityEngine;

public class ObjectGameMoonlight : ObjectGame
{
    public enum STATE
    {
        ACTIVE = 0,
        INACTIVE,
        NONE,
        /// <summary>
        /// ON is an alias for ACTIVE, so both have the value 0 and GetCurrentState returns 0 for
        /// either.
        /// </summary>
        ON = ACTIVE,
    }

    
    public enum STYLE
    {
        NORMAL = 0,
        ALT1,
		BEAMONLY
    }

    public enum TYPE
    {
        LUCAS_WOLF = 0,
        LUCAS_ONLY,
        WOLF_ONLY,
        NONE,
    }

    public STYLE style;
    public STATE currentState = STATE.ACTIVE;
    private STATE lastState = STATE.NONE;
    /// <summary>
    /// Set in Awake from objectGameType; any other object type leaves NONE, which follows the
    /// non-LUCAS_WOLF branches everywhere.
    /// </summary>
    private TYPE type = TYPE.NONE;
    private ParticleEmitter moonParticles;
    private ParticleEmitter panelParticles;
    /// <summary>
    /// Indexed by (int)style: NORMAL and BEAMONLY use Active, ALT1 uses Active2.
    /// </summary>
    private string[] styleImage = new string[] { "Active", "Active2", "Active" };
    private float fadeTime = 1.0f;
    private float fadeMod = 1.0f;
    /// <summary>
    /// Starting equal to fadeTime means no fade runs until ToggleState resets it to 0.
    /// </summary>
    private float fadeTimer = 1.0f;

    protected override void Awake()
    {
        base.Awake();

        switch (objectGameType)
        {
            case OBJECT_GAME_TYPE.MOONLIGHT_INSIDE:
                type = TYPE.LUCAS_WOLF;
                break;
            case OBJECT_GAME_TYPE.MOONLIGHT_OUTSIDE:
                type = TYPE.LUCAS_WOLF;
                break;
            case OBJECT_GAME_TYPE.TRANSFORM_WOLF:
                type = TYPE.WOLF_ONLY;
                break;
            case OBJECT_GAME_TYPE.TRANSFORM_LUCAS:
                type = TYPE.LUCAS_ONLY;
                break;
        }

        // Emitters are matched by GameObject name; a missing one stays null, and every use checks
        // it first.
        ParticleEmitter[] emitters = transform.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter em in emitters)
        {
            if (em.name == "MoonParticles")
            {
                moonParticles = em;
            }
            else if (em.name == "TransformPanelParticles")
            {
                panelParticles = em;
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

    /// <summary>
    /// Both overrides do nothing, so calls to switch sprites leave this object unchanged; the state
    /// handlers use spriteLower and spriteUpper directly.
    /// </summary>
    public override void switchToUpperSprite()
    {

    }

    public override void switchToLowerSprite()
    {

    }

	public override void EnableObject()
	{
        gameObject.SetActiveRecursively(true);
		spriteLower.Hide(true);
		spriteUpper.Hide(true);
		// Resetting lastState to NONE makes the next UpdateState repeat the current state's entry
		// work, which shows the sprites hidden above again when the state is ACTIVE.
		lastState = STATE.NONE;
	}
    void UpdateState()
    {
        if (sprite != null)
        {
            STATE oldState = currentState;
            switch (currentState)
            {
                case STATE.ACTIVE:
                    UpdateStateActive();
                    break;
                case STATE.INACTIVE:
                    UpdateStateInactive();
                    break;
            }
            lastState = oldState;
        }
    }

    public override void ChangeState(int newState)
    {
        currentState = (STATE)newState;
    }

    void UpdateStateActive()
    {
        if (lastState != STATE.ACTIVE)
        {
            spriteLower.Hide(false);
			
			// BEAMONLY hides the base sprite again right after showing it, leaving only the beam.
			if( style != STYLE.BEAMONLY )
				spriteLower.PlayAnim(styleImage[(int)style]);
			else
				spriteLower.Hide(true);

            if (type == TYPE.LUCAS_WOLF)
            {
                spriteUpper.Hide(false);
                spriteUpper.PlayAnim("Beam");
                if (moonParticles)
                {
                    moonParticles.emit = true;
                }
                if (panelParticles)
                {
                    panelParticles.emit = false;
                }
            }
            else
            {
                if (moonParticles)
                {
                    moonParticles.emit = false;
                }
                if (panelParticles)
                {
                    panelParticles.emit = true;
                }
            }
        }

        if (type == TYPE.LUCAS_WOLF && fadeTimer < fadeTime)
        {
            // With fadeTime 1 and fadeMod 1, alpha equals elapsed seconds; for example, after
            // ToggleState with ticks of 0.02 s alpha goes 0.02, 0.04 and so on, and the Min clamp
            // stops it at exactly 1.0.
            fadeTimer = System.Math.Min(fadeTime, fadeTimer + Time.deltaTime);
            float alpha = fadeTimer * fadeMod;
            if (type == TYPE.LUCAS_WOLF)
            {
                spriteUpper.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
            }
			if( style != STYLE.BEAMONLY )
				spriteLower.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
        }
    }

    void UpdateStateInactive()
    {
        if (lastState != STATE.INACTIVE)
        {
            if (moonParticles)
            {
                moonParticles.emit = false;
            }
            if (panelParticles)
            {
                panelParticles.emit = false;
            }
            if (type == TYPE.LUCAS_WOLF)
            {
                // After ToggleState fadeTimer is 0, so the sprites are not hidden here and fade
                // out to alpha 0 instead; they are hidden at once only when INACTIVE is entered
                // with no fade pending, for example when the object starts INACTIVE.
                if (fadeTimer == fadeTime)
                {
                    spriteLower.Hide(true);
                    spriteUpper.Hide(true);
                }
            }
            else
            {
                spriteLower.PlayAnim("Inactive");
            }
        }
        if (type == TYPE.LUCAS_WOLF && fadeTimer < fadeTime)
        {
            fadeTimer = System.Math.Min(fadeTime, fadeTimer + Time.deltaTime);
            // The reverse of the ACTIVE fade: alpha runs from 1 down to 0 as fadeTimer runs from 0
            // to fadeTime.
            float alpha = 1.0f - (fadeTimer * fadeMod);
            spriteUpper.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
            if ( style != STYLE.BEAMONLY )
                spriteLower.SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
        }
    }

    public void ToggleState()
    {
        if (currentState == STATE.INACTIVE)
        {
            ChangeState((int)STATE.ACTIVE);
        }
        else
        {
            ChangeState((int)STATE.INACTIVE);
        }
        // Restarting the timer begins a fade toward the new state on the following ticks, for
        // LUCAS_WOLF only.
        fadeTimer = 0;
    }

    public TYPE GetMoonlightType()
    {
        return type;
    }

    protected override string GizmoImageName()
    {
        string flipStr =
            (spriteFlipX ? "X" : string.Empty) +
            (spriteFlipY ? "Y" : string.Empty);
        string rotationStr = (spriteRotation == 0) ? string.Empty : (string.Empty + spriteRotation);
        string flipArtStr = (spriteFlipX || spriteFlipY || spriteRotation != 0) ? "FlipArt/" : string.Empty;
        string flipArtStr2 = (spriteFlipX || spriteFlipY || spriteRotation != 0) ? "/" : string.Empty;
        string spritename = styleImage[(int)style];
        return "LevelEditor/" + flipArtStr + flipStr + rotationStr + flipArtStr2 + "Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }

    protected override string GizmoAssetName()
    {
        string spritename = styleImage[(int)style];
        return "assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + "/" +
            spritename + ".png";
    }
}
