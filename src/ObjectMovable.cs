/*
 * Gives a moving object five child probe colliders, with slot i set up for direction (DIRECTION)i,
 * and answers movement questions from what each probe has found. Awake clones the probe prefab
 * into those slots. When the object has no collider of its own, Awake also spawns a separate body
 * placeholder, which SetDestination moves ahead. WakeColliders must finish before CanMove,
 * CanPush, CanPull, CheckPush or CheckPushable can return true. The getters read a probe's
 * recorded tile, game object, pushable, NPC or player straight from the slot for that direction.
 */
using UnityEngine;
using System.Collections;

public class ObjectMovable : ObjectBase
{
	// public/private field
	public ColliderObject colliderObject;
	/// <summary>
	/// Prefab for the body placeholder; it is used only when this object has no collider of its
	/// own.
	/// </summary>
	public ObjectContainer colliderObjectBody;
	public MovementBase movement;
	/// <summary>
	/// When set, CanMove skips every neighbour check, but only once the colliders are awake.
	/// </summary>
	public bool ignoreCollision;
	
	/// <summary>
	/// Five slots indexed by (int)DIRECTION. Every query dereferences its slot, so they depend on
	/// colliderObject being assigned; without it the slots stay null.
	/// </summary>
	protected ColliderObject[] colliders;
	protected ObjectContainer colliderBody;
	protected bool collidersAwake = false;
	/// <summary>
	/// Keeps a second WakeColliders from starting while one is still waiting.
	/// </summary>
	private bool collidersWaking = false;
	
	protected override void Awake()
	{
		// call base
		base.Awake();

		// generate collider objects
		colliders = new ColliderObject[5];
		if(colliderObject)
		{
			// Slot i gets the probe whose direction is (DIRECTION)i, so later lookups by
			// (int)direction land on the matching probe.
			for(int i=0;i<5;++i)
			{
				colliders[i] = Instantiate(colliderObject) as ColliderObject;
				colliders[i].transform.parent = localTransform;
				// Position is reset to the parent's origin before the direction offset is added,
				// so each probe sits exactly one offset away.
				colliders[i].transform.localPosition = Vector3.zero;
				colliders[i].transform.localRotation = Quaternion.identity;
				colliders[i].transform.localScale = Vector3.one;

				// set collider position to be within tile
				switch((DIRECTION)i)
				{
				case DIRECTION.LEFT:
					colliders[i].transform.localPosition += MovementBase.GetDirectionOffset(DIRECTION.LEFT);
					colliders[i].direction = DIRECTION.LEFT;
					break;
				case DIRECTION.RIGHT:
					colliders[i].transform.localPosition += MovementBase.GetDirectionOffset(DIRECTION.RIGHT);
					colliders[i].direction = DIRECTION.RIGHT;
					break;
				case DIRECTION.UP:
					colliders[i].transform.localPosition += MovementBase.GetDirectionOffset(DIRECTION.UP);
					colliders[i].direction = DIRECTION.UP;
					break;
				case DIRECTION.DOWN:
					colliders[i].transform.localPosition += MovementBase.GetDirectionOffset(DIRECTION.DOWN);
					colliders[i].direction = DIRECTION.DOWN;
					break;
				case DIRECTION.NONE:
					colliders[i].transform.localPosition += MovementBase.GetDirectionOffset(DIRECTION.NONE);
					colliders[i].direction = DIRECTION.NONE;
					break;
				}
			}
		}

		// is our parent missing a rigidbody?
		if(collider == null && colliderObjectBody)
		{
			// Parented beside this object rather than under it, so moving the body through
			// SetDestination does not move this transform.
			colliderBody = Instantiate(colliderObjectBody) as ObjectContainer;
			colliderBody.transform.parent = localTransform.parent;
			colliderBody.transform.position = localTransform.position;
			colliderBody.SetObject(gameObject);
		}
	}
	
	protected override void Start()
	{
		// call base
		base.Start();
	}
	
