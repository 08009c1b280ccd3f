/*
 * Lays out and scrolls a comic or art page built from sprite pieces. SetupPosition must run before
 * any scrolling. It picks a half-screen height from the screen height, places the pieces the
 * script state allows, hides the rest and measures the page bounds. It then calls ResetPosition to
 * put the page at its bottom bound. ScrollUp and ScrollDown only set flags; the next FixedUpdate
 * moves the page at scrollSpeed units per second and clears the flag, so the caller must ask again
 * for each step. SetCamera moves every piece onto a given UI camera.
 */
using UnityEngine;

public class ComicPage : MonoBehaviour
{
	public GameObject[] pieces;
	/// <summary>
	/// TOTAL means no comic is set; SetupPosition then checks artPage instead.
	/// </summary>
	public ScriptComic.COMIC comic = ScriptComic.COMIC.TOTAL;
	public ScriptArtPage.ART_PAGE artPage = ScriptArtPage.ART_PAGE.TOTAL;
	public AnimationClip animTransition;

	public bool singleScreen = false;
	
	public Camera comicCamera = null;

	private float comicHeight = 0.0f;
	private float comicWidth = 0.0f;
	/// <summary>
	/// The bounds start at opposite extremes so that the first measured piece sets them.
	/// </summary>
	private float comicTop = float.MinValue;
	private float comicBottom = float.MaxValue;
	private float comicLeft = float.MaxValue;
	private float comicRight = float.MinValue;
	private float yScreenOffset = 0.0f;
	private float screenheight = 0.0f;
	private float scrollSpeed = 3.0f;
	private bool scrollDown = false;
	private bool scrollUp = false;
	
	void Awake()
	{
		comicCamera = gameObject.GetComponentInChildren<Camera>();
		gameObject.AddComponent<UIListItem>();
	}
	
	void Start()
	{
	}

	public void SetupPosition()
	{
		Vector3 localPos = Vector3.zero;
		
		// setup offset based on current resolution
		int count = 0;
		// These values equal the orthographic sizes set in CameraFixer for the same heights, i.e.
		// half the visible height; screenheight is twice this value.
		if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_320 )
			yScreenOffset = 4.571429f;
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_600 )
			yScreenOffset = 4.6875f;
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_640 )
			yScreenOffset = 4.571429f;
		else if ( UIManager.SCREEN_HEIGHT == UIManager.SCREEN_HEIGHT_1536 )
			yScreenOffset = 4.8f;
		else
			yScreenOffset = 4.8f;
		
		localPos.y = yScreenOffset;
		screenheight = 2.0f * yScreenOffset;

		// A single-screen page starts with bounds exactly one screen tall, and pieces can only
		// widen them.
		if ( singleScreen )
		{
			comicTop = yScreenOffset;
			comicBottom = -yScreenOffset;
		}

		// setup all pieces
		foreach ( GameObject pieceObj in pieces )
		{
			PackedSprite sprite = pieceObj.GetComponent<PackedSprite>();
			// Only sprites taller than comicHeight are measured. comicHeight is 0 until the end of
			// the first setup, so on that pass every sprite counts.
			if ( sprite && sprite.height > comicHeight )
			{
				// Each test uses the unscaled edge but stores the scaled one. With scale 1, a
				// piece spanning y -5 to 5 sets bottom -5 and top 5.
				if ( sprite.UnclippedBottomRight.y < comicBottom )
					comicBottom = sprite.UnclippedBottomRight.y * sprite.transform.localScale.y;
				
				if ( sprite.UnclippedTopLeft.y > comicTop )
					comicTop = sprite.UnclippedTopLeft.y * sprite.transform.localScale.y;
				
				if ( sprite.UnclippedBottomRight.x > comicRight )
					comicRight = sprite.UnclippedBottomRight.x * sprite.transform.localScale.x;
				
				if ( sprite.UnclippedTopLeft.x < comicLeft )
					comicLeft = sprite.UnclippedTopLeft.x * sprite.transform.localScale.x;
				
				// fix for bleed between pieces
				sprite.SetBleedCompensation( 0.0001f, 0.0001f );
			}
			
			// set position and hide appropriate pieces
			if ( comic != ScriptComic.COMIC.TOTAL )
			{
				// count is the piece's index in pieces, checked against that comic's unlocked
				// pieces.
				if ( ScriptComic.HasComicPiece( comic, count ) )
					pieceObj.transform.localPosition = localPos;
				else
					sprite.Hide( true );
			}
			else if ( artPage != ScriptArtPage.ART_PAGE.TOTAL )
			{
				// An art page is shown or hidden as a whole; the piece index is not used.
				if ( ScriptArtPage.HasArtPage( artPage ) )
					pieceObj.transform.localPosition = localPos;
				else
					sprite.Hide( true );
			}

			count++;
		}
		
		comicHeight = comicTop - comicBottom;
		comicWidth = comicRight - comicLeft;
		
		ResetPosition();
	}
	
	public void ResetPosition()
	{
		Vector3 localPos = transform.localPosition;
		// The page starts at its bottom bound, the lowest position scrolling down allows.
		localPos.y = comicBottom;
		transform.localPosition = localPos;
	}

	public void SetCamera( Camera UICamera )
	{
		// Destroy removes only the Camera component, not the child GameObject that holds it.
		if ( comicCamera != null )
			Destroy( comicCamera );
		
		foreach ( GameObject pieceObj in pieces )
		{
			PackedSprite sprite = pieceObj.GetComponent<PackedSprite>();
			if ( sprite )
			{
				sprite.SetCamera( UICamera );
			}
		}
		
		comicCamera = UICamera;
	}
	
	void FixedUpdate()
	{
		if ( scrollDown )
		{
			Vector3 localPos = transform.localPosition;
			// Scrolling down is clamped at comicBottom, and scrolling up at comicTop minus one
			// screen height; e.g. a top of 10 with a screenheight of 9.6 caps y at 0.4.
			localPos.y = Mathf.Max( localPos.y - scrollSpeed * Time.deltaTime, comicBottom );
			transform.localPosition = localPos;
			
			scrollDown = false;
		}
		if ( scrollUp )
		{
			Vector3 localPos = transform.localPosition;
			localPos.y = Mathf.Min( localPos.y + scrollSpeed * Time.deltaTime, comicTop - screenheight );
			transform.localPosition = localPos;
			
			scrollUp = false;
		}
	}
	
	public float GetComicHeight()
	{
		return comicHeight;
	}
	
	public float GetComicWidth()
	{
		return comicWidth;
	}
	
	public void ScrollDown()
	{
		scrollDown = true;
	}
	
	public void ScrollUp()
	{
		scrollUp = true;
	}
	
	public bool CanScrollDown()
	{
		return transform.localPosition.y > comicBottom;
	}
	
	public bool CanScrollUp()
	{
		// This uses the same limit as FixedUpdate, so it turns false once the upward clamp is
		// reached.
		return transform.localPosition.y < ( comicTop - screenheight );
	}
}
