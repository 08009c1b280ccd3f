/*
 * Shows overall game completion as a percentage label and a fill bar that is scaled horizontally
 * and tinted, recalculated each time UpdateCompletion is called.
 */
using UnityEngine;

public class ScriptProgressBar : ScriptBase
{
	public bool blockInput;
	
	public PackedSprite barFill;
	public SpriteText barText;
	
	
	// Use this for initialization
	void Start() 
	{
	}
	
	protected override void Awake() 
	{
		base.Awake();
	}

	public void UpdateCompletion()
	{
		if (ScriptMain.instance && barText && barFill)
		{
			// Ratio of current to total completion. For example, 30 of 120 gives 0.25, which shows
			// as 25%, sets the bar's x scale to 0.25 and tints it (0.75, 0, 1) between purple and
			// blue. A ratio of 1.0 or more turns the bar green.
			float completionAmount = (float)ScriptMain.instance.GetCurrentCompletionAmount()/(float)ScriptMain.instance.GetTotalCompletionAmount();

			barText.Text = ((int)System.Math.Abs(completionAmount*100.0f)).ToString () + "%";
			Vector3 newScale = Vector3.one;
			newScale.x = completionAmount;
			barFill.transform.localScale = newScale;

			 Color colorA = new Color (1.0f, 0, 1.0f); // purple
			 Color colorB = new Color (0.0f, 0, 1.0f); // blue
			 Color colorC = new Color (0.0f, 1.0f, 0); // green

			Color colorD = Color.black;
			print("completionAmount = " + completionAmount);
			if (completionAmount >= 1.0f)
			{
				colorD = colorC;
			}
			else
			{
				colorD.r = Mathf.Lerp (colorA.r, colorB.r, completionAmount);
				colorD.g = Mathf.Lerp (colorA.g, colorB.g, completionAmount);
				colorD.b = Mathf.Lerp (colorA.b, colorB.b, completionAmount);
			}
			barFill.SetColor(colorD);
		}
	}
}
