using UnityEngine;

/// <summary>
/// MovementTile class- this handles the smooth movement between rounded values of 0.5x0.5 for characters
/// </summary>
public class MovementTile : MovementBase {
	/// <summary>
	/// Target world position of the parent; the character sprite moves its parent, not itself.
	/// </summary>
	public Vector3 newPos;
	public Vector3 dir = Vector3.zero;
	
	/// <summary>
	/// Length of one tile step in world units.
	/// </summary>
	private float moveStep = 1.0f;
	
	/// <summary>
	/// Initializes the component
	/// </summary>
	protected override void Awake() {
		base.Awake();
		// Snaps the parent to whole-unit XY so later single steps stay on the grid.
		newPos = transform.parent.position;
		newPos.x = Mathf.Round(newPos.x);
		newPos.y = Mathf.Round(newPos.y);
		transform.parent.position = newPos;
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Updates the position of the transform
	/// </summary>
	public override void UpdateFromParent() {
		// Moves in chunks of at most a quarter tile, so a long frame cannot jump past the target
		// check.
		float dist = Time.deltaTime * speed;
		
		do
		{
			float curDist = Mathf.Min(moveStep / 4.0f, dist);
			if (dir.x != 0)
			{
				//move left
				if (dir.x < 0.0f)
				{
					//snap to
					if (transform.parent.position.x - newPos.x < curDist)
					{
						Vector3 v = transform.parent.position;
						v.x = newPos.x;
						transform.parent.position = v;
						dir = Vector3.zero;
						SetMoving(false);
					}
					else
					{
						transform.parent.Translate(-curDist, 0, 0);
					}
				}
				else
				{
					//move right
					if (newPos.x - transform.parent.position.x < curDist)
					{
						Vector3 v = transform.parent.position;
						v.x = newPos.x;
						transform.parent.position = v;
						dir = Vector3.zero;
						SetMoving(false);
					}
					else
					{
						transform.parent.Translate(curDist, 0, 0);
					}
				}
				
			}
			else if (dir.y != 0)
			{
				//move down
				if (dir.y < 0.0f)
				{
					if (transform.parent.position.y - newPos.y < curDist)
					{
						Vector3 v = transform.parent.position;
						v.y = newPos.y;
						transform.parent.position = v;
						dir = Vector3.zero;
						SetMoving(false);
					}
					else
					{
						transform.parent.Translate(0, -curDist, 0);
					}
				}
				else
				{
					//move up
					if (newPos.y - transform.parent.position.y < curDist)
					{
						Vector3 v = transform.parent.position;
						v.y = newPos.y;
						transform.parent.position = v;
						dir = Vector3.zero;
						SetMoving(false);
					}
					else
					{
						transform.parent.Translate(0, curDist, 0);
					}
					
				}
			}
			else
			{
				// While idle the target follows the parent, so outside moves of the parent are not
				// undone.
				newPos = transform.parent.position;
			}
			
			// The loop keeps running after arrival and re-syncs newPos through the idle branch
			// until the frame distance is used up.
			dist -= curDist;
		} while (dist > 0);
	}
	
	/// <summary>
	/// Sets our direction to left or right
	/// </summary>
	/// <param name='amount'>
	/// a float value indicating whether we're left or right. We won't move based on this value
	/// </param>
	/// <param name='face'>
	/// Whether we should face our direction or actually move in it
	/// </param>
	public override bool MoveHorizontal(float amount, bool face) {
		//can't be set
		if (dir.x == 0 && dir.y == 0)
		{
			float moveAmount = amount;
			float stepAmount = moveStep;
			
			//if we only want to turn, don't waste cycles actually moving
			if (face)
			{
				// A face-only call sets the direction but leaves dir at zero, so the character
				// turns in place.
				moveAmount = 0.0f;
				stepAmount = 0.0f;
				SetMoving(false);//might as well tell our controller that we didn't change position
			}
			else
			{
				SetMoving(true);
			}
			
			// An amount of 0 leaves dir zero and newPos and direction unchanged, yet still reports
			// success.
			dir.x = moveAmount;
			if (amount < 0)
			{
				newPos = transform.parent.position;
				newPos.x -= stepAmount;
				SetDirection(DIRECTION.LEFT);
			}
			else if (amount > 0)
			{
				newPos = transform.parent.position;
				newPos.x += stepAmount;
				SetDirection(DIRECTION.RIGHT);
			}
			return(true);
		}
		return(false);
	}
	
	/// <summary>
	/// Sets our direction to up or down
	/// </summary>
	/// <param name='amount'>
	/// a float value indicating whether we're up or down. We won't move based on this value
	/// </param>
	/// <param name='face'>
	/// Whether we should face our direction or actually move in it
	/// </param>
	public override bool MoveVertical(float amount, bool face) {
		//can't be set
		if (dir.x == 0 && dir.y == 0)
		{
			float moveAmount = amount;
			float stepAmount = moveStep;
			
			//if we only want to turn, don't waste cycles actually moving
			if (face)
			{
				moveAmount = 0.0f;
				stepAmount = 0.0f;
				SetMoving(false);
			}
			else
			{
				SetMoving(true);
			}
			
			dir.y = moveAmount;
			if (amount < 0)
			{
				newPos = transform.parent.position;
				newPos.y -= stepAmount;
				SetDirection(DIRECTION.DOWN);
			}
			else if (amount > 0)
			{
				newPos = transform.parent.position;
				newPos.y += stepAmount;
				SetDirection(DIRECTION.UP);
			}
			return(true);
		}
		return(false);
	}
	
	/// <summary>
	/// Stop our movement immediately
	/// </summary>
	public override void StopDead() {
		// Cancels the step and snaps the parent to the nearest whole tile, which may be the tile
		// it is leaving.
		base.StopDead();
		dir = Vector3.zero;
		newPos = transform.parent.position;
		newPos.x = Mathf.Round(newPos.x);
		newPos.y = Mathf.Round(newPos.y);
		transform.parent.position = newPos;
	}
	
	/// <summary>
	/// Where is my expected destination?
	/// </summary>
	/// <returns>
	/// Expected destination
	/// </returns>
	public override Vector3 GetDestination()
	{
		return(newPos);
	}
}
