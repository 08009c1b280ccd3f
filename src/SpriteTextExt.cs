using UnityEngine;
using System.Collections;

/// <summary>
/// A SpriteText that is given a string table ID and shows that ID's text.
/// </summary>
public class SpriteTextExt : SpriteText {
	public override string Text {
		set { base.Text = ScriptMain.instance.GetString(value); }
	}
}
