using UnityEngine;

/// <summary>
/// MovementScripted class- this handles cutscene-specific movement. 
/// </summary>
public class MovementScripted : MovementBase
{
	public float shakeX = 0.0f;
	public float shakeY = 0.0f;
	/// <summary>
	/// Duration in the same units as Time.deltaTime; values of zero or less snap straight to the
	/// target on the next FixedUpdate.
	/// </summary>
	public float moveTime = 5.0f;// this is the amount of time to move to the next position
	/// <summary>
	/// A value of -1 means idle; FixedUpdate only animates while this is zero or more.
	/// </summary>
	private float currentTime = -1;
	
	public enum TRANSFORM_TYPE
	{
		PARENT = 0,
		LOCAL,
	}
	public enum MOVE_TYPE
	{
		CURVE = 0,
		EASE_OUT,
		EASE_IN,
		LINEAR,
	}
	
	public TRANSFORM_TYPE transformType = TRANSFORM_TYPE.PARENT;
	public MOVE_TYPE moveType = MOVE_TYPE.CURVE;
	private Vector3 newVector;
	private Vector3 oldPos;
	
	private Transform moverTransform;
	
	/// <summary>
	/// Initializes the component
	/// </summary>
	protected override void Awake()
	{
		// Picked once in Awake; changing transformType later has no effect unless
		// UseParentTransform or UseLocalTransform is called. PARENT needs a parent transform,
		// otherwise moverTransform is null.
		if (transformType == TRANSFORM_TYPE.PARENT)
		{
			UseParentTransform();
		}
		else
		{
			UseLocalTransform();
		}
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
	}
	
	/// <summary>
	/// Fixed update based on time
	/// </summary>
	void FixedUpdate () 
	{
		//do we need to make modifications?
		if (currentTime >= 0)
		{
			//are we done?
			if (currentTime >= moveTime)
			{
				// Lands exactly on the target and adds no shake, so the final position does not
				// depend on accumulated deltaTime.
				moverTransform.position = oldPos + newVector;
				currentTime = -1;
				SetMoving(false);
			}
			else
			{
				//take the new vector and transform it to position
				float newTime = currentTime / (float)moveTime;
				if (moveType == MOVE_TYPE.CURVE) 
				{
					// Smoothstep 3t^2 - 2t^3, for example t=0.5 gives 0.5 and t=0.25 gives about
					// 0.156, so the motion eases at both ends.
					newTime = 3.0f*(newTime*newTime) - 2.0f*(newTime*newTime*newTime);
					moverTransform.position = oldPos + (newVector * newTime);
				}
				else if (moveType == MOVE_TYPE.EASE_OUT) 
				{
					// 1-(1-t)^2, for example t=0.5 gives 0.75, so the move is fast at first and
					// slows towards the end.
					newTime = 1.0f - newTime;
					newTime *= newTime;
					newTime = 1.0f - newTime;
					moverTransform.position = oldPos + (newVector * newTime);
				}
				else if (moveType == MOVE_TYPE.EASE_IN) 
				{
					newTime *= newTime;
					moverTransform.position = oldPos + (newVector * newTime);
				}
				else if (moveType == MOVE_TYPE.LINEAR) 
				{
					moverTransform.position = oldPos + (newVector * newTime);
				}
				
				//then shake our position
				Vector3 tweak = Vector3.zero;
				// Uniform offset in [-shakeX, shakeX]; it is applied on top of the curve each step
				// and is never accumulated.
				tweak.x += Random.value * shakeX * 2.0f - shakeX;
				tweak.y += Random.value * shakeY * 2.0f - shakeY;
				moverTransform.position += tweak;
				
				// FixedUpdate reads Time.deltaTime, which Unity reports as the fixed timestep
				// here.
				currentTime += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Change our Transform to be the object's parent so that it moves from its parent's
	/// poisition
	/// </summary>
	public void UseParentTransform()
	{
		moverTransform = transform.parent;
	}
	
	/// <summary>
	/// Change our Transform to be that of THIS object
	/// </summary>
	public void UseLocalTransform()
	{
		moverTransform = transform;
	}
	
	/// <summary>
	/// Move the transform's parent (or self) until reaching the destination over time
	/// </summary>
	/// <param name='pos'>
	/// The position we want to move to
	/// </param>
	public void MoveToPosition(Vector3 pos)
	{
		oldPos = moverTransform.position;
		// Depth is kept, so a scripted move never changes draw order.
		pos.z = oldPos.z;
		newVector = pos - oldPos;
		currentTime = 0;
		SetMoving(true);
	}
	
	/// <summary>
	/// Move the transform's parent (or self) until reaching the destination over time
	/// </summary>
	/// <param name='pos'>
	/// The position we want to move to, but relative to the parent transform
	/// </param>
	public void MoveToLocalPosition(Vector3 pos)
	{
		oldPos = moverTransform.position;
		pos.z = oldPos.z;
		// Sets the local target briefly to learn its world position, then restores the start
		// position before animating.
		moverTransform.localPosition = pos;
		newVector = moverTransform.position - oldPos;
		moverTransform.position = oldPos;
		currentTime = 0;
		SetMoving(true);
	}
	
	/// <summary>
	/// Change the position of the transform's parent (or self) immediately
	/// </summary>
	/// <param name='pos'>
	/// The position to change to.
	/// </param>
	public void JumpToPosition(Vector3 pos)
	{
		// Updates oldPos but does not cancel any tween in progress, which will still finish at its
		// own target.
		oldPos = moverTransform.position;
		pos.z = oldPos.z;
		moverTransform.position = pos;
	}
	
	/// <summary>
	/// Change the position of the transform's parent (or self) immediately
	/// </summary>
	/// <param name='pos'>
	/// The position to change to, but relative to the parent's transform
	/// </param>
	public void JumpToLocalPosition(Vector3 pos)
	{
		oldPos = moverTransform.position;
		pos.z = oldPos.z;
		moverTransform.localPosition = pos;
	}
}
