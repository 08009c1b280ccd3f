/*
 * Tracks owned furniture as "1"/"0" flags in ScriptMain's store, keyed by prefix plus enum
 * integer, so FRIDGE is stored as "FURNITURE_3".
 */
using UnityEngine;

public class ScriptFurniture : MonoBehaviour
{
	public enum FURNITURE
	{
		RUG,
		SINK_AND_MIRROR,
		KITCHEN_SINK,
		FRIDGE,
		STOVE,
		DINING_TABLE,
		TV,
		SIDE_TABLE,
		WARDROBE,
		LAUNDRY_BASKET,
		DESK,
		ART_BOOK,
		COMPUTER,
		RECORD_PLAYER,
		BEBOT,
		BEAN,
	}

	static string FurniturePrefix = "FURNITURE_";
	
	static public void AddFurniture(FURNITURE furniture)
	{
		if (ScriptMain.instance)
		{
			ScriptMain.instance.Set(FurniturePrefix + ((int)furniture), "1");
		}
	}
	
	/// <summary>
	/// Writes "0" instead of deleting the key; HasFurniture treats anything but "1", including
	/// null, as not owned.
	/// </summary>
	static public void RemoveFurniture(FURNITURE furniture)
	{
		if (ScriptMain.instance)
		{
			ScriptMain.instance.Set(FurniturePrefix + ((int)furniture), "0");
		}
	}

	static public bool HasFurniture(FURNITURE furniture)
	{
		if (ScriptMain.instance)
		{
			string strFurniture = ScriptMain.instance.Get(FurniturePrefix + (int)furniture);
			if (strFurniture != null && strFurniture.Length > 0 && strFurniture == "1")
				return true;
		}
		return false;
	}
}
