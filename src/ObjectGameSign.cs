/*
 * Draws a sign sprite above actors and picks its animation once, from the sign's kind and facing.
 * Awake sets the layer before the base setup runs. LoadSprite raises the draw layer and pulls the
 * sprite forward in z. The first FixedUpdate that finds a sprite builds a name such as "OutdoorW"
 * and plays it. The two gizmo methods build matching lowercase file paths for the level editor.
 */
using UnityEngine;

public class ObjectGameSign : ObjectGame
{
	// public/private fields
	public DIRECTION direction = DIRECTION.NONE;
		public TYPE type;

	// -------------------------------------------------------------------
	// Start(), initializes variables
	// -------------------------------------------------------------------
	protected override void Start()
	{
		// call base class function
		base.Start();
	}
	
	// -------------------------------------------------------------------
	// OnAwake(), code run when script gameobject is instantiated.
	// -------------------------------------------------------------------
	protected override void Awake()
	{
		// rendering layer is above actors and background
		layer = 4;
		
		// call base class function
		base.Awake();
	}
	
	// -------------------------------------------------------------------
	// LoadSprite(), loads the sprite and draws it above actors
	// -------------------------------------------------------------------
	public override bool LoadSprite(ref GameObject[] searchObjects)
	{
		// call base
		bool load = base.LoadSprite(ref searchObjects);

		// render signs above actors
		sprite.SetDrawLayer(7);

		// move sign forward slightly
		Vector3 offset = sprite.transform.position;
		// Only z is replaced; x and y keep the position the base load gave the sprite, and the
		// negative z puts the sign in front.
		offset.z = -7;
		sprite.transform.position = offset;
		
		return load;
	}
	
	// -------------------------------------------------------------------
	// FixedUpdate(), it's all about the sprite state
	// -------------------------------------------------------------------
	void FixedUpdate()
	{
		// spriteSet makes this one-shot: the animation is chosen on the first physics tick after
		// the sprite exists, and later changes to type or direction are never replayed.
		if(sprite != null && spriteSet == false)
		{
			// play the sprite
			spriteSet = true;
			string name = "Information";
			string dir = string.Empty;
			if(type != TYPE.INFORMATION)
			{
				// INFORMATION signs take no direction suffix; for the other kinds a direction
				// outside the four cases, such as the default NONE, leaves dir empty, so the name
				// is plain "Indoor" or "Outdoor".
				switch(direction)
				{
				case DIRECTION.LEFT:
					dir = "W";
					break;
				case DIRECTION.RIGHT:
					dir = "E";
					break;
				case DIRECTION.UP:
					dir = "N";
					break;
				case DIRECTION.DOWN:
					dir = "S";
					break;
				}
			}
			switch(type)
			{
			case TYPE.INFORMATION:
				name = "Information";
				break;
			case TYPE.INDOOR:
				name = "Indoor";
				break;
			case TYPE.OUTDOOR:
				name = "Outdoor";
				break;
			}
			// Example: type OUTDOOR with direction LEFT plays "OutdoorW"; INFORMATION always plays
			// "Information".
			sprite.PlayAnim(name + dir);
		}
	}

	private bool spriteSet = false;

	// -------------------------------------------------------------------
	// GizmoImageName()
	// -------------------------------------------------------------------
	protected override string GizmoImageName()
	{
		string anim = string.Empty;
		string dir = string.Empty;
		switch(type)
		{
		case TYPE.INFORMATION:
			anim = "information";
			break;
		case TYPE.INDOOR:
			anim = "indoor_arrow_";
			break;
		case TYPE.OUTDOOR:
			anim = "arrow_";
			break;
		}
		if(type != TYPE.INFORMATION)
		{
			switch(direction)
			{
			case DIRECTION.LEFT:
				dir = "w";
				break;
			case DIRECTION.RIGHT:
				dir = "e";
				break;
			case DIRECTION.UP:
				dir = "n";
				break;
			case DIRECTION.DOWN:
				dir = "s";
				break;
			}
		}
		// Example: INDOOR facing RIGHT gives
		// LevelEditor/Art/Objects/General/Sign/indoor_arrow_e.png, and INFORMATION gives
		// .../Sign/information.png whatever the direction.
		return "LevelEditor/Art/Objects/General/Sign/" + anim + dir + ".png";
	}

	// -------------------------------------------------------------------
	// GizmoAssetName()
	// -------------------------------------------------------------------
	protected override string GizmoAssetName()
	{
		string anim = string.Empty;
		string dir = string.Empty;
		switch(type)
		{
		case TYPE.INFORMATION:
			anim = "information";
			break;
		case TYPE.INDOOR:
			anim = "indoor_arrow_";
			break;
		case TYPE.OUTDOOR:
			anim = "arrow_";
			break;
		}
		if(type != TYPE.INFORMATION)
		{
			switch(direction)
			{
			case DIRECTION.LEFT:
				dir = "w";
				break;
			case DIRECTION.RIGHT:
				dir = "e";
				break;
			case DIRECTION.UP:
				dir = "n";
				break;
			case DIRECTION.DOWN:
				dir = "s";
				break;
			}
		}
		// Uses the same file name as GizmoImageName under the raw asset folder, so the two
		// switches have to be kept in step.
		return "assets/3_raw/Art/Objects/General/Sign/" + anim + dir + ".png";
	}

	// enums
	public enum TYPE
	{
		INFORMATION,
		INDOOR,
		OUTDOOR,
	};
}
