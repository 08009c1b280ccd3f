/*
 * Puzzle objects whose type fixes their blocking, push and pull flags at wake-up and picks their
 * sprite names from a name table. CanMove checks the tile and objects in a direction against those
 * flags, with a water rule that lets through only a bridge that is not OFF. UpdateExternalMovement
 * reuses that check to sink pushed objects into water. Laser and water destruction both play
 * optional effects and then send the object to limbo, and the gizmos are drawn only under a
 * ManagerLevel.
 */
using UnityEngine;

public class ObjectGame : ObjectMovable
{
	/// <summary>
	/// Indexed by the integer value of objectGameType, so the entry order must line up with that
	/// enum. A value past the last entry throws in every method that builds a name.
	/// </summary>
	protected string[] objectNames = new string[]
	{
		"Battery", //0
		"BatterySlot", //1
		"HandScannerDoor", //2
		"MoonlightInside", //3
		"MoonlightOutside", //4
		"TransformWolf", //5
		"TransformLucas", //6
		"Door", //7
		"Door", //8
		"LockPickDoor", //9
		"Bridge", //10
		"ControlPanel", //11
		"Crate", //12
		"PressureSwitch", //13
		"LaserBars", //14
		"Window", //15
		"Safe", //16
		"Junk", //17
		"DirtMound", //18
		"CrateHeavy", //19
		"DivePoint", //20
		"SplitMirror", //21
		"Inventory", //22
		"Bubble", //23
		"Sign", //24 
		"Battery", //25
	};
	
	
	
	public OBJECT_GAME_TYPE objectGameType = OBJECT_GAME_TYPE.BATTERY;
	
	public ParticleEmitter laserDestroyParticle;
	public ParticleEmitter waterDestroyParticle;
	public string laserDestroySFX = null;
	public string waterDestroySFX = null;
	
