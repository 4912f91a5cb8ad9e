using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public static class Sys {

	/// <summary>
	/// Any non-zero value is true.
	/// </summary>
	public static bool IntToBool (int val) {
		return val != 0;
	}

	/// <summary>
	/// -1 or 1, with even odds.
	/// </summary>
	public static int RandomSign () {
		return Random.Range(0,2)*2-1;
	}

	/// <summary>
	/// The score digits in the labels' fixed form: zero-padded to six digits, so 70 reads 000070.
	/// </summary>
	public static string NormalizeTextScore (string score) {
		return score.PadLeft(6,'0');
	}

	/// <summary>
	/// A score over the best becomes the best and is stored in PlayerPrefs.
	/// </summary>
	public static void SaveScore () {
		if (Globals.score > Globals.bestScore) {
			Globals.bestScore = Globals.score;
			PlayerPrefs.SetInt("bestScore",Globals.bestScore);
			PlayerPrefs.Save();
		}
	}
}
