/*
 * Records, from trigger enter and exit events, the latest object of each kind touching this
 * trigger: tile, game object, pushable or pullable game object, NPC and player. A collider that
 * carries an ObjectContainer is first resolved to the object that container returns. Each kind has
 * one slot, so a new entry replaces the old one. An exit clears a slot only when the leaving
 * object is the one stored there. The two game-object getters update their slots before returning
 * them.
 */
using UnityEngine;

public class ColliderObject : MonoBehaviour
{
	public GameObject objectTile = null;
	public GameObject objectGame = null;
	public GameObject objectGamePushable = null;
	public GameObject objectNPC = null;
	public GameObject objectPlayer = null;

	public DIRECTION direction = DIRECTION.NONE;
	
	void Start()
	{
	}

	void OnTriggerEnter( Collider other )
	{
		GameObject collObj = other.gameObject;
		ObjectContainer container = collObj.GetComponent<ObjectContainer>();
		if ( container )
			collObj = container.GetObject();
		
		// Don't add self to colliding objects
		if ( collObj == transform.parent.gameObject )
			return;
		
		// Don't add null objects to colliding object list
		if ( collObj == null )
			return;
		
		ObjectTile objTile = collObj.GetComponent<ObjectTile>();
		ObjectGame objGame = collObj.GetComponent<ObjectGame>();
		ObjectNPC objNPC = collObj.GetComponent<ObjectNPC>();
		ObjectPlayer objPlayer = collObj.GetComponent<ObjectPlayer>();
		
		// Kinds are checked in this order, so an object with several of these components lands
		// only in the first matching slot.
		if ( objTile )
		{
			objectTile = collObj;
		}
		else if ( objGame )
		{
			if ( objGame.pushable || objGame.pullable )
			{
				objectGamePushable = collObj;
			}
			else
			{
				// -1 lets any layer win when nothing is stored. Otherwise a fixed game object
				// replaces the stored one only at the same or a higher layer; e.g. stored layer 2
				// stays against layer 1 but is replaced by layer 2 or 3.
				int lastObjGameLayer = -1;
				if ( objectGame != null && objectGame.GetComponent<ObjectGame>() != null )
					lastObjGameLayer = objectGame.GetComponent<ObjectGame>().layer;
				
				if ( lastObjGameLayer <= objGame.layer )
				{
					objectGame = collObj;
				}
			}
		}
		else if ( objNPC )
		{
			objectNPC = collObj;
		}
		else if ( objPlayer )
		{
			objectPlayer = collObj;
		}
	}
	
	void OnTriggerExit( Collider other )
	{
		GameObject collObj = other.gameObject;
		ObjectContainer container = collObj.GetComponent<ObjectContainer>();
		if ( container )
			collObj = container.GetObject();
		
		// The same container resolution as on enter is needed, or the leaving object would never
		// equal a stored one.
		if ( objectTile && collObj == objectTile )
		{
			objectTile = null;
		}
		else if ( objectGame && collObj == objectGame )
		{
			objectGame = null;
		}
		else if ( objectGamePushable && collObj == objectGamePushable )
		{
			objectGamePushable = null;
		}
		else if ( objectNPC && collObj == objectNPC )
		{
			objectNPC = null;
		}
		else if ( objectPlayer && collObj == objectPlayer )
		{
			objectPlayer = null;
		}
	}

	public GameObject GetObjectTile()
	{
		return objectTile;
	}
	
	public GameObject GetObjectGame()
	{
		// A stored object that is no longer active is forgotten, and null is returned.
		if ( objectGame && !objectGame.active )
		{
			objectGame = null;
		}
		
		return objectGame;
	}
	
	public GameObject GetObjectGamePushable()
	{
		if ( objectGamePushable )
		{
			ObjectGame objGame = objectGamePushable.GetComponent<ObjectGame>();
			// A stored object that is now neither pushable nor pullable moves into the plain
			// game-object slot, overwriting it without a layer check, and null is returned.
			if ( objGame && !objGame.pushable && !objGame.pullable )
			{
				objectGame = objectGamePushable;
				objectGamePushable = null;
			}
		}
		
		return objectGamePushable;
	}

	public GameObject GetObjectNPC()
	{
		return objectNPC;
	}
	
	public GameObject GetObjectPlayer()
	{
		return objectPlayer;
	}
}
