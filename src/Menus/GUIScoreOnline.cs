/*
 * Fetches one page of the online leaderboard and turns the server's text reply into strings for
 * display. Get_Leaderboard builds a GET URL from the public filter fields and the logged-in user
 * id, signs it with an MD5 hash, and starts WaitForRequest as a coroutine. Until that coroutine
 * resumes, results reads "loading scores..."; afterwards it fills results, results_pos,
 * results_name and results_score. If a non-zero page yields no rows, it resets page to 0 and
 * fetches once more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScoreOnline : MonoBehaviour
{
		public enum TimeFrame
		{
				t1_Today,
				t2_Weekly,
				t3_Monthly,
				t0_Total
		}

		public enum Difficulty
		{
				d2_Adagio,
				d3_Energico,
				d4_Furioso

		}

		public enum Level
		{
				l2_Cosenz,
				l3_Cavour,
				l4_Cairoli,
				l5_Cadorna,
				l6_Endless,
				l7_Bonus
		}

		public enum FindMe
		{
				f1_on,
				f0_off
		}

		public TimeFrame timewindow;
		public Difficulty difficulty;
		public Level level;
		public FindMe find_me;
		public int page;
		private string secretKey = "SECRET_KEY_PLACEHOLDER";
		private string leaderboardScript = "get_sumero.php?";
		private string timename = string.Empty;
		private string difficultyname = string.Empty;
		private string levelname = string.Empty;
		public string results = "loading scores...";
		public string results_pos = string.Empty;
		public string results_name = string.Empty;
		public string results_score = string.Empty;

		public void Get_Leaderboard ()
		{
				//Call this when you need to start loading the leaderboards from within c#
				string hash = Md5.Md5Sum (LoginManager.user_id_volatile.ToString () + secretKey);
				string globalurl = PlayerPrefs.GetString ("GlobalUrl", "http://scores.example/scoresouya/");
				// Each filter is sent as the second character of its enum name, so d3_Energico
				// sends 3, l6_Endless sends 6, f0_off sends 0 and t0_Total sends 0; renaming enum
				// members changes what the server receives. The page is sent as an offset, so page
				// 2 sends page=20.
				string highscoreUrl = globalurl + leaderboardScript + "user_id=" + LoginManager.user_id_volatile.ToString () + "&difficulty=" + difficulty.ToString () [1] + "&level=" + level.ToString () [1] + "&find_me=" + find_me.ToString () [1] + "&timewindow=" + timewindow.ToString () [1] + "&page=" + (page * 10).ToString () + "&hash=" + hash;			
				results = "loading scores...";
				WWW geturl = new WWW (highscoreUrl);

				// The download runs across frames, so the result fields change only when the
				// coroutine resumes.
				StartCoroutine (WaitForRequest (geturl));
		}

		private System.Collections.IEnumerator WaitForRequest (WWW www)
		{
				yield return www;
				
				// check for errors
				if (www.error != null) {
						print ("There was an error getting the high score: " + www.error);
						results = www.error;
				} else {
						//Split the string into values
						string stringvalues = www.text;
						// Splits on newline only, so each line of the reply is one entry.
						string[] values = stringvalues.Split ("\n" [0]);
						results_pos = string.Empty;
						results_name = string.Empty;
						results_score = string.Empty;
						results = string.Empty;
						
						for (int i = page * 10; i < ((page + 1) * 10); i++) {
								if (values.Length > i) {
										string[] items = values [i].Split (":" [0]);
										////////////////////////////////////
										///  This is the parsing length, 1 deal with the position 2 = Player 3 = Score
										////////////////////////////////////
										if (items.Length == 3) {
												// The position column is the line index plus one,
												// while results uses the first field from the
												// server. Lines without exactly three fields are
												// dropped and leave no gap in the columns.
												results_pos += (i + 1) + "\n";
												results_name += items [1] + "\n";
												results_score += items [2] + "\n";

												results += items [0] + "\t" + items [1] + "\t" + items [2] + "\n";	
										}
								}
						}
						Debug.Log (results_pos);
						Debug.Log (results_name);
						Debug.Log (results_score);
						Debug.Log (results);
						// Page is set to 0 before the retry, so the retried reply can't enter this
						// branch again and at most one extra request follows.
						if (results == string.Empty && page > 0) {
								page = 0;
								results = "loading scores...";
								Re_Get_Leaderboard ();
						}
				}
		}

		private void Re_Get_Leaderboard ()
		{
				Get_Leaderboard ();
		}


}
