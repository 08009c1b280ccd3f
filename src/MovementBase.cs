using UnityEngine;

/// <summary>
/// MovementBase class, lays out shared methods between child classes
/// </summary>
public class MovementBase : MonoBehaviour {
	
	/// <summary>
	/// Shared state for movers; subclasses override movement, destination and stop behaviour.
	/// </summary>
	public bool isMoving = false;
	public DIRECTION direction = DIRECTION.NONE;
	public DIRECTION lastDirection = DIRECTION.NONE;
	
	public float speed = 5.0f;
	
	// Use this for initialization
	protected virtual void Awake () {
		SetMoving(false);
	}

	void Start () {
		
	}
	
	/// <summary>
	/// Updates the position based on our parent's velocity and desired position
	/// </summary>
	public virtual void UpdateFromParent() 
	{
	}
	
	/// <summary>
	/// Get the movement direction enum
	/// </summary>
	public DIRECTION GetDirection() 
	{
		return(direction); 
	}
	public DIRECTION GetLastDirection() 
	{ 
		return(lastDirection); 
	}
	
	/// <summary>
	/// Get the opposite direction (e.g. UP returns DOWN)
	/// </summary>
	/// <param name='dir'>
	/// The direction we're querying against, and returning the opposite
	/// </param>
	public static DIRECTION OppositeDirection(DIRECTION dir)
	{
		// NONE and any value not listed map to NONE.
		switch(dir)
		{
			case DIRECTION.LEFT: return(DIRECTION.RIGHT);
			case DIRECTION.RIGHT: return(DIRECTION.LEFT);
			case DIRECTION.UP: return(DIRECTION.DOWN);
			case DIRECTION.DOWN: return(DIRECTION.UP);
		}
		return(DIRECTION.NONE);
	}
	
	/// <summary>
	/// Gets the direction offset.
	/// </summary>
	/// <returns>
	/// The vector of the offset
	/// </returns>
	/// <param name='direction'>
	/// The direction to query
	/// </param>
	public static Vector3 GetDirectionOffset(DIRECTION direction)
	{
		// Offsets are unit steps in the XY plane; z always stays 0.
		Vector3 dir = new Vector3(0, 0, 0);
		switch(direction)
		{
			case DIRECTION.LEFT:
				dir.x = -1;
				break;
			case DIRECTION.RIGHT:
				dir.x = 1;
				break;
			case DIRECTION.UP:
				dir.y = 1;
				break;
			case DIRECTION.DOWN:
				dir.y = -1;
				break;
			case DIRECTION.NONE:
				break;
			default: 
				break;
		}
		
		return(dir);
	}
	
	/// <summary>
	/// Set our movement direction
	/// </summary>
	/// <param name='newDirection'>
	/// Our new direction, a DIRECTION enum value
	/// </param>
	public void SetDirection(DIRECTION newDirection) { 
		// The previous direction is kept even when the new one is the same, so lastDirection can
		// equal direction.
		lastDirection = direction;
		direction = newDirection; 
	}
	
	/// <summary>
	/// Change the direction we should move in
	/// </summary>
	/// <param name='amount'>
	/// The amount we should move in that direction. Probably useless.
	/// </param>
	/// <param name='face'>
	/// Whether we should not actually move but just face that direction
	/// </param>
	public virtual bool MoveHorizontal(float amount, bool face) 
	{ 
		// Base movers accept every request; MovementTile refuses one while a step is still in
		// progress.
		return(true); 
	}
	
	/// <summary>
	/// Change the direction we should move in
	/// </summary>
	/// <param name='amount'>
	/// The amount we should move in that direction. Probably useless.
	/// </param>
	/// <param name='face'>
	/// Whether we should not actually move but just face that direction
	/// </param>
	public virtual bool MoveVertical(float amount, bool face) 
	{ 
		return(true); 
	}
	
	/// <summary>
	/// Test whether we're moving or not
	/// </summary>
	public bool IsMoving() 
	{ 
		return(isMoving); 
	}
	
	/// <summary>
	/// Set whether we're moving or not
	/// </summary>
	/// <param name='moving'>
	/// Whether we're moving or not
	/// </param>
	public void SetMoving(bool moving) 
	{ 
		isMoving = moving; 
	}
	
	/// <summary>
	/// Stop our movement in its tracks
	/// </summary>
	public virtual void StopDead() 
	{
		SetMoving(false);
	}
	
	public virtual Vector3 GetDestination()
	{
		return(Vector3.zero);
	}
}
