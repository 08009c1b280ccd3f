/*
 * Static coroutines that fade sprites and text by alpha, or scale objects evenly, over a given
 * time. FadeIn and FadeOut keep the current color, change only the target alpha, and start
 * ColorTransition on the target component itself. All the effects interpolate linearly from the
 * time elapsed per frame.
 */
using UnityEngine;
using System.Collections;

public class ScriptEffect : MonoBehaviour
{
	#region Fade
	
	public static IEnumerator FadeIn( SpriteRoot sprite, float time )
	{
		Color to = sprite.color;
		to.a = 1.0f;

		yield return sprite.StartCoroutine( ColorTransition( sprite, sprite.color, to, time ) );
	}
	
	public static IEnumerator FadeOut( SpriteRoot sprite, float time )
	{
		Color to = sprite.color;
		to.a = 0.0f;

		yield return sprite.StartCoroutine( ColorTransition( sprite, sprite.color, to, time ) );
	}

	public static IEnumerator FadeIn( SpriteText text, float time )
	{
		Color to = text.color;
		to.a = 1.0f;

		yield return text.StartCoroutine( ColorTransition( text, text.color, to, time ) );
	}
	
	public static IEnumerator FadeOut( SpriteText text, float time )
	{
		Color to = text.color;
		to.a = 0.0f;

		yield return text.StartCoroutine( ColorTransition( text, text.color, to, time ) );
	}

	public static IEnumerator ColorTransition( SpriteRoot sprite, Color from, Color to, float time )
	{
		float fadeTimer = 0.0f;
		// Progress is elapsed time times 1/time, so it runs linearly from 0 to 1. The timer is
		// clamped to time, so the last step lands exactly on 1; e.g. time 0.5 with frame steps of
		// 0.2 gives 0.4, 0.8, then 1.0. With a time of zero or less the loop never runs.
		float timeMod = 1.0f / time;
		Color colorDiff = to - from;
		
		while ( fadeTimer < time )
		{
			fadeTimer = Mathf.Min( fadeTimer + Time.deltaTime, time );
			float delta = fadeTimer * timeMod;
			
			sprite.SetColor( from + colorDiff * delta );
			
			yield return true;
		}

		// Setting the exact target after the loop also covers the case where the loop never ran.
		sprite.SetColor( to );
	}

	public static IEnumerator ColorTransition( SpriteText text, Color from, Color to, float time )
	{
		float fadeTimer = 0.0f;
		float timeMod = 1.0f / time;
		Color colorDiff = to - from;
		
		while ( fadeTimer < time )
		{
			fadeTimer = Mathf.Min( fadeTimer + Time.deltaTime, time );
			float delta = fadeTimer * timeMod;
			
			text.SetColor( from + colorDiff * delta );
			
			yield return true;
		}

		text.SetColor( to );
	}

	#endregion

	#region Scale

	/// <summary>
	/// Sets x and y to the interpolated value and z to 1, replacing any existing scale. Unlike
	/// ColorTransition, nothing is set after the loop, so a time of zero or less leaves the scale
	/// unchanged.
	/// </summary>
	public static IEnumerator Scale( GameObject scaleObj, float from, float to, float time )
	{
		float timer = 0.0f;
		float timeMod = 1.0f / time;
		float scaleDiff = to - from;
		
		while ( timer < time )
		{
			timer = Mathf.Min( timer + Time.deltaTime, time );
			float delta = timer * timeMod;
			float scaleMod = from + scaleDiff * delta;

			Vector3 newScale = Vector3.one;
			newScale.x = scaleMod;
			newScale.y = scaleMod;
			scaleObj.transform.localScale = newScale;
			
			yield return true;
		}
	}

	#endregion
}
