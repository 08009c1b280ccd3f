using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One character or object sprite that may be split over several PackedSprites (one per sprite
/// sheet). Only the current sprite is shown; playing an animation by name switches to the sprite
/// that holds it, carrying the local transform over so flips and offsets stay in place.
/// </summary>
public class PackedSpriteContainer
{
	public PackedSprite currentSprite = null;

	private List<PackedSprite> sprites = new List<PackedSprite>();
	private bool hidden = false;

	public Transform transform
	{
		get { return currentSprite.transform; }
	}

	public int DrawLayer
	{
		get { return currentSprite.drawLayer; }
	}

	public bool Managed
	{
		get { return currentSprite.Managed; }
	}

	public void AddSprite(PackedSprite newSprite)
	{
		sprites.Add(newSprite);
		if (currentSprite == null)
		{
			currentSprite = newSprite;
		}
		else
		{
			newSprite.Hide(true);
		}
	}

	/// <summary>
	/// Makes the sprite that holds the named animation current; keeps the current one when none
	/// does.
	/// </summary>
	private void SelectSprite(string animName)
	{
		if (currentSprite != null && currentSprite.GetAnim(animName) != null)
		{
			return;
		}
		foreach (PackedSprite s in sprites)
		{
			if (s.GetAnim(animName) != null)
			{
				Transform from = currentSprite.transform;
				Transform to = s.transform;
				to.localPosition = from.localPosition;
				to.localRotation = from.localRotation;
				to.localScale = from.localScale;
				currentSprite.Hide(true);
				currentSprite = s;
				currentSprite.Hide(hidden);
				return;
			}
		}
	}

	public void PlayAnim(string animName)
	{
		SelectSprite(animName);
		currentSprite.PlayAnim(animName);
	}

	public void PlayAnim(string animName, int frame)
	{
		SelectSprite(animName);
		currentSprite.PlayAnim(animName, frame);
	}

	public void PlayAnim(int index)
	{
		currentSprite.PlayAnim(index);
	}

	public void PlayAnimInReverse(string animName)
	{
		SelectSprite(animName);
		currentSprite.PlayAnimInReverse(animName);
	}

	public void PauseAnim()
	{
		currentSprite.PauseAnim();
	}

	public void UnpauseAnim()
	{
		currentSprite.UnpauseAnim();
	}

	public bool IsAnimating()
	{
		return currentSprite.IsAnimating();
	}

	public UVAnimation GetCurAnim()
	{
		return currentSprite.GetCurAnim();
	}

	/// <summary>
	/// Hiding hides every sprite; showing shows only the current one.
	/// </summary>
	public void Hide(bool hide)
	{
		hidden = hide;
		foreach (PackedSprite s in sprites)
		{
			s.Hide(hide || s != currentSprite);
		}
	}

	public void SetColor(Color color)
	{
		foreach (PackedSprite s in sprites)
		{
			s.SetColor(color);
		}
	}

	public void SetDrawLayer(int layer)
	{
		foreach (PackedSprite s in sprites)
		{
			s.SetDrawLayer(layer);
		}
	}

	public void SetBleedCompensation(float x, float y)
	{
		foreach (PackedSprite s in sprites)
		{
			s.SetBleedCompensation(x, y);
		}
	}

	public void SetUnmanaged()
	{
		foreach (PackedSprite s in sprites)
		{
			s.SetUnmanaged();
		}
	}
}
