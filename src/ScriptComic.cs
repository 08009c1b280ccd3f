using UnityEngine;

public class ScriptComic : MonoBehaviour
{
	public enum COMIC {
		COMIC_01,			// Enjoy Exploring
		COMIC_02,			// Phone Home
		COMIC_03,			// Lost Dog
		COMIC_04,			// Let Sleeping Historians Lie
		COMIC_05,			// Me and my Agent
		COMIC_06,			// Oops
		COMIC_07,			// Wrong side of the Tracks
		COMIC_08,			// Bring the Heat
		COMIC_09,			// Got to fly
		COMIC_10,			// Steam Engine Time
		COMIC_11,			// Rise to the Top
		COMIC_12,			// Let's hear it for Rapid Cookstone
		COMIC_13,			// Packing Peanuts
		COMIC_14,			// We're all Heroes
		TOTAL
	};
	
	public enum COMIC_STATE {
		FULL,
		PIECES,
		NONE
	};
	
	/// <summary>
	/// These are the pieces per comic in COMIC order, 52 in total. HasComic and CheckAchievement
	/// both rely on this array.
	/// </summary>
	public static int[] comicPieces = {
		3,	// Enjoy Exploring
		2,	// Phone Home
		5,	// Lost Dog
		5,	// Let Sleeping Historians Lie
		6,	// Me and my Agent
		6,	// Oops
		5,	// Wrong side of the tracks
		6,	// Bring the Heat
		1,	// Got to fly
		1,	// Steam Engine Time
		5,	// Rise to the Top
		1,	// Let's hear it for Rapid Cookstone
		1,	// Packing Peanuts
		5,	// We're all Heroes
	};
	
	private static string COMIC_PREFIX = "COMIC_";

	private static void UpdateComicEffect(COMIC comic, bool showNewComic) {
		if (ScriptMenuGame.instance) {
			if (showNewComic)
				ScriptMenuGame.instance.ShowNewComic(comic);
			else
				ScriptMenuGame.instance.UpdatedComic();
		}
	}
	
	public static void SetComic(COMIC comic, int piece) { 
		SetComic(comic, piece, true);
	}
	
	/// <summary>
	/// Only a piece not yet held triggers the menu effect, stores
	/// "COMIC_&lt;ordinal&gt;_&lt;piece&gt;" and recounts the achievement.
	/// </summary>
	public static void SetComic(COMIC comic, int piece, bool showNewComic) {
		if (ScriptMain.instance && !HasComicPiece(comic, piece)) {
			UpdateComicEffect(comic, showNewComic);
			ScriptMain.instance.Set(COMIC_PREFIX + comic.GetHashCode() + "_" + piece, "1");
			CheckAchievement();
		}
	}
	
	public static COMIC_STATE HasComic(COMIC comic) {
		if (ScriptMain.instance) {
			int numPieces = comicPieces[comic.GetHashCode()];
			// A count of 0 would treat the comic as a single flag under piece 0. No entry here
			// uses 0.
			if (numPieces == 0) {
				string gotIt = ScriptMain.instance.Get(COMIC_PREFIX + comic.GetHashCode() + "_0");
				if (gotIt != null && gotIt.Length > 0 && gotIt == "1") {
					return COMIC_STATE.FULL;
				}
				return COMIC_STATE.NONE;
			}
			
			int numPiecesFound = 0;
			for (int i = 0; i < numPieces; i++) {			
				string gotIt = ScriptMain.instance.Get(COMIC_PREFIX + comic.GetHashCode() + "_" + i);
				if (gotIt != null && gotIt.Length > 0 && gotIt == "1") {
					numPiecesFound++;
				}			
			}
			
			// FULL means every piece is held, PIECES means at least one, and NONE means zero.
			if (numPiecesFound == numPieces)
				return COMIC_STATE.FULL;
			else if (numPiecesFound > 0)
				return COMIC_STATE.PIECES;
			else
				return COMIC_STATE.NONE;
			
		}
		return COMIC_STATE.NONE;
	}
	
	public static bool HasComicPiece(COMIC comic, int piece) {
		if (ScriptMain.instance) {
			string gotIt = ScriptMain.instance.Get(COMIC_PREFIX + comic.GetHashCode() + "_" + piece);
			return (gotIt != null && gotIt.Length > 0 && gotIt == "1");
		}
		return false;
	}
	
	/// <summary>
	/// A comic counts as found once at least one of its pieces is held.
	/// </summary>
	public static int GetNumComicsFound() {
		int numComicsFound = 0;
		int n = COMIC.TOTAL.GetHashCode();
		for (int c = 0; c < n; c++) {
			if (HasComic((COMIC) c) != COMIC_STATE.NONE) {
				numComicsFound++;
			}
		}
		return numComicsFound;
	}
	
	public static void CheckAchievement() {
		int totalComicPieces = ScriptComic.comicPieces.Length;
		int comicPiecesFound = 0;
		
		// dont include the last comic which is for the whole story comic
		for (int i = 0; i < totalComicPieces; i++) {
			// Index 13 is COMIC_14, so the most that can be counted is 52 - 5 = 47, the value
			// checked below.
			if (i == 13)
				continue;
			
			int comicPieces = ScriptComic.comicPieces[i];
			for (int j = 0; j < comicPieces; j++) {
				if (ScriptComic.HasComicPiece((ScriptComic.COMIC) i, j))
					comicPiecesFound++;		
			}
		}
		
		// The stat is sent on every new piece, but SetAchievementStat never lowers it.
		ScriptAchievement.SetAchievementStat(ScriptAchievement.ACHIEVEMENT.OBSESSIVE_COLLECTOR, comicPiecesFound);
		
		if (comicPiecesFound == 47)
			ScriptAchievement.SetAchievement(ScriptAchievement.ACHIEVEMENT.OBSESSIVE_COLLECTOR);

	}
		
}
