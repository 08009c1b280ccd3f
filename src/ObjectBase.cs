using UnityEngine;
using System.Collections;

/// <summary>
/// ObjectBase used for tileable stuff- also the base class for most dynamic objects
/// </summary>
public class ObjectBase : MonoBehaviour {
	
	#region sorting vars
	
	public enum SORT_TYPE
	{
		STATIC = 0,
		DYNAMIC,
	}
	
	public enum SORT_Y
	{
		NONE = 0,
		TOP_DOWN,
	}
	
	#endregion
	
	#region layer vars
	
	/// <summary>
	/// Depth band: the sprite z is -layer and dynamic sorting adds a y term inside that band.
	/// </summary>
	public int layer = 0;// used for all default positions- each layer is .01 less than the previous
	public int spriteRotation = 0;
	public Vector3 spriteOffset = Vector3.zero;
	public bool spriteFlipX = false;
	public bool spriteFlipY = false;
	
	#endregion
	
	#region vars
	
	public bool blocking = false;
	public bool pushable = false;
	public bool pullable = false;
	public bool saveState = false;
	public bool useUpperSprite = false;
	public bool snapToTile = true;
	public bool initiallyVisible = true;
	
	/// <summary>
	/// The sprite to display (what this DOES depends on subclasses)
	/// Includes spriteLower and spriteUpper
	/// </summary>
	protected PackedSpriteContainer sprite = null;
	protected PackedSpriteContainer spriteLower = null;
	protected PackedSpriteContainer spriteUpper = null;
	
	/// <summary>
	/// Z change per world unit of y; a higher y draws farther back.
	/// </summary>
	private static float sortDeltaY = 0.01f;
	
	/// <summary>
	/// How should we sort y values- pre-sorted in editor or updated each frame?
	/// </summary>
	public SORT_Y sortY = SORT_Y.NONE;
	public SORT_TYPE sortType = SORT_TYPE.STATIC;
	
	private bool shouldSort = false;
	
	#endregion
	
	#region transform vars
	/// <summary>
	/// This is the transform of our object
	/// </summary>
	protected Transform localTransform = null;
	
	#endregion
	
	#region limbo vars
	
	/// <summary>
	/// Computed once for all instances on first use; NaN marks it as not yet computed.
	/// </summary>
	static private float bleedComp = float.NaN;
	
	/// <summary>
	/// Whether we're in limbo (invisible and blocking nothing)
	/// </summary>
	protected bool inLimbo = false;
	
	#endregion
	
	/// <summary>
	/// also sets local position == position and sets z to 0- don't move in XY after calling this on your object
	/// because this should result in your object snapping to the right local coordinate at all times
	/// </summary>
	protected virtual void Awake() {
		localTransform = transform;
		if (snapToTile == true)
		{
			// Rounds the local XY and zeroes the local z, then zeroes the world z as well, so a
			// parent with z offset still ends up at world z 0.
			Vector3 v = localTransform.localPosition;
			v.x = Mathf.Round(v.x);
			v.y = Mathf.Round(v.y);
			v.z = 0;
			localTransform.localPosition = v;
			
			v = localTransform.position;
			v.z = 0;
			localTransform.position = v;
		}
		
	}
	
	/// <summary>
	/// Just does sorting. The sorting calc from ObjectTile can be found in SortSprite
	/// This sorting is a bit different from ObjectTile's because it sorts based of the local coord
	/// of the object instead of the position. This is an issue with moving objects that have 
	/// characters stacked on top of them. In theory layering for characters is handled by the character's position
	/// update with OnTriggerEnter/OnTriggerStay
	/// </summary>
	protected virtual void Start() {
		//only if we should and only if it's moving
		if (sortY == SORT_Y.TOP_DOWN && sortType == SORT_TYPE.DYNAMIC)
		{
			// Only dynamic top-down objects re-sort every frame; static ones are sorted once when
			// their sprite loads.
			shouldSort = true;
			StartCoroutine(SpriteSorter());
		}
	}
	
