using UnityEngine;
using System.Collections;

/// <summary>
/// Rows of text by ID, read from the tab separated text asset named after this object
/// (Resources/StringTable.txt, Resources/GameStringTable.txt). Each line holds the ID and then the
/// columns: 0 text, 2 and 3 left and right portrait, 4 and 5 left and right speaker name, 7 choice
/// icon. Without the asset the table is empty.
/// </summary>
public class StringTable : MonoBehaviour {
	private Hashtable entries = new Hashtable();

	void Awake () {
		TextAsset asset = Resources.Load(gameObject.name, typeof(TextAsset)) as TextAsset;
		if(asset == null || asset.text == null) {
			return;
		}

		foreach(string line in asset.text.Split('\n')) {
			string[] cells = line.TrimEnd('\r').Split('\t');
			if(cells[0].Length > 0) {
				entries[cells[0]] = cells;
			}
		}
	}

	public bool ContainsStringEntry(string id) {
		return entries.Contains(id);
	}

	/// <summary>
	/// An unknown ID or an empty column gives "".
	/// </summary>
	public string GetStringEntry(string id, int column) {
		string[] cells = entries[id] as string[];
		if(cells == null || column + 1 >= cells.Length) {
			return "";
		}
		return cells[column + 1];
	}
}