	// -------------------------------------------------------------------
	// WakeColliders(), waits a few frames before setting colliders awake
	// -------------------------------------------------------------------
	protected IEnumerator WakeColliders(bool now)
	{
		// call our awake colliders routine
		if(!collidersWaking && !collidersAwake)
		{
			// Set before the optional delay, so a call that arrives during the wait takes the else
			// branch.
			collidersWaking = true;
			
			// if now is false, this timer allows the Awake() in ColliderObjects to finish up.
			if(!now)
			{
				// Example: with now false, the wake happens 0.1 s after the call, plus one fixed
				// step before collidersAwake turns true.
				yield return new WaitForSeconds(0.1f);
			}
			
			// wake all our colliders up
			for(int i=0;i<colliders.Length;++i)
			{
				// set each collider to awake
				colliders[i].gameObject.rigidbody.WakeUp();
			}
			
			// wait a frame to make things awake
			yield return new WaitForFixedUpdate();
			// Nothing in this class clears collidersAwake, so once set the colliders count as
			// awake for good.
			collidersAwake = true;
			collidersWaking = false;
		}
		else
		{
			// Already awake or waking: yield once and end without touching the flags.
			yield return false;
		}
	}
	
	// -------------------------------------------------------------------
	// CanMove(), is anything in the direction we want to move
	// -------------------------------------------------------------------
	public override bool CanMove(DIRECTION direction)
	{
		// we can't move if colliders aren't awake
		if(collidersAwake == false)
		{
			return false;
		}
		
		// ignore collision????
		if(ignoreCollision == true)
		{
			// ignoreCollision is tested only after the awake check, so even a non-colliding object
			// cannot move before WakeColliders has finished.
			return true;
		}

		GameObject objTile = GetTile(direction);
		GameObject objGame = GetObjectGame(direction);
		GameObject objGameAct = GetObjectGamePushable(direction);
		GameObject objNPC = GetObjectNPC(direction);
		ObjectBase toCheck = null;
		
		// check to see whether something else is blocking our movement
		if(objTile)
		{
			toCheck = objTile.GetComponent<ObjectBase>();
			if(toCheck.blocking == true)
			{
				return false;
			}
		}
		// Anything in the pushable slot refuses the move outright; only the objGame slot below can
		// pass the question on.
		if(objGameAct)
		{
			return false;
		}
		if(objNPC)
		{
			toCheck = objNPC.GetComponent<ObjectBase>();
			if(toCheck.blocking == true)
			{
				return false;
			}
		}
		if(objGame)
		{
			toCheck = objGame.GetComponent<ObjectBase>();
			if(toCheck.blocking == true)
			{
				return false;
			}
			if(toCheck.pushable == true || toCheck.pullable == true)
			{
				// A pushable or pullable game object ahead is asked whether it can itself move the
				// same way. A row of such objects is therefore checked down the line until one is
				// blocked or free.
				return toCheck.CanMove(direction);
			}
		}

		// can move in given direction
		return true;
	}
	
	// -------------------------------------------------------------------
	// CanPush(), determines whether we can push or not
	// -------------------------------------------------------------------
	public override bool CanPush(DIRECTION direction)
	{
		// we can't move if colliders aren't awake
		if(collidersAwake == false)
		{
			return false;
		}
		
		// True only when a pushable object sits next to us and that object can itself move the
		// same way; an empty cell gives false.
		GameObject objGameAct = colliders[(int)direction].GetObjectGamePushable();
		if(objGameAct != null)
		{
			ObjectBase toPush = objGameAct.GetComponent<ObjectBase>() as ObjectBase;
			return toPush.CanMove(direction);
		}
		return false;
	}
	
	// -------------------------------------------------------------------
	// CheckPush(), used internally for colliders
	// -------------------------------------------------------------------
	public bool CheckPush(DIRECTION direction)
	{
		// we can't move if colliders aren't awake
		if(collidersAwake == false)
		{
			return false;
		}
		
		GameObject objGameAct = GetObjectGamePushable(direction);
		if(objGameAct != null)
		{
			ObjectBase toPush = objGameAct.GetComponent<ObjectBase>() as ObjectBase;
			return toPush.CanMove(direction);
		}
		return false;
	}
	
	// -------------------------------------------------------------------
	// CanPull()
	// -------------------------------------------------------------------
	public override bool CanPull(DIRECTION direction)
	{
		// we can't move if colliders aren't awake
		if(collidersAwake == false)
		{
			return false;
		}
		
		GameObject objGameAct = colliders[(int)direction].GetObjectGamePushable();
		ObjectBase toPull = null;
		if(objGameAct != null)
		{
			ObjectBase toCheck = objGameAct.GetComponent<ObjectBase>() as ObjectBase;
			toPull = toCheck;
			// Only the pullable flag decides; where the pulled object would go is not checked
			// here.
			if(toPull != null && toPull.pullable == true)
			{
				return true;
			}
		}
		return false;
	}
	