	/// <summary>
	/// Test if our sprite is loaded
	/// </summary>
	public bool SpriteLoaded()
	{
		return(sprite != null);
	}
	
	/// <summary>
	/// Loads the sprite, scripts certainly have a use for calling this directly
	/// like activating parents before the sprite's ever been loaded in update and onTriggerEnter
	/// </summary>
	/// <param name='searchObjects'>
	/// Container game objects with the sprites as children to load from
	/// </param>
	public virtual bool LoadSprite(ref GameObject[] searchObjects)
	{
		//was our sprite previously loaded?
		if (sprite == null)
		{
			string s = GetSpriteName();
			
			//look everywhere for the sprite we want 
			if (LoadSprite(ref spriteLower, s, ref searchObjects) == false)
			{
				return(false);
			}
			
			string s2 = GetUpperSpriteName();
			if (s2 != null) {
				LoadSprite(ref spriteUpper, s2, ref searchObjects);
			}
			
			//by default we use the lower sprite unless otherwise specified
			sprite = spriteLower;
			// Only one of the lower and upper sprites is visible at a time.
			if (spriteUpper != null) {
				if (useUpperSprite == true) {
					sprite = spriteUpper;
					spriteLower.Hide(true);
				} else {
					spriteUpper.Hide(true);
				}
			}
			
			//if we should start enabled?
			if (initiallyVisible == false)
			{
				// Only the active sprite is hidden, which is enough because the other one is
				// already hidden above.
				sprite.Hide(true);
			}

		}
		
		return(true);
		
	}
	
	IEnumerator SpriteSorter()
	{
		while(shouldSort)
		{
			SortSprite(ref sprite);
			// Runs once per frame until shouldSort turns false.
			yield return true;
		}
	}
	
	/// <summary>
	/// Sorts that sprite on the Z axis by its Y position
	/// </summary>
	/// <param name='sortSprite'>
	/// Sort sprite by reference
	/// </param>
	protected void SortSprite(ref PackedSpriteContainer sortSprite)
	{
		if (sortSprite != null)
		{
			Vector3 v = sortSprite.transform.position;
			// For example layer 2 and y 5 give z = -(3 - 0.05) = -2.95; the y term stays within
			// one layer as long as |y| is under 100.
			v.z = -(layer + 1 - v.y * sortDeltaY);
			sortSprite.transform.position = v;
		}
	}
	
