// Stand-in for the sprite side of the EZ GUI / SpriteManager 2 package (SpriteRoot, PackedSprite,
// UVAnimation, SpriteManager, SpriteText): the members the game's scripts call, as plain state.
// Nothing is drawn; placeholder sprites have no frames, so an animation ends as soon as it plays.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;
	public float width;
	public float height;
	public int drawLayer;
	public bool managed;
	protected bool m_hidden;
	protected bool deleted;
	protected Camera renderCamera;
	protected float bleedX, bleedY;

	void OnDestroy()
	{
		deleted = true;
	}

	public bool Managed
	{
		get { return managed; }
	}

	public void SetUnmanaged()
	{
		managed = false;
	}

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	public void SetCamera(Camera c)
	{
		renderCamera = c;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetDrawLayer(int layer)
	{
		drawLayer = layer;
	}

	public void SetBleedCompensation(float x, float y)
	{
		bleedX = x;
		bleedY = y;
	}

	// Corners in local space, the sprite centred on its transform.
	public Vector3 UnclippedTopLeft
	{
		get { return new Vector3(-width * 0.5f, height * 0.5f, 0); }
	}

	public Vector3 UnclippedBottomRight
	{
		get { return new Vector3(width * 0.5f, -height * 0.5f, 0); }
	}

	public virtual void Copy(SpriteRoot s)
	{
		color = s.color;
		width = s.width;
		height = s.height;
		drawLayer = s.drawLayer;
	}
}

public class UVAnimation
{
	public string name;
	public int index;
	protected int curFrame;

	// Placeholder art has no frames.
	public int GetFrameCount()
	{
		return 0;
	}

	public int GetCurPosition()
	{
		return curFrame;
	}
}

public class PackedSprite : SpriteRoot
{
	// The sprite's animations, as the scene sets them; placeholder sprites have none.
	public UVAnimation[] animations = new UVAnimation[0];
	protected UVAnimation curAnim;
	protected bool animating;

	public void PlayAnim(UVAnimation anim)
	{
		PlayAnim(anim, 0);
	}

	public void PlayAnim(UVAnimation anim, int frame)
	{
		if (anim == null)
			return;
		curAnim = anim;
		// No frames to step through, so the animation is over as soon as it starts.
		animating = false;
	}

	public void PlayAnim(int index)
	{
		if (index >= 0 && index < animations.Length && animations[index] != null)
		{
			animations[index].index = index;
			PlayAnim(animations[index], 0);
		}
	}

	public void PlayAnim(string name)
	{
		PlayAnim(name, 0);
	}

	public void PlayAnim(string name, int frame)
	{
		PlayAnim(GetAnim(name), frame);
	}

	public void PlayAnimInReverse(string name)
	{
		PlayAnim(GetAnim(name), 0);
	}

	public void PauseAnim()
	{
		animating = false;
	}

	public void UnpauseAnim()
	{
	}

	public bool IsAnimating()
	{
		return animating;
	}

	public UVAnimation GetCurAnim()
	{
		return curAnim;
	}

	public UVAnimation GetAnim(string name)
	{
		for (int i = 0; i < animations.Length; i++)
			if (animations[i] != null && animations[i].name == name)
			{
				animations[i].index = i;
				return animations[i];
			}
		return null;
	}
}

public class SpriteManager : MonoBehaviour
{
}

public class SpriteText : MonoBehaviour
{
	public Color color = Color.white;
	public string text = "";

	public virtual string Text
	{
		get { return text; }
		set { text = value == null ? "" : value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	// Placeholder font: each character is one unit wide and one high, anchored at the upper left.
	public Vector3 TopLeft
	{
		get { return Vector3.zero; }
	}

	public Vector3 BottomRight
	{
		get { return new Vector3(text.Length, -1, 0); }
	}
}