	// -------------------------------------------------------------------
	// CheckPushable(), used internally for colliders
	// -------------------------------------------------------------------
	public bool CheckPushable(DIRECTION direction)
	{
		// we can't move if colliders aren't awake
		if(collidersAwake == false)
		{
			return false;
		}
		
		// Presence alone counts; the object's flags and its room to move are not checked.
		GameObject objGameAct = GetObjectGamePushable(direction);
		if(objGameAct != null)
		{
			return true;
		}
		return false;
	}
	
	// -------------------------------------------------------------------
	// CanMoveHorizontal()
	// -------------------------------------------------------------------
	public virtual bool CanMoveHorizontal(float amount)
	{
		// Zero movement gives false; for example, -0.5 asks CanMove(LEFT) and 0.5 asks
		// CanMove(RIGHT).
		return	(amount < 0 && CanMove(DIRECTION.LEFT)) ||
				(amount > 0 && CanMove(DIRECTION.RIGHT));
	}
	
	// -------------------------------------------------------------------
	// CanMoveVertical()
	// -------------------------------------------------------------------
	public virtual bool CanMoveVertical(float amount)
	{
		// Negative amounts map to DOWN and positive ones to UP, so a positive value means upward.
		return	(amount < 0 && CanMove(DIRECTION.DOWN)) ||
				(amount > 0 && CanMove(DIRECTION.UP));
	}
	
	// -------------------------------------------------------------------
	// GetTileType()
	// -------------------------------------------------------------------
	public TILE_TYPE GetTileType(DIRECTION direction)
	{
		// get a tile type
		if(colliders[(int)direction].objectTile)
		{
			// Expects the tile object to carry an ObjectTile component; with no tile the result is
			// TILE_TYPE.NONE.
			return colliders[(int)direction].objectTile.GetComponent<ObjectTile>().tileType;
		}
		return TILE_TYPE.NONE;
	}
	
	// -------------------------------------------------------------------
	// GetObjectGameType()
	// -------------------------------------------------------------------
	public OBJECT_GAME_TYPE GetObjectGameType(DIRECTION direction)
	{
		// do we have an object
		if(colliders[(int)direction].objectGame)
		{
			return colliders[(int)direction].objectGame.GetComponent<ObjectGame>().objectGameType;
		}
		return OBJECT_GAME_TYPE.NONE;
	}
	
	// -------------------------------------------------------------------
	// GetObjectGamePushableType()
	// -------------------------------------------------------------------
	public OBJECT_GAME_TYPE GetObjectGamePushableType(DIRECTION direction)
	{
		// do we have an object
		if(colliders[(int)direction].objectGamePushable)
		{
			return colliders[(int)direction].objectGamePushable.GetComponent<ObjectGame>().objectGameType;
		}
		return OBJECT_GAME_TYPE.NONE;
	}
	
	//--------
	// GET
	//--------
	
	// -------------------------------------------------------------------
	// GetTile()
	// -------------------------------------------------------------------
	public GameObject GetTile(DIRECTION direction)
	{
		return colliders[(int)direction].objectTile;
	}
	
	// -------------------------------------------------------------------
	// GetObjectGame()
	// -------------------------------------------------------------------
	public GameObject GetObjectGame(DIRECTION direction)
	{
		// Goes through the probe's method, while the other getters read its fields directly.
		return colliders[(int)direction].GetObjectGame();
	}
	
	// -------------------------------------------------------------------
	// GetObjectGamePushable()
	// -------------------------------------------------------------------
	public GameObject GetObjectGamePushable(DIRECTION direction)
	{
		return colliders[(int)direction].objectGamePushable;
	}
	
	// -------------------------------------------------------------------
	// GetObjectNPC()
	// -------------------------------------------------------------------
	public GameObject GetObjectNPC(DIRECTION direction)
	{
		return colliders[(int)direction].objectNPC;
	}
	
	// -------------------------------------------------------------------
	// GetObjectPlayer()
	// -------------------------------------------------------------------
	public GameObject GetObjectPlayer(DIRECTION direction)
	{
		return colliders[(int)direction].objectPlayer;
	}
	
	// -------------------------------------------------------------------
	// GetColliderLocation()
	// -------------------------------------------------------------------
	public Vector3 GetColliderLocation(DIRECTION direction)
	{
		// World position of the probe, one direction offset away from the object.
		return colliders[(int)direction].transform.position;
	}
	
	// -------------------------------------------------------------------
	// SetDestination()
	// -------------------------------------------------------------------
	public void SetDestination(Vector3 destination)
	{
		// Without a body placeholder this does nothing.
		if(colliderBody)
		{
			colliderBody.transform.position = destination;
		}
	}
}