	/// <summary>
	/// Sets a sprite up from a name, GameObject bundle we're going to spawn it from, and a GameObject to parent it to
	/// </summary>
	/// <param name='loadSprite'>
	/// Reference to our sprite that will be loaded
	/// </param>
	/// <param name='spriteName'>
	/// Sprite name.
	/// </param>
	/// <param name='searchObjects'>
	/// Search objects.
	/// </param>
	protected bool LoadSprite(ref PackedSpriteContainer loadSprite, string spriteName, ref GameObject[] searchObjects)
	{
		Transform t = null;
		GameObject go = null;
		foreach (GameObject o in searchObjects)
		{
			// The first container holding a child with this name wins; the search looks only at
			// direct children.
			t = o.transform.Find(spriteName);
			if (t != null)
			{
				go = t.gameObject;
				break;
			}
		}
		
		if (go != null)
		{
			if (loadSprite == null)
			{
				// Reuses an existing container, so calling this again adds a second sprite to the
				// same container.
				loadSprite = new PackedSpriteContainer();
			}
			
			GameObject obj = (GameObject) Instantiate(go);
			loadSprite.AddSprite(obj.GetComponent<PackedSprite>());
			loadSprite.Hide(true);
			// Clears the template's tag so the copy is not found by tag lookups meant for the
			// template.
			obj.tag = string.Empty;
			
			Transform t2 = obj.GetComponent<Transform>();
			t2.parent = transform;
			Vector3 v = Vector3.zero;
			Vector3 scale = Vector3.one;
			v += spriteOffset;
			v.z = -layer;
			if (spriteFlipX == true) 
			{
				scale.x = -1;
			}
			if (spriteFlipY == true) 
			{
				scale.y = -1;
			}
			// Rotation is clockwise for positive spriteRotation.
			t2.localRotation = Quaternion.identity * Quaternion.Euler(0, 0, -spriteRotation);
			t2.localPosition = v;
			t2.localScale = scale;
			// Hidden during setup and shown only after the transform is set, so it never appears
			// at the template's place.
			loadSprite.Hide(false);
			loadSprite.SetDrawLayer(layer);
			
			//If we have bleed and this isn't tile then describe--its a hack, yo
			if (UIManager.SCREEN_HEIGHT == 1536)
			{
				loadSprite.SetBleedCompensation(1.0f, 1.0f);
			}
			else
			{
				if (float.IsNaN(bleedComp)) {
					float h = Screen.height;
					if (Screen.height > 768)
						h = 768;
					// With h capped at 768, a screen of 768 or taller gives 10^-3.5, about
					// 0.00032; each 81 pixels shorter multiplies the value by ten.
					bleedComp = Mathf.Pow(10.0f, -3.5f + ( 768.0f - h ) / 81.0f);
				}
				loadSprite.SetBleedCompensation(bleedComp, bleedComp);
			}
			
			//additional vars that should be set only during execution
			if (loadSprite.currentSprite != null)
			{
				if (sortY == SORT_Y.TOP_DOWN)
				{
					// Top-down sorting writes z itself, so a managed sprite is switched to
					// unmanaged first.
					if (loadSprite.Managed == true)
					{
						loadSprite.SetUnmanaged();
					}
					SortSprite(ref loadSprite);
				}
			}
			
			return(true);
		}
		Debug.LogWarning("Couldn't find sprite named " + spriteName);
		return(false);
	}
	
	/// <summary>
	/// Whether or not an object can move in a direction
	/// </summary>
	/// <param name='direction'>
	/// Direction.
	/// </param>
	public virtual bool CanMove(DIRECTION direction)
	{
		return(true);
	}
	
	/// <summary>
	/// Whether or not an object can be pulled in a direction
	/// </summary>
	/// <param name='direction'>
	/// Direction.
	/// </param>
	public virtual bool CanPull(DIRECTION direction)
	{
		return(true);
	}
	/// <summary>
	/// Whether or not an object can be pushed in a direction
	/// </summary>
	/// <param name='direction'>
	/// Direction.
	/// </param>
	public virtual bool CanPush(DIRECTION direction)
	{
		return(true);
	}
	
	public virtual string GetSpriteName() 
	{
		return(string.Empty);
	}
	
	public virtual string GetUpperSpriteName() 
	{
		return(null);
	}
	
	public virtual int GetCurrentState() 
	{
		return(-1);
	}
	
	public virtual void ChangeState(int newState) 
	{
	}

	public virtual void switchToUpperSprite()
	{
		if (spriteUpper != null) {
			
			if (spriteLower != null) {
				spriteLower.Hide(true);
			}
			spriteUpper.Hide(false);
			sprite = spriteUpper;
			useUpperSprite = true;
			
			// Assumes spriteLower is set whenever spriteUpper is; the matching lower-sprite method
			// checks for this instead.
			if (spriteLower.GetCurAnim () != null) {
				spriteUpper.PlayAnim(spriteLower.GetCurAnim().index);
			}
		}
	}
	
	public virtual void switchToLowerSprite()
	{
		if (spriteLower != null) {
			
			if (spriteUpper != null) {
				spriteUpper.Hide(true);
			}
			spriteLower.Hide(false);
			sprite = spriteLower;
			useUpperSprite = false;
			if (spriteUpper != null && spriteUpper.GetCurAnim () != null) {
				spriteLower.PlayAnim(spriteUpper.GetCurAnim().index);
			}
		}
	}
	
