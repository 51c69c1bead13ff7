/*
 * Debug tool that dumps the saved PlayerPrefs to the console at Start, with a label line before
 * each value, and shows an on-screen button that wipes them all. The password is logged only as
 * set or not set. Resetting takes two clicks: RESET STATS brings up a CANCEL/CONFIRM pair.
 */
using System;
using UnityEngine;

[Serializable]
public class allPrefs : MonoBehaviour
{
	private bool sure;

	public allPrefs()
	{
	}

	public virtual void Start()
	{
		Debug.Log("Global Url");
		Debug.Log(PlayerPrefs.GetString("GlobalUrl"));
		Debug.Log("b4");
		Debug.Log(PlayerPrefs.GetInt("b4"));
		Debug.Log("First Time you play?");
		Debug.Log(PlayerPrefs.GetInt("played"));
		Debug.Log("Username");
		Debug.Log(PlayerPrefs.GetString("name"));
		Debug.Log("password");
		// Logs asterisks whenever any password is stored.
		Debug.Log(string.IsNullOrEmpty(PlayerPrefs.GetString("password")) ? "(not set)" : "********");
		Debug.Log("email");
		Debug.Log(PlayerPrefs.GetString("email"));
		Debug.Log("Quality HIGH/LOW");
		Debug.Log(PlayerPrefs.GetInt("quality"));
		Debug.Log("Hands 0/1");
		Debug.Log(PlayerPrefs.GetInt("Hands"));
		Debug.Log("Skin Selezionata");
		Debug.Log(PlayerPrefs.GetInt("Skin"));
		Debug.Log("VOLUME 1 ON 0 OFF");
		Debug.Log(PlayerPrefs.GetFloat("Volume"));
		Debug.Log("DIFFICULTY 0 = ADAGIO, 1 = ENERGICO, 2 = FURIOSO");
		Debug.Log(PlayerPrefs.GetInt("Difficulty"));
		Debug.Log("CONTROLS Normal / Atomic");
		Debug.Log(PlayerPrefs.GetInt("Controls"));
		Debug.Log("The Level Set in the 'LOADING' scene");
		Debug.Log(PlayerPrefs.GetString("CurrentLevel"));
		Debug.Log("INCREMENTAL: adds the distance at the end of every level");
		Debug.Log(PlayerPrefs.GetInt("totalDistance"));
		Debug.Log("MAX: The best GOLD at the end of a level");
		Debug.Log(PlayerPrefs.GetInt("bestGold"));
		Debug.Log("MAX: Best speed achieved (every frame)");
		Debug.Log(PlayerPrefs.GetFloat("topSpeed"));
		Debug.Log("Turns to 1 when the player stays IDLE for a given time");
		Debug.Log(PlayerPrefs.GetInt("nature"));
		Debug.Log("INCREMENTAL: adds the dots at the end of every level");
		Debug.Log(PlayerPrefs.GetInt("totalDots"));
		Debug.Log("INCREMENTAL: adds 1 fall every time the player dies");
		Debug.Log(PlayerPrefs.GetInt("fallen"));
		Debug.Log("INCREMENTAL: adds the GOLD at the end of every level");
		Debug.Log(PlayerPrefs.GetInt("totalGold"));
		// Difficulty keys run from 1 to 3 while the array is zero-based, hence the index minus
		// one.
		string[] difficulties = { "ADAGIO", "ENERGICO", "FURIOSO" };
		for (int difficulty = 1; difficulty <= difficulties.Length; difficulty++) {
			Debug.Log("SCORES FOR LEVELS IN " + difficulties[difficulty - 1]);
			// Per-level keys take the form score<level>-<difficulty>, e.g. score2-3 for level 2 on
			// FURIOSO; four levels are read for each difficulty.
			for (int level = 1; level <= 4; level++) Debug.Log(PlayerPrefs.GetInt("score" + level + "-" + difficulty));
			// Missing keys read as 0, GetInt's default.
			Debug.Log(PlayerPrefs.GetInt("bonus-" + difficulty));
			Debug.Log("SCORES FOR ENDLESS IN " + difficulties[difficulty - 1]);
			Debug.Log(PlayerPrefs.GetInt("random-" + difficulty));
		}
		Debug.Log("LEVEL COMPLETITION CHECK, 1= COMPLETE");
		// Completion flags use the same numbering: complete<level>-<difficulty>, plus
		// completeBonus- and completeRandom- for each difficulty.
		for (int difficulty = 1; difficulty <= difficulties.Length; difficulty++) {
			for (int level = 1; level <= 4; level++) Debug.Log(PlayerPrefs.GetInt("complete" + level + "-" + difficulty));
			Debug.Log(PlayerPrefs.GetInt("completeBonus-" + difficulty));
			Debug.Log(PlayerPrefs.GetInt("completeRandom-" + difficulty));
		}
	}

	public virtual void OnGUI()
	{
		// Setting sure swaps the reset button for the confirm step. CANCEL uses the same rect, so
		// it takes that button's place.
		if (!sure && GUI.Button(new Rect(0, 0, 100, 50), "RESET STATS")) sure = true;
		if (sure) {
			if (GUI.Button(new Rect(0, 0, 100, 50), "CANCEL")) sure = false;
			// DeleteAll erases every PlayerPrefs key, not only those logged above; sure stays set,
			// so the buttons remain.
			if (GUI.Button(new Rect(0, 60, 100, 50), "CONFIRM")) PlayerPrefs.DeleteAll();
		}
	}

	public virtual void Main()
	{
	}
}