	// Use this for initialization
	protected override void Awake() {
		base.Awake();
		
		// These flags overwrite whatever the inspector set for the listed types.
		switch(objectGameType)
		{
			case OBJECT_GAME_TYPE.BATTERY:
				blocking = false;
				pushable = true;
				pullable = true;
				break;
				
			case OBJECT_GAME_TYPE.CRATE:
				blocking = false;
				pushable = true;
				pullable = true;
				break;
				
			case OBJECT_GAME_TYPE.CRATE_HEAVY:
				blocking = false;
				pushable = true;
				pullable = false;
				break;
			
			case OBJECT_GAME_TYPE.BATTERY_SLOT:
				blocking = false;
				pushable = false;
				pullable = false;
				break;
				
			case OBJECT_GAME_TYPE.SAFE:
				blocking = false;
				pushable = true;
				pullable = true;
				break;
				
			case OBJECT_GAME_TYPE.SPLIT_MIRROR:
				blocking = true;
				pushable = false;
				pullable = false;
				break;
				
			case OBJECT_GAME_TYPE.SIGN:
				blocking = true;
				pushable = false;
				pullable = false;
				break;
				
			// Unlisted types keep their inspector value for blocking and lose only push and pull.
			default:
				pushable = false;
				pullable = false;
				break;
		}
		
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	public override string GetSpriteName() 
	{
		// For example, "Crate" gives "ObjectSpriteCrate", the child name LoadSprite searches for.
		string s = "ObjectSprite" + objectNames[(int)objectGameType];
		return(s);
	}
	
	public override string GetUpperSpriteName() 
	{
		// This never returns null, so the base LoadSprite always attempts an upper sprite; a
		// missing one only logs a warning.
		string s = "Upper_ObjectSprite" + objectNames[(int)objectGameType];
		return(s);
	}
	
	public override bool CanMove(DIRECTION direction)
	{
		GameObject tile = GetTile(direction);
		GameObject objectGame = GetObjectGame(direction);
		GameObject objectNPC = GetObjectNPC(direction);
		
		if (tile)
		{
			ObjectBase objectBase = tile.GetComponent<ObjectBase>();
			// Assumes every tile carries ObjectBase and ObjectTile components.
			if (objectBase.blocking)
			{
				return(false);
			}
			
			ObjectTile tileType = tile.GetComponent<ObjectTile>();
			//special case- water tile
			if (tileType.tileType == TILE_TYPE.WATER05)
			{
				if (objectGame)
				{
					//only bridge allows access- but if its active it doesn't
					ObjectGame inner = objectGame.GetComponent<ObjectGame>();
					if (inner && inner.objectGameType == OBJECT_GAME_TYPE.BRIDGE)
					{
						// Over water, a bridge in the OFF state refuses the move. Any other bridge
						// state falls through to the checks below.
						if (inner.GetCurrentState() == (int) ObjectGameBridge.STATE.OFF)//for bridge
						{
							return(false);
						}
					}
					else
					{
						return(false);
					}
				}
				else// no object
				{
						return(false);
				}
			}
		}
        
		
		// Pushable objects and NPCs block even on land, after the water rule has passed.
		GameObject objectGamePushable = GetObjectGamePushable (direction);
		if (objectGamePushable) {
			return(false);
		}
		
		if (objectNPC)
		{
			return(false);
		}
		
		if (objectGame)
		{
			ObjectGame inner = objectGame.GetComponent<ObjectGame>();
			if (inner)
			{
				switch(inner.objectGameType)
				{
					case OBJECT_GAME_TYPE.BRIDGE:
					case OBJECT_GAME_TYPE.PRESSURE_SWITCH:
					case OBJECT_GAME_TYPE.BATTERY_SLOT:
						return(true);//we want to walk over these or stand on them
					default:
						//things that can block an individual tile
						if (inner.blocking == false && inner.pushable == false && inner.pullable == false)
						{
							return(true);
						}
						return(false);
				}
			}
			// An object lacking an ObjectGame component always blocks.
			return(false);
		}
		return(true);
	}
	
	protected virtual string GizmoImageName()
	{
		return("LevelEditor/Art/Objects/General/" + objectNames[(int)objectGameType] + ".png");
	}
	
	protected virtual string GizmoAssetName()
	{
		return("assets/3_raw/Art/Objects/General/" + objectNames[(int)objectGameType] + ".png");
	}
	
	protected virtual void GizmoVector(ref Vector3 gizmoVec)
	{
		// For example, x 3.4 with an offset of 0.5 gives 3.5. The z value matches LoadSprite's
		// placement at -layer.
		Vector3 v3 = transform.rotation * spriteOffset;
		if (snapToTile)
		{
			gizmoVec.x = Mathf.Round(gizmoVec.x) + v3.x;
			gizmoVec.y = Mathf.Round(gizmoVec.y) + v3.y;
		}
		gizmoVec.z = -layer + v3.z;
	}
	
	void OnDrawGizmos()
	{
		Vector3 v = transform.position;
		GizmoVector(ref v);
		
		//find the manager level to see if we are the editor
		Transform tr = transform.parent;
		// Walks up the parents; an object outside any ManagerLevel draws no gizmo.
		while (tr)
		{
			ManagerLevel ml = tr.GetComponent<ManagerLevel>();
			
			if (ml)
			{
				if (!Application.isPlaying)
				{
					DrawPlaneGizmo(GizmoAssetName(), v);
				}
				else
				{
					//this is a thing
					Gizmos.DrawIcon(v, GizmoImageName());
				}
				break;
			}
			tr = tr.parent;
		}
		
	}
	
	public void UpdateExternalMovement()
	{
		if (pushable || pullable)
		{
			// The check runs with DIRECTION.NONE to test where the object now stands. Only a
			// failing water tile sinks it, and other failures leave it in place.
			if (CanMove(DIRECTION.NONE) == false)
			{
				GameObject t = GetTile(DIRECTION.NONE);
				if (t != null)
				{
					ObjectTile tile = t.GetComponent<ObjectTile>();
					if (tile.tileType == TILE_TYPE.WATER05)
					{
						SendToLimbo(gameObject);
						ScriptMain.instance.managerAudio.PlaySFX("sfx_water_in");
					}
				}
			}
		}
	}
	
	void Update()
	{
		if (objectGameType == OBJECT_GAME_TYPE.DIVE_POINT)
		{
			// Spins the dive point 30 degrees per second, clockwise about z.
			localTransform.Rotate(Vector3.forward * Time.deltaTime * -30f);
		}
	}
	
	public virtual void DestroyWithLasers()
	{
		if (laserDestroyParticle != null)
		{
			ParticleEmitter obj = (ParticleEmitter) Instantiate(laserDestroyParticle);
			Vector3 v = transform.position;
			// Places the particles at the object's layer depth, whereas the water variant keeps
			// the raw z.
			v.z = -layer;
			obj.transform.position = v;
			obj.transform.parent = transform.parent;
			obj.Emit();
		}
		
		// A null or empty name skips the sound, but limbo still follows.
		if (laserDestroySFX != null && laserDestroySFX.Length > 0)
		{
			ScriptMain.instance.managerAudio.PlaySFX(laserDestroySFX);
		}
		SendToLimbo(gameObject);
		
	}
	
	public virtual void DestroyWithWater()
	{
		if (waterDestroyParticle != null)
		{
			ParticleEmitter obj = (ParticleEmitter) Instantiate(waterDestroyParticle);
			obj.transform.position = transform.position;
			obj.transform.parent = transform.parent;
			obj.Emit();
		}
		
		if (waterDestroySFX != null && waterDestroySFX.Length > 0)
		{
			ScriptMain.instance.managerAudio.PlaySFX(waterDestroySFX);
		}
		SendToLimbo(gameObject);
	}
}
