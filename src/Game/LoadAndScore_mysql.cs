/*
 * Ends a run, shows its results, saves statistics and restarts the level, in single-player only.
 * Start records the settings and the player's start position. Update watches for death, restart
 * and pause input. When the player falls below altezzamorte or Death.dead is set, endLevel fills
 * the score texts, adds to the lifetime totals in PlayerPrefs, sends a session record through
 * PushSession and stores per-level best scores. resetLevel then puts the player, camera,
 * collectibles and shared counters back to their starting values, either on request or five
 * seconds after a failed run.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class LoadAndScore_mysql : MonoBehaviour
{
    public GUISkin mySkin;

    public int livello;
    public int altezzamorte;
    public Transform giocatore;
    public Camera scorecamera;
    public TextMesh testovelocita;
    public TextMesh testodistanza;
    public TextMesh testobonus;
    public TextMesh testogold;
    public TextMesh testopunti;
    public Color colorgold;
    public Color colorbonus;
    public bool endLevelManaged = false;
    public Component hudIngame;
    public GUITexture pauseButton;
    /// <summary>
    /// Set once in Start; resetLevel moves the player back here.
    /// </summary>
    private Vector3 playerStartPos;
    /// <summary>
    /// Static, so other scripts can read the last run's score and bonus without a reference to this
    /// component.
    /// </summary>
    [System.NonSerialized] public static int punteggio;
    [System.NonSerialized] public static int bonus;



 	public FadeAndLoad FadeAndLoad;
    public bu PushSession;
    private DateTime session_start_local;
    private DateTime session_end_local;
    /// <summary>
    /// 0 for a failed run and 1 for a completed one, taken from FadeAndLoad.impatto in endLevel.
    /// </summary>
    public int isLevelComplete;
    public ShowEndGameHUD endGameHUDScript;
    public slug endlessManager;
 	/// <summary>
 	/// endLevel clears this, and resetLevel sets it, so a pending endLevel can tell whether a reset
 	/// already happened during its five-second wait.
 	/// </summary>
 	private bool isEnded = false;

	Rect pauseRect;

	bool singleplayer;
	int controlType;

	/// <summary>
	/// Reads the settings only once, so changes made during the level are not picked up. A missing
	/// "Multiplayer" key counts as single-player.
	/// </summary>
	public virtual void Start()
	{
		controlType = PlayerPrefs.GetInt("Controls");
		singleplayer = PlayerPrefs.GetInt("Multiplayer", 0)==0;
		scorecamera.enabled = false;

 		session_start_local = System.DateTime.Now;
 		if (endGameHUDScript) endGameHUDScript.enabled = false;
		playerStartPos = giocatore.position;
	}

	public virtual void Update()
	{
		if(singleplayer) {
			if (InputManager.GetQuickRestart() && !PauseTime.paused) {
				resetLevel();
			}

			// This stays true on every frame after death, so a new endLevel coroutine starts each
			// frame; only the first does any work, because it sets endLevelManaged and the later
			// ones find it already set.
			if (giocatore.position.y < altezzamorte || Death.dead) {
				StartCoroutine_Auto(endLevel());
			}

			// A manual restart after a failed run counts as a fall, like the automatic restart in
			// endLevel. Quick restart above does not add to "fallen".
			if(isLevelComplete==0 && endLevelManaged && InputManager.RestartLevel()) {
				PlayerPrefs.SetInt("fallen",PlayerPrefs.GetInt("fallen")+1);
				resetLevel();
			}
	
		}

		// Pause input is read only while the run is active. A touch toggles pause only in its
		// Began phase, so holding a finger on the button toggles it once.
		if(!endLevelManaged) {
			foreach(Touch touch in Input.touches) {
				pauseRect = GUI_Service.getPauseButtonRect();
				bool pauseTouch = pauseRect.Contains(touch.position);
				if (touch.phase == TouchPhase.Began) {
					if(pauseTouch) PauseTime.TogglePause();
				}
			}

			if (Input.GetMouseButtonDown(0)) {
				pauseRect = GUI_Service.getPauseButtonRect();
				if(pauseRect.Contains(Input.mousePosition)) PauseTime.TogglePause();
			}
		}
	}

	/// <summary>
	/// Resets the run in place without reloading the scene. Both the restart input in Update and
	/// the end of endLevel lead here.
	/// </summary>
	public virtual void resetLevel()
	{
		print("resetLevel() ");

		// The tutorial is restarted by loading the "LOADING" scene and skips the in-place reset
		// below.
		if (PlayerPrefs.GetString("CurrentLevel") == "TUTORIAL") Application.LoadLevel("LOADING");
		else {
			Death.dead = false;
			endGameHUDScript.enabled = false;
			endLevelManaged = false;
			FadeAndLoad.impatto = 0;
			SonicBoom.endgame = false;

			GameObject player = giocatore.gameObject;

			// Velocity and jump state are cleared before the teleport so the player does not carry
			// momentum or a jump back to the start.
			CharacterMotor characterMotor = (CharacterMotor) player.GetComponent (typeof(CharacterMotor));
			characterMotor.gravity1 = 150;
			characterMotor.SetVelocity (Vector3.zero);
			characterMotor.jumping.jumping = false;
			characterMotor.jumping.holdingJumpButton = false;
			player.transform.position = playerStartPos;

			// Rewind followed by Sample puts the camera at the first frame of its animation, and
			// Stop keeps it from playing on.
			GameObject videocamera =  GameObject.Find ("CAMERABNP1");
			if (videocamera != null) {
				videocamera.animation.Rewind (); 
				videocamera.animation.Sample (); 
				videocamera.animation.Stop (); 
			}

			GameObject collezione = GameObject.Find ("BONUSES");
			if (collezione != null) {
				// Every child of BONUSES must carry a TriggerExplode, because its Reset is called
				// without a null check.
				foreach (Transform dot  in collezione.transform) {
					TriggerExplode dotTrigger = (TriggerExplode) dot.GetComponent (typeof(TriggerExplode));
					dotTrigger.Reset ();
				}
			}
				
			// After a reset with no pickups, endLevel truncates 0.1 to a bonus of 0.
			Valori.bonusPoints = 0.1f; 
			Valori.lastStart = Time.timeSinceLevelLoad;
			SonicBoom.gold = 0;
	
			// Turns back on every TextMesh under the in-game HUD.
			var children = hudIngame.GetComponentsInChildren (typeof(TextMesh));
			foreach(TextMesh hudText in children) {
				hudText.active = true;
			}

			if (endlessManager) StartCoroutine_Auto(endlessManager.reset());
 			if (Valori.maxSpeed > PlayerPrefs.GetFloat("topSpeed")) PlayerPrefs.SetFloat("topSpeed",Valori.maxSpeed);
 			isEnded = true;
		}
			
	}

	/// <summary>
	/// Runs at most once per run, because endLevelManaged stays true until resetLevel clears it.
	/// </summary>
	public virtual IEnumerator endLevel()
	{
		if (!endLevelManaged) {
			// The cast truncates, so 12.9 bonus points are shown and saved as 12.
			bonus = (int)Valori.bonusPoints;
			punteggio = Valori.punteggio;
			endLevelManaged = true;
			isEnded = false;
			// A nonzero impatto marks the run as complete, which tells the end-game HUD to show
			// the end-of-level state and turns off the automatic restart.
			if (FadeAndLoad.impatto == 0) isLevelComplete = 0 ; else isLevelComplete = 1;
			endGameHUDScript.endLevel = (isLevelComplete == 1);
			endGameHUDScript.enabled = true;
			SonicBoom.endgame = true;
			testovelocita.text = Valori.velocita.ToString("0.0");
			testodistanza.text = Valori.distanza.ToString("0.0");
			testobonus.text = bonus.ToString("0")+" = "+Valori.puntiBonus;
			testogold.text = SonicBoom.gold.ToString();
			testopunti.text = punteggio.ToString();

			// Lifetime totals accumulate on every run, including failed ones and tutorial runs.
			PlayerPrefs.SetInt("totalDistance", PlayerPrefs.GetInt("totalDistance") + Valori.distanza);
			PlayerPrefs.SetInt("totalGold", PlayerPrefs.GetInt("totalGold") + SonicBoom.gold);
			PlayerPrefs.SetInt("totalDots", PlayerPrefs.GetInt("totalDots") + bonus);

			if (SonicBoom.gold > PlayerPrefs.GetInt("bestGold"))
				PlayerPrefs.SetInt("bestGold", SonicBoom.gold);
	

			session_end_local = System.DateTime.Now;
			object isHighQuality = null;
			// The flags are inverted from the stored settings: Quality 0 sends 1, Hands 0 sends 1,
			// and Skin 1 sends 1.
			if (PlayerPrefs.GetInt("Quality") == 0) isHighQuality = 1; else isHighQuality = 0;
			object isHandsOn = null;
			if (PlayerPrefs.GetInt("Hands") == 0) isHandsOn = 1; else isHandsOn = 0;
			object isPure = null;
			if (PlayerPrefs.GetInt("Skin") == 1) isPure = 1; else isPure = 0;
			int control_id = 1;
			if (controlType == 0) control_id = 2; else control_id = 3;
			string level = PlayerPrefs.GetString("CurrentLevel");
			// Any level name not listed, including an empty one, is sent as 1. TUTORIAL is sent as
			// 9.
			int level_id = 1;
			switch (level) {
				case "COSENZ" : level_id = 2; break;
				case "CAVOUR" : level_id = 3; break;
				case "CAIROLI" : level_id = 4; break;
				case "CADORNA" : level_id = 5; break;
				case "RANDOM" : level_id = 6; break;
				case "BONUS" : level_id = 7; break;
				case "TUTORIAL" : level_id = 9; break;
				default : level_id= 1; break;
			}
			int difficulty_id = 1;
			int storedDifficulty = 0;
			storedDifficulty = PlayerPrefs.GetInt("Difficulty");
			// Difficulty 0, 1 and 2 are sent as 2, 3 and 4. Any other stored value is sent as 1.
			switch (storedDifficulty) {
			case 0 : difficulty_id = 2; break;
			case 1 : difficulty_id = 3; break;
			case 2 : difficulty_id = 4; break;
			default : difficulty_id= 1; break;
			}

			
			// The upload runs as its own coroutine and is not waited for, so the best-score code
			// below runs at once whatever the upload's result.
			StartCoroutine_Auto(PushSession.PushSession(session_start_local, 
				SystemInfo.graphicsDeviceName, 
				SystemInfo.graphicsShaderLevel, 
				isHighQuality, 
				isPure, 
				LoginManager.user_id_volatile, 
				control_id,
				level_id,
				difficulty_id,
				isHandsOn,
				isLevelComplete,
				punteggio,
				Valori.velocita, 
				Valori.distanza, 
				SonicBoom.gold, 
				bonus, 
				session_end_local
			));

			int difficulty = 0;
			difficulty = PlayerPrefs.GetInt("Difficulty");
			// The best-score key is built from the level's position in this list and the
			// difficulty plus one. For example, CAVOUR at difficulty 1 is stored under "score2-2".
			// A key that has never been written reads as 0, so the first positive score becomes
			// the best. TUTORIAL and difficulties outside 0 to 2 record no best score.
			string[] levelList = new string[] {"COSENZ","CAVOUR","CAIROLI","CADORNA", "RANDOM", "BONUS"};
			if (difficulty == 0) {
				if(level == levelList[0] && punteggio > PlayerPrefs.GetInt("score1-1")) {
					PlayerPrefs.SetInt("score1-1", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[1] && punteggio > PlayerPrefs.GetInt("score2-1")) {
					PlayerPrefs.SetInt("score2-1", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[2] && punteggio > PlayerPrefs.GetInt("score3-1")) {
					PlayerPrefs.SetInt("score3-1", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[3] && punteggio > PlayerPrefs.GetInt("score4-1")) {
					PlayerPrefs.SetInt("score4-1", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[4]) {
					if(punteggio > PlayerPrefs.GetInt("random-1")) {
						PlayerPrefs.SetInt("random-1", punteggio);
						testopunti.text = punteggio.ToString()+ "\n best!";
					}
					// On the RANDOM level, any score above 10000 marks it complete at this
					// difficulty, whether or not it is a new best.
					if(punteggio > 10000) {
						PlayerPrefs.SetInt("completeRandom-1",1);
					}
				}
				if(level == levelList[5] && punteggio > PlayerPrefs.GetInt("bonus-1")) {
					PlayerPrefs.SetInt("bonus-1", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
			}
			else if (difficulty == 1) {
				if(level == levelList[0] && punteggio > PlayerPrefs.GetInt("score1-2")) {
					PlayerPrefs.SetInt("score1-2", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[1] && punteggio > PlayerPrefs.GetInt("score2-2")) {
					PlayerPrefs.SetInt("score2-2", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[2] && punteggio > PlayerPrefs.GetInt("score3-2")) {
					PlayerPrefs.SetInt("score3-2", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[3] && punteggio > PlayerPrefs.GetInt("score4-2")) {
					PlayerPrefs.SetInt("score4-2", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[4]) {
					if(punteggio > PlayerPrefs.GetInt("random-2")) {
						PlayerPrefs.SetInt("random-2", punteggio);
						testopunti.text = punteggio.ToString()+ "\n best!";
					}
					if(punteggio > 10000) {
						PlayerPrefs.SetInt("completeRandom-2",1);
					}
				}
				if(level == levelList[5] && punteggio > PlayerPrefs.GetInt("bonus-2")) {
					PlayerPrefs.SetInt("bonus-2", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
			}
			
			else if (difficulty == 2) {
				if(level == levelList[0] && punteggio > PlayerPrefs.GetInt("score1-3")) {
					PlayerPrefs.SetInt("score1-3", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[1] && punteggio > PlayerPrefs.GetInt("score2-3")) {
					PlayerPrefs.SetInt("score2-3", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[2] && punteggio > PlayerPrefs.GetInt("score3-3")) {
					PlayerPrefs.SetInt("score3-3", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[3] && punteggio > PlayerPrefs.GetInt("score4-3")) {
					PlayerPrefs.SetInt("score4-3", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
				if(level == levelList[4]) {
					if(punteggio > PlayerPrefs.GetInt("random-3")) {
						PlayerPrefs.SetInt("random-3", punteggio);
						testopunti.text = punteggio.ToString()+ "\n best!";
					}
					if(punteggio > 10000) {
						PlayerPrefs.SetInt("completeRandom-3",1);
					}
				}
				if(level == levelList[5] && punteggio > PlayerPrefs.GetInt("bonus-3")) {
					PlayerPrefs.SetInt("bonus-3", punteggio);
					testopunti.text = punteggio.ToString()+ "\n best!";
				}
			}
			
			// The top speed is also stored in resetLevel, so a reset before the run ends still
			// keeps it.
			if (Valori.maxSpeed > PlayerPrefs.GetFloat("topSpeed")) PlayerPrefs.SetFloat("topSpeed",Valori.maxSpeed);

			// The gold and bonus texts change colour only when results are shown.
			testogold.renderer.material.color = colorgold;
			testobonus.renderer.material.color = colorbonus;
			// The results stay on screen for 5 seconds. After that, an uncompleted run outside the tutorial restarts
			// automatically unless the player already reset it.
			yield return new WaitForSeconds(5);
		 	// Unlike resetLevel, which reads the level from PlayerPrefs, this check uses the
		 	// loaded scene's name.
		 	if(!isEnded && isLevelComplete==0 && Application.loadedLevelName != "TUTORIAL") {
				PlayerPrefs.SetInt("fallen",PlayerPrefs.GetInt("fallen")+1);
				resetLevel();
			}
		}
	}
}
