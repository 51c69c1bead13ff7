/*
 * Fetches one page of leaderboard rows and splits it into position, name and score columns. The
 * request carries the user id, a hash of it with the key, the second character of each filter's
 * enum name, and page times ten. The reply is read as newline-separated rows, each with three
 * colon-separated fields. When a later page comes back empty, page resets to 0 and the request
 * runs again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIscoreOnline : MonoBehaviour
{
	private string secretKey;

	private string leaderboardScript;

	public GUISkin mySkin;

	public string timename;

	public GUIScoreOnline.TimeFrame timewindow;

	public string difficultyname;

	public GUIScoreOnline.Difficulty difficulty;

	public string levelname;

	public GUIScoreOnline.Level level;

	public GUIScoreOnline.FindMe find_me;

	public string results;

	public string results_pos;

	public string results_name;

	public string results_score;

	public int page;

	public GUIscoreOnline()
	{
		secretKey = "YOUR_SECRET_KEY";
		leaderboardScript = "get_sumero.php?";
		timename = string.Empty;
		difficultyname = string.Empty;
		levelname = string.Empty;
		results = "loading scores...";
		results_pos = string.Empty;
		results_name = string.Empty;
		results_score = string.Empty;
	}

	public virtual void Start()
	{
		StartCoroutine(Get_Leaderboard());
	}

	public virtual IEnumerator Get_Leaderboard()
	{
		string hash = Md5.Md5Sum(LoginManager.user_id_volatile.ToString() + secretKey);
		// Each filter sends only the character at index 1 of its enum value name, so two values
		// that share that character send the same parameter.
		string my_url = PlayerPrefs.GetString("GlobalUrl") + leaderboardScript + "user_id=" + LoginManager.user_id_volatile.ToString() + "&difficulty=" + difficulty.ToString()[1] + "&level=" + level.ToString()[1] + "&find_me=" + find_me.ToString()[1] + "&timewindow=" + timewindow.ToString()[1] + "&page=" + (page * 10).ToString() + "&hash=" + hash;
		WWW hs_get = new WWW(my_url);
		yield return hs_get;
		if (!string.IsNullOrEmpty(hs_get.error))
		{
			print("There was an error getting the high score: " + hs_get.error);
		}
		else
		{
			string[] values = new string[] { string.Empty };
			values = hs_get.text.Split("\n"[0]);
			results_pos = string.Empty;
			results_name = string.Empty;
			results_score = string.Empty;
			results = string.Empty;
			string[] items = new string[] { string.Empty };
			// Reads rows page*10 to page*10+9. For page 2 these are indices 20 to 29, shown as
			// positions 21 to 30. Rows that are missing or lack exactly three fields are skipped.
			for (int i = page * 10; i < (page + 1) * 10; i++)
			{
				if (values.Length > i)
				{
					items = values[i].Split(":"[0]);
					if (items.Length == 3)
					{
						results_pos = results_pos + (i + 1) + "\n";
						results_name = results_name + items[1] + "\n";
						results_score = results_score + items[2] + "\n";
						results = results + items[0] + " " + items[1] + " " + items[2] + "\n";
					}
				}
			}
			Debug.Log(results_pos);
			Debug.Log(results_name);
			Debug.Log(results_score);
			Debug.Log(results);
			// If page 3 yields no valid rows, page drops to 0 and the first page is requested
			// again.
			if (results == string.Empty && page > 0)
			{
				page = 0;
				results = "loading scores...";
				Re_Get_Leaderboard();
			}
			// Cleared after logging, so only the three column strings keep the fetched rows.
			results = string.Empty;
		}
	}

	public virtual void Re_Get_Leaderboard()
	{
		StartCoroutine(Get_Leaderboard());
	}
	public virtual void Main()
	{
	}
}
