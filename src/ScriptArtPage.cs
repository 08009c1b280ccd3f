/*
 * Records which art pages have been collected, storing "1" or "0" in ScriptMain's key store under
 * "ART_PAGE_" plus the enum's integer value.
 */
using UnityEngine;

public class ScriptArtPage : MonoBehaviour
{
	public enum ART_PAGE {
		ART_PAGE_01,
		ART_PAGE_02,
		ART_PAGE_03,
		ART_PAGE_04,
		ART_PAGE_05,
		ART_PAGE_06,
		ART_PAGE_07,
		ART_PAGE_08,
		ART_PAGE_09,
		ART_PAGE_10,
		ART_PAGE_11,
		ART_PAGE_12,
		ART_PAGE_13,
		ART_PAGE_14,
		ART_PAGE_15,
		ART_PAGE_16,
		ART_PAGE_17,
		ART_PAGE_18,
		ART_PAGE_19,
		ART_PAGE_20,
		ART_PAGE_21,
		ART_PAGE_22,
		ART_PAGE_23,
		ART_PAGE_24,
		ART_PAGE_25,
		TOTAL
	};
	
	/// <summary>
	/// ART_PAGE_01 maps to key "ART_PAGE_0", because the number comes from the enum's zero-based
	/// value.
	/// </summary>
	private static string ArtPagePrefix = "ART_PAGE_";
		
	public static void AddArtPage(ART_PAGE artPage) {
		if (ScriptMain.instance)
			ScriptMain.instance.Set(ArtPagePrefix + artPage.GetHashCode(), "1");
	}
	
	public static void RemoveArtPage(ART_PAGE artPage) {
		if (ScriptMain.instance)
			ScriptMain.instance.Set(ArtPagePrefix + artPage.GetHashCode(), "0");
	}
		
	public static bool HasArtPage(ART_PAGE artPage) {
		if (ScriptMain.instance) {
			string gotIt = ScriptMain.instance.Get(ArtPagePrefix + artPage.GetHashCode());
			// Only the exact string "1" counts; a missing key or "0" from RemoveArtPage both read
			// as false.
			return (gotIt != null && gotIt.Length > 0 && gotIt == "1");
		}
		return false;
	}
}