	/// <summary>
	/// Enables the object
	/// </summary>
	public virtual void EnableObject()
	{
		// Re-activating children shows both sprites again, so the inactive one is hidden
		// afterwards.
		gameObject.SetActiveRecursively(true);
		if (useUpperSprite) {
			if (spriteLower != null)
				spriteLower.Hide(true);
		} else {
			if (spriteUpper != null)
				spriteUpper.Hide(true);
		}
	}
	
	/// <summary>
	/// Disables the object
	/// </summary>
	public virtual void DisableObject()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Hides the object
	/// </summary>
	public virtual void HideSprite(bool hide)
	{
		if (hide)
		{
			if (spriteUpper != null)
				spriteUpper.Hide(true);
			if (spriteLower != null)
				spriteLower.Hide(true);
			// sprite refers to the lower or upper sprite, so it is hidden or shown twice; unhiding
			// shows only the active sprite.
			if (sprite != null)
				sprite.Hide(true);
		}
		else
		{
			if (spriteUpper != null)
				spriteUpper.Hide(sprite != spriteUpper);
			if (spriteLower != null)
				spriteLower.Hide(sprite != spriteLower);
			if (sprite != null)
				sprite.Hide(false);
		}
	}
	
	/// <summary>
	/// Determines if our sprite is animating
	/// </summary>
	public bool SpriteAnimating()
	{
		if (sprite != null)
		{
			return(sprite.IsAnimating());
		}
		return(false);
	}
	
	/// <summary>
	/// Send the object to limbo off-camera and activate/deactivate it there until we get back...
	/// limbo is purgatory for objects
	/// </summary>
	/// <param name='limboObject'>
	/// Limbo object- the object to be disabled or activated offscreen
	/// </param>
	public static void SendToLimbo(ref GameObject limboObject)
	{
		Vector3 v = limboObject.transform.position;
		v.x = 0;
		// Limbo is a fixed point off camera; the object stays active and only its position
		// changes. z is kept.
		v.y = -20;
		limboObject.transform.position = v;
		ObjectBase o = limboObject.GetComponent<ObjectBase>();
		if (o != null)
		{
			// Set before the OnSendToLimbo hook runs, so overrides already see inLimbo as true.
			o.inLimbo = true;
			o.OnSendToLimbo();
		}
	}
	
	/// <summary>
	/// Send the object to limbo off-camera and activate/deactivate it there until we get back...
	/// limbo is purgatory for objects
	/// </summary>
	/// <param name='limboObject'>
	/// Limbo object- the object to be disabled or activated offscreen
	/// </param>
	public static void SendToLimbo(GameObject limboObject)
	{
		Vector3 v = limboObject.transform.position;
		v.x = 0;
		v.y = -20;
		limboObject.transform.position = v;
		ObjectBase o = limboObject.GetComponent<ObjectBase>();
		if (o != null)
		{
			o.inLimbo = true;
			o.OnSendToLimbo();
		}
	}
	
	protected virtual void OnSendToLimbo()
	{
	}
	
	/// <summary>
	/// This will save our state if we say it's safe to do so
	/// </summary>
	/// <param name='waitUntilSafe'>
	/// If we should wait until its safe to save our state.
	/// </param>
	public void SaveState(bool waitUntilSafe)
	{
		if (waitUntilSafe)
		{
			StartCoroutine(SaveStateRoutine());
		}
		else
		{
			ScriptMain.instance.SaveGame();
		}
	}
	
	IEnumerator SaveStateRoutine()
	{
		// Waits one frame at a time until the game is interactive again before saving.
		while (ScriptMain.instance.NonInteractive())
		{
			yield return true;
		}
		ScriptMain.instance.SaveGame();
	}
	
	public void PlayAnim(string animName)
	{
		if (sprite != null)
		{
			sprite.PlayAnim(animName);
		}
	}
	
	void OnDrawGizmos()
	{
	}
	
	public void DrawPlaneGizmo(string assetName, Vector3 newPos)
	{
		DrawPlaneGizmo(assetName, newPos, false);
	}
	
	public void DrawPlaneGizmo(string assetName, Vector3 newPos, bool refresh)
	{
	}
}
