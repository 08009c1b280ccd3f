/*
 * Records which evidence items the player holds as "1" flags in ScriptMain's key-value store, and
 * notifies the game menu when one is added.
 */
using UnityEngine;

public class ScriptEvidence : MonoBehaviour
{
	public enum EVIDENCE
	{
		BULLYING_PHOTO,
		PIRATED_DISC,
		LEGAL_DOCUMENT,
		RECIEPT,
		HORRIFYING_PHOTO,
		SINFUL_PHOTO,
		BANK_STATEMENT,
		SAFETY_CONCERN,
		BRAKE_SABOTAGE_APPROVAL,
		ASSASSINS_GUILD_CARD,
		LUCAS_MACGUFFIN,
		WOLF_LUCAS,
		CROWS_GANG,
		RUBY_MACGUFFIN,
		JOHN_DOE,
		GRIM,
		JANE_DOE,
		BRUCE_CONNELL,
		ROGER_STRUMP,
		JUDY_GRUNDY,
		TRACY_GRACIE_STACY,
		ALPHONSE_CONNELL,
		WOLF_ALPHONSE,
		HARVEY_FILKS,
		GRANDMA_MACGUFFIN,
		PROFESSOR_COMPTON,
		RENA_CURIOSO,
		KING_RAFF,
		WOLF_RAFF,


		TOTAL
	}

	/// <summary>
	/// Keys are this prefix plus the enum's integer, so LEGAL_DOCUMENT becomes "EVIDENCE_2";
	/// reordering the enum changes which stored flag each item reads.
	/// </summary>
	static string EVIDENCE_PREFIX = "EVIDENCE_";

	static void UpdateEvidenceEffect(EVIDENCE evidence, bool showNewEvidence)
	{
		if (ScriptMenuGame.instance)
		{
			if (showNewEvidence)
			{
				ScriptMenuGame.instance.ShowNewEvidence(evidence);
			}
			else
			{
				ScriptMenuGame.instance.UpdatedEvidence();
			}
		}
	}

	static public void SetEvidence(EVIDENCE evidence)
	{
		SetEvidence(evidence, true);
	}

	/// <summary>
	/// Writes and notifies only the first time; repeat calls, or a missing ScriptMain, do nothing.
	/// showNewEvidence picks the new-item display over a plain refresh.
	/// </summary>
	static public void SetEvidence(EVIDENCE evidence, bool showNewEvidence)
	{
		if ((HasEvidence(evidence) == false) && ScriptMain.instance)
		{
			ScriptMain.instance.Set(EVIDENCE_PREFIX + ((int)evidence), "1");

			UpdateEvidenceEffect(evidence, showNewEvidence);
		}
	}

	static public bool HasEvidence(EVIDENCE evidence)
	{
		if (ScriptMain.instance)
		{
			string strEvidence = ScriptMain.instance.Get(EVIDENCE_PREFIX + (int)evidence);
			if (strEvidence != null && strEvidence.Length > 0 && strEvidence == "1")
				return true;
		}
		return false;
	}
}
