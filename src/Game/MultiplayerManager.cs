/*
 * Runs a split-screen multiplayer race on one level. Start reads the player count, active slots,
 * colours and victory target from PlayerPrefs, gives each active player's cameras an equal-width
 * slice and hides inactive players. Update respawns fallen players, and PlayerReachedTarget
 * records finishing order, scores the first finisher and, once all but one have finished, calls
 * UpdateRank after five seconds. Without a match winner the game moves to another level or calls
 * ResetLevel; otherwise a final ranking with a buy/continue gate precedes the Rematch and Menu
 * buttons. OnGUI draws all of this from the shared flags showMenu, showMenuPlayer, finalRank and
 * showMenuButtons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MultiplayerManager : BaseMenu {

	public bool debugActive;
	public int debugPlayerNum = 2;
	public GUISkin mySkin;
	
	/// <summary>
	/// Per-slot arrays are indexed 0 to PLAYER_MAX-1 by loops that run to PLAYER_MAX, so each one
	/// needs four entries even when fewer players are active.
	/// </summary>
	public Transform[] players;
	public Camera[] cameraBN;
	public Camera[] cameraColori;
	public TrailRenderer[] trailRenderer;
	/// <summary>
	/// Indexed by the colour choice stored per slot in "PlayersColor"; colorsTexture uses the same
	/// index for the ranking backgrounds.
	/// </summary>
	public Color[] colors;
	public Transform playerOneHands;
	public Transform playerOneTrail;
	public GameObject valoriHud;
	public Transform bonuses;
	
	/// <summary>
	/// Above minHeight a player's position is recorded as safe; between deathHeight and minHeight a
	/// respawn starts; below deathHeight Update does nothing. respawnHeight is the y a respawned
	/// player is dropped from.
	/// </summary>
	public int minHeight = -200;
	public int deathHeight =  -500;
	public int respawnHeight = 200;
	
	public Texture2D[] colorsTexture;
	
	bool showMenu;
	/// <summary>
	/// True once slot i has finished or was forced out at round end; it blocks respawns in Update
	/// and a second finish in PlayerReachedTarget.
	/// </summary>
	bool[] showMenuPlayer;
	
	public Texture emptySquareTexture;
	public Texture fullSquareTexture;
	/// <summary>
	/// With targetVictories 6 and 4 per line, the squares fill row 5 with four and row 6 with two.
	/// </summary>
	public int squaresPerLine = 4;
	
	/// <summary>
	/// BTN_REMATCH and BTN_MENU index both buttonLabels and clickAction; BTN_NUM sizes clickAction.
	/// </summary>
	int BTN_REMATCH = 0;
	int BTN_MENU = 1;
	int BTN_NUM = 2;
	int BTN_BUY = 1;
	/// <summary>
	/// finalRank is set by UpdateRank when a player has reached targetVictories; showMenuButtons
	/// reveals Rematch and Menu on that screen.
	/// </summary>
	bool finalRank;
	bool showMenuButtons;
	
	string[] pnString;
	string[] posString;
	
	Vector3 playerStartPos;
	
	readonly int PLAYER_MAX = 4;
	
	int playerNum;
	int targetVictories;
	bool[] activePlayers;
	
	/// <summary>
	/// Wins per slot, reloaded from "PlayersVictories" on each finish. playerRank is a zero-based
	/// place, -1 when unranked; playerOrder lists slots in final ranking order.
	/// </summary>
	int[] playerVictories;
	int[] playerRank;
	int[] playerOrder;
	int[] playerColors;
		
	/// <summary>
	/// Last position above minHeight per slot, used as the respawn point's x and z.
	/// </summary>
	Vector3[] playerLastPos;
	
	/// <summary>
	/// Trail length taken from the first trail and truncated to whole seconds; it is restored after
	/// resets, since trails are set to zero so a teleport draws no streak.
	/// </summary>
	int trailRendererTime;
	
	bool timeOver;
	/// <summary>
	/// Countdown before Continue is accepted on the final screen while the game is locked; Start
	/// and ResetLevel both reset it to 15.
	/// </summary>
	float secs = 15;
	string waitString1;
	string waitString2;
	string buyString;
	string continueString;
	string featureString;
	
	public Texture2D buyButton;
	public Texture2D continueButton;
	public Color lockedText;
	
	public override void Start () {
		
		PauseTime.canPause = true;
		
		// A stored value of 0 deactivates the object and returns before any array is built.
		if (PlayerPrefs.GetInt("Multiplayer") == 0) {
			gameObject.SetActive(false);
			return;	
		}
		
		playerNum = PlayerPrefs.GetInt("MultiPlayerNum", 2);		
		
		playerOneHands.gameObject.SetActive(false);
		playerOneTrail.gameObject.SetActive(true);
		valoriHud.SetActive(false);
		
		activePlayers = PlayerPrefsX.GetBoolArray("ActivePlayers");
		
		bonuses.gameObject.SetActive(false);
		
		// In the editor with debugActive, the inspector count replaces the stored player count.
		if (Application.isEditor && debugActive)
			playerNum = debugPlayerNum;
		
		playerColors = PlayerPrefsX.GetIntArray("PlayersColor");
		
		// Every player restarts from player 0's starting position.
		playerStartPos = players[0].position;
		
		playerLastPos = new Vector3[PLAYER_MAX];
		trailRendererTime = (int)trailRenderer[0].time;
		
		playerRank = new int[PLAYER_MAX];
		
		int p = 0;
		Camera c = null;
		// p counts only active slots, so viewports leave no gaps: with playerNum 3, wCam is 0.333
		// and the second active slot starts at x 0.333. playerNum must match the number of active
		// slots to fill the screen.
		float wCam = 1f / playerNum;
		for (int i = 0; i < PLAYER_MAX; i++) {
			
			if (activePlayers[i]) {
				c = cameraBN[i];
				c.rect = new Rect(wCam * p, 0, wCam, 1);
				c = cameraColori[i];
				c.rect = new Rect(wCam * p, 0, wCam, 1);
				
				trailRenderer[i].material.color = colors[playerColors[i]];
				trailRenderer[i].material.SetColor("_Emission", colors[playerColors[i]]);
			
				p++;
			} else {
				players[i].gameObject.SetActive(false);
			}
			
			// All ranks start at -1, meaning not yet finished.
			playerRank[i] = -1;
		}
		
		
		targetVictories = PlayerPrefs.GetInt("MultiVictories");
		
		buttonLabels = new string[2];
		buttonLabels[0] = GUI_Service.getString(GUI_Service.StringEnum.REMATCH);
		buttonLabels[1] = GUI_Service.getString(GUI_Service.StringEnum.MENU);
		
		string stringWait = GUI_Service.getString(GUI_Service.StringEnum.PLEASE_WAIT);
		// The localised wait string must hold one '#' separator, because both waitParts[0] and
		// waitParts[1] are read.
		string[] waitParts = stringWait.Split("#"[0]);
		waitString1 = waitParts[0];
		waitString2 = waitParts[1];
		
		buyString = GUI_Service.getString(GUI_Service.StringEnum.BUYNOW);
		continueString = GUI_Service.getString(GUI_Service.StringEnum.CONTINUE);
		featureString = GUI_Service.getString(GUI_Service.StringEnum.FEATURES) + Notification.price;
		
		pnString = new string[PLAYER_MAX];
		pnString[0] = GUI_Service.getString(GUI_Service.StringEnum.P1);
		pnString[1] = GUI_Service.getString(GUI_Service.StringEnum.P2);
		pnString[2] = GUI_Service.getString(GUI_Service.StringEnum.P3);
		pnString[3] = GUI_Service.getString(GUI_Service.StringEnum.P4);
		
		posString = new string[PLAYER_MAX];
		posString[0] = GUI_Service.getString(GUI_Service.StringEnum._1ST);
		posString[1] = GUI_Service.getString(GUI_Service.StringEnum._2ND);
		posString[2] = GUI_Service.getString(GUI_Service.StringEnum._3RD);
		posString[3] = GUI_Service.getString(GUI_Service.StringEnum._4TH);
		
		clickAction = new System.Action[BTN_NUM];
		// Rematch zeroes every stored victory count, then resets players in place rather than
		// reloading the scene.
		clickAction[BTN_REMATCH] = delegate() {
			
			int[] zeroVictories = new int[PLAYER_MAX];
			
			for (int i=0; i< PLAYER_MAX; i++)
				zeroVictories[i] = 0;
			
			PlayerPrefsX.SetIntArray("PlayersVictories", zeroVictories);
			
			StartCoroutine(ResetLevel());
		};
		clickAction[BTN_MENU] = delegate() { 
			
			Application.LoadLevel("MAIN_MENU"); 
		};
		
		lastTime = Time.realtimeSinceStartup;
		
		showMenuPlayer = new bool[PLAYER_MAX];
		
		for (int i=0; i < PLAYER_MAX; i++)
			showMenuPlayer[i] = false; 
		
		secs = 15;
		
	}
	
	public override void Update () {
		
		// While paused, neither the menu nor fall detection runs.
		if (PauseTime.paused)
			return;
		
		unlocked = OuyaGetInfo.GameUnlocked ();
		
		if (showMenuButtons)
			base.Update();
		
		// On the final ranking screen the race checks are skipped. Unlocked, or once the countdown
		// has been passed, the buy button reveals the menu buttons; otherwise it requests a
		// purchase and Continue works only after secs reaches zero.
		if (finalRank) {
			if (unlocked || timeOver) {
				if (InputManager.IsBuyButton ())
					showMenuButtons = true;
			} else {

				secs -= Time.deltaTime;

				if (InputManager.IsBuyButton ()) {
		
					RequestPurchase();
				
				} else if (InputManager.IsContinueButton ()) {
				
					if (secs <= 0) {
						timeOver = true;
						showMenuButtons = true;
					}
			
				}
			
				// An unlock during the countdown sets timeOver, so the next frame takes the
				// unlocked branch.
				if (OuyaGetInfo.GameUnlocked ())
					timeOver = true;
			
			}
			
			return;
		}
	
		for (int i=0; i < PLAYER_MAX; i++) {
			
			if (!activePlayers[i])
				continue;
			
			Vector3 pos = players[i].position;
			
			if (pos.y > minHeight) {
				playerLastPos[i] = pos;
			} else if (pos.y > deathHeight && !showMenuPlayer[i]) {
				trailRenderer[i].time = 0f;
				StartCoroutine(ResetPlayerPosition(i));
				
			}
			
	
		}
		
	}
	
	public override IEnumerator PlayerReachedTarget(Transform player) {
	
		
		// Maps the finishing transform back to its slot index.
		int playerIndex = -1;
		for (int i = 0; i < PLAYER_MAX; i++) {
						
			if (player == players[i]) {
				playerIndex = i;
				break;	
			}
		}
		
		// A player who already finished is ignored.
		if (showMenuPlayer[playerIndex])
			yield break;
        
        cameraBN[playerIndex].enabled = false;
        cameraColori[playerIndex].enabled = false;
        
        showMenu = true;
        showMenuPlayer[playerIndex] = true;
		
		// Counts finished active players including this one, so the third to finish gets rank 2.
		int finishedPlayers = 0;
		for (int i=0; i < PLAYER_MAX; i++)
		{
			if (!activePlayers[i])
				continue;
			
			if (showMenuPlayer[i])
				finishedPlayers++;
		}
		
		playerRank[playerIndex] = finishedPlayers - 1;
			
		playerVictories = PlayerPrefsX.GetIntArray("PlayersVictories");
		
		// Only the first finisher of a round gains a victory, written back to PlayerPrefs at once.
		if (finishedPlayers == 1) {
			playerVictories[playerIndex] = playerVictories[playerIndex] + 1;
			PlayerPrefsX.SetIntArray("PlayersVictories", playerVictories);
		}
		
		// Every trail is cleared; only ResetPlayerPosition or ResetLevel restores them.
		for (int i = 0; i < PLAYER_MAX; i++)
				trailRenderer[i].time = 0f;
			
				
		// The round ends when one player is left; that player gets last place, e.g. with 3 players
		// and 2 finished, rank 2, and is hidden.
		if (finishedPlayers == (playerNum - 1)) {
			
			for (int i=0; i < PLAYER_MAX; i++)
			{
				if (!activePlayers[i])
					continue;
				
				if (!showMenuPlayer[i]) {

					showMenuPlayer[i] = true;
			        cameraBN[i].enabled = false;
			        cameraColori[i].enabled = false;
					
					playerRank[i] = finishedPlayers;
			        players[i].gameObject.SetActive(false);
				
				}
			}
			
			// Pausing is disabled for the five-second results display.
			PauseTime.canPause = false;
			
			yield return new WaitForSeconds (5);
						
			UpdateRank();
						
			// No one has reached the target yet, so the next round is chosen by the "MultiLevel"
			// setting.
			if (!finalRank) {
				
				var bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked();
				var current = PlayerPrefs.GetString("CurrentLevel");
				var nextLevel = "COSENZ";
							
				string level = PlayerPrefs.GetString("MultiLevel"); //ALL, RANDOM, or CURRENT / a fixed level name (replayed)
				
				// ALL cycles COSENZ, CAVOUR, CAIROLI, CADORNA, then BONUS if unlocked, else back
				// to COSENZ; an unrecognised current level leaves the default COSENZ.
				if (level == "ALL") {
				
					switch (current) {
					case "COSENZ":
						nextLevel = "CAVOUR";
						break;
					case "CAVOUR":
						nextLevel = "CAIROLI";
						break;
					case "CAIROLI":
						nextLevel = "CADORNA";
						break;
					case "CADORNA":
						if (bonusLevelUnlocked)
							nextLevel = "BONUS";
						else
							nextLevel = "COSENZ";
						break;
					case "BONUS":
						nextLevel = "COSENZ";
						break;
					}
			
					PlayerPrefs.SetString ("CurrentLevel", nextLevel);
                    Application.LoadLevel("LOADING");
					
				} else if (level == "RANDOM") {
	            
	                // The current level is removed before the draw, so RANDOM never repeats it
	                // when it appears in the list.
	                var levelList = new UnityScript.Lang.Array();
                    levelList.Add("COSENZ");
                    levelList.Add("CAIROLI");
                    levelList.Add("CADORNA");
                    levelList.Add("CAVOUR");
	                if (bonusLevelUnlocked)
                        levelList.Add("BONUS");
                    levelList.Remove(current);
	                nextLevel = ((string)levelList[Random.Range(0, levelList.length)]);
					
					PlayerPrefs.SetString ("CurrentLevel", nextLevel);
                    Application.LoadLevel("LOADING");
					
				} else {
					
					// Any other setting replays the same level without reloading.
					StartCoroutine(ResetLevel());
	                
                }
	            
				 
			}
			
			
		}
		
	
	}
	
	public override void UpdateRank() {
		 
		// Recomputed each round: true if any slot's victories reach targetVictories.
		finalRank = false;
		
		playerOrder = new int[PLAYER_MAX];
		
		for (int i = 0; i < PLAYER_MAX; i++) {
			if (playerVictories[i] >= targetVictories)
				finalRank = true;
		}
		
		if (finalRank) {
			
			for (int i= 0; i < PLAYER_MAX; i++)
				playerRank[i] = -1;
			
			PauseTime.canPause = false;
			
			// The sorted copy is ascending, so reading from index PLAYER_MAX-1 downward visits the
			// highest counts first.
			var victoryCopy = new UnityScript.Lang.Array(playerVictories);
			victoryCopy.Sort();
			
			int ranking = 0;
			
			for (int j = 0; j < playerNum; j++) {	
				int victoryCount = (int)victoryCopy[PLAYER_MAX - 1 - j];
							
				// currentRank is fixed before the inner loop so ties share a place: wins 3,1,3 in
				// slots 0 to 2 give ranks 0,2,0 and playerOrder 0,2,1.
				int currentRank = ranking;
				for (int i = 0; i < PLAYER_MAX; i++)
				{
					if (activePlayers[i]) {
						if (victoryCount == playerVictories[i] && playerRank[i] == -1) {
						
							playerRank[i] = currentRank;
							playerOrder[ranking] = i;
							ranking ++;
						}
					}
				}
				
			}
			
		}
	}
	
	public override IEnumerator ResetPlayerPosition (int index){
           
        GameObject player = players[index].gameObject;

        CharacterMotor motor = (CharacterMotor) player.GetComponent(typeof(CharacterMotor));
        // The motor's gravity, velocity and jump state are reset so no fall speed or jump carries
        // over.
        motor.gravity1 = 150;
        
        motor.SetVelocity(Vector3.zero);
        
        motor.jumping.jumping = false;
        motor.jumping.holdingJumpButton = false;
        
        var trans = player.transform;
        
        // The player keeps the last safe x and z but is lifted to respawnHeight.
        trans.position = playerLastPos[index] ;
        
        var pos = trans.position;
        pos.y = respawnHeight;
        trans.position = pos;
        
		// If a 1000-unit ray down hits nothing, the player is stepped 100 units along z until
		// ground is found below.
		while ( !( Physics.Raycast (trans.position, Vector3.down, 1000) ) ) {
		
            var pos2 = trans.position;
            pos2.z = trans.position.z +100;
            trans.position = pos2;
            
        }
		
		
		Camera camera = cameraBN[index];
        
        // reset animation
        if(camera != null)
        {
            // Rewinding, sampling and stopping returns the camera animation to its first frame.
            camera.animation.Rewind();
            camera.animation.Sample();
            camera.animation.Stop();
        }
		
		// The trail is restored one frame later so the teleport is not drawn.
		yield return null;
		
		trailRenderer[index].time = trailRendererTime;
		
    }
	
	public override IEnumerator ResetLevel (){
		
		// Clears the countdown and every screen flag so OnGUI hides the results and Update resumes
		// fall checks.
		timeOver = false;
		secs = 15f;
		
        showMenu = false;
        
        finalRank = false;
        showMenuButtons = false;
        
        // Only active slots are reset; inactive players stay hidden.
        for (int i=0; i < PLAYER_MAX; i++)
        {        	
        	if (!activePlayers[i])
				continue;
			
			showMenuPlayer[i] = false;
			
			cameraBN[i].enabled = true;
	        cameraColori[i].enabled = true;
	
	        GameObject player = players[i].gameObject;
	
	        CharacterMotor motor = (CharacterMotor) player.GetComponent(typeof(CharacterMotor));
	        motor.gravity1 = 150;
	        
	        motor.SetVelocity(Vector3.zero);
	        
	        motor.jumping.jumping = false;
	        motor.jumping.holdingJumpButton = false;
	        
	        player.transform.position = playerStartPos;
	        
	        Camera camera = cameraBN[i];
	
	        // reset animation
	        if(camera != null)
	        {
	            camera.animation.Rewind();
	            camera.animation.Sample();
	            camera.animation.Stop();
	        }
	        
	        SonicBoom.gold = 0;
	        
	        // Reactivates players hidden when the last round ended.
	        players[i].gameObject.SetActive(true);
		}
		
		// Trails come back one frame after the teleport, as in ResetPlayerPosition.
		yield return null;
		
		for (int i = 0; i < PLAYER_MAX; i++) {
			if (activePlayers[i])
				trailRenderer[i].time = trailRendererTime;
		}
		
        PauseTime.canPause = true;
        
    }
	
	public override void OnGUI() {
		
		if (showMenu && !PauseTime.paused) {
			
			GUI.skin = mySkin;
			
			// Buttons are double menu width and centred; margin uses integer division, so a
			// 720-pixel screen gives 9.
			int btnWidth = GUI_Service.getMenuButtonWidth ()*2;
            float btnHeight = GUI.skin.button.fixedHeight;
	
	        int posX = (Screen.width/2) - (btnWidth/2);
	        int posY = Screen.height/3;
			
			float margin = Screen.height/80;
			
			int l = 0;
			if (showMenuButtons)
			{
			
		        GUI.SetNextControlName(buttonLabels[BTN_REMATCH]);
		        if (GUI.Button(new Rect(posX,posY + l * btnHeight + l * margin ,btnWidth,btnHeight),buttonLabels[BTN_REMATCH], "button_white")) {
		            
					clickAction[BTN_REMATCH]();
				}
				l ++;
				
				GUI.SetNextControlName(buttonLabels[BTN_MENU]);
		        if (GUI.Button(new Rect(posX,posY + l * btnHeight + l * margin,btnWidth,btnHeight),buttonLabels[BTN_MENU], "button_white")) {
		            clickAction[BTN_MENU]();
				}
	           	
				// Keyboard focus follows selectedButtonInt, which indexes the same labels.
				GUI.FocusControl(buttonLabels[selectedButtonInt]);
		
			} else {
				
				if (finalRank) {
					
					// The shared "newscore" style is changed per row for colour and restored
					// afterwards, or the changes would persist in the skin.
					GUIStyle style = GUI.skin.GetStyle("newscore");
					
                	Texture2D origTexture = style.normal.background;
					
					Color txtColor = style.normal.textColor;
                    style.normal.textColor = Color.black;
                    
                    style.normal.background = colorsTexture[playerColors[playerOrder[0]]];
					GUI.Button(new Rect(posX,posY, btnWidth, btnHeight), pnString[playerOrder[0]] + " " + GUI_Service.getString(GUI_Service.StringEnum.WINNER), "newscore");
					
					style.normal.background = colorsTexture[playerColors[playerOrder[1]]];
                    // The second row is drawn unconditionally, so at least two players must be
                    // ranked.
                    GUI.Button(new Rect(posX,posY + btnHeight + margin,btnWidth,btnHeight),pnString[playerOrder[1]] + " " + posString[1] + " " + GUI_Service.getString(GUI_Service.StringEnum.PLACE), "newscore");
                    
                    l = 2;
                    if (playerNum > 2) {
                    	style.normal.background = colorsTexture[playerColors[playerOrder[2]]];
                    	GUI.Button(new Rect(posX,posY + l * btnHeight + l * margin, btnWidth, btnHeight), pnString[playerOrder[2]] + " " + posString[2] + " " + GUI_Service.getString(GUI_Service.StringEnum.PLACE), "newscore");
                    	l ++;
                    }
                    
                    if (playerNum > 3) {
                    	style.normal.background = colorsTexture[playerColors[playerOrder[3]]];
                    	GUI.Button(new Rect(posX,posY + l * btnHeight + l * margin, btnWidth, btnHeight), pnString[playerOrder[3]] + " " + posString[3] + " " + GUI_Service.getString(GUI_Service.StringEnum.PLACE), "newscore");
                    	l ++;
                    }
                    
                    style.normal.background = origTexture;
                    style.normal.textColor = txtColor;
				
				// Unlocked or past the countdown, only the continue prompt shows; otherwise a buy
				// prompt plus a dimmed Continue with the remaining seconds rounded up, e.g. 4.2
				// shows [5].
				if (unlocked || timeOver) {
	                    
						GUI.Label	(new Rect (posX + btnWidth * 0.33f,posY + l * btnHeight + l * margin, btnWidth / 4, btnHeight), buyButton, "label_white");
						GUI.Label (new Rect (posX + btnWidth * 0.42f,posY + l * btnHeight + l * margin, btnWidth / 2, btnHeight), continueString, "label_white");
					
					} else {
					
						GUI.Label	(new Rect (posX + btnWidth * 0.13f,posY + l * btnHeight + l * margin, btnWidth / 4, btnHeight), buyButton, "label_white");
						GUI.Label (new Rect (posX + btnWidth * 0.22f,posY + l * btnHeight + l * margin, btnWidth / 2, btnHeight), string.Empty + buyString, "label_white");
					
	                    GUIStyle style2 = GUI.skin.GetStyle("label_white");
						Color prevColor = style2.normal.textColor;
						if (!(secs <= 0))
							style2.normal.textColor = lockedText;
						
						GUI.Label	(new Rect (posX + btnWidth * 0.54f,posY + l * btnHeight + l * margin, btnWidth / 6, btnHeight), continueButton, "label_white");
						GUI.Label (new Rect (posX + btnWidth * 0.6f,posY + l * btnHeight + l * margin, btnWidth / 2 - btnWidth/8, btnHeight), (secs <= 0 ? " " + continueString : " " + continueString + " " + "[" + Mathf.Ceil(secs) + "]"), "label_white");
						
						if (!(secs <= 0))
							style2.normal.textColor = prevColor;
						
						l++;
						
						// Top alignment lets the leading newline push the feature text down;
						// MiddleLeft is set back afterwards.
						style2.alignment = TextAnchor.UpperLeft;
						GUI.Label (new Rect (posX,posY + l * btnHeight + l * margin, btnWidth, btnHeight), "\n" + featureString, "label_white");
						style2.alignment = TextAnchor.MiddleLeft;
					}
				} else {
					
					// Per-round results: each column is centred in its player's screen slice. At
					// width 1280 with 2 players, winWidth is 640 and the second column is offset
					// by 640.
					float squareWidth = btnHeight;
					
					GUIStyle style = GUI.skin.GetStyle("newscore");
					Texture2D origTexture = style.normal.background;
					Color txtColor = style.normal.textColor;
					
					btnWidth = (int)(squareWidth * squaresPerLine + margin * (squaresPerLine - 1));
					int winWidth = Screen.width / playerNum;
					posX = (Screen.width / (playerNum * 2)) - (btnWidth / 2);
					
					int index = 0;
					
					for (int i = 0; i < PLAYER_MAX; i++)
				    {
				    	
				    	if (activePlayers[i]) {
		
				    		if (showMenuPlayer[i]) {
				    	    	
				    	    	// Finished players appear on the row of their rank; the win/lose
				    	    	// label sits on row 4 and victory squares start at row 5.
				    	    	int line = playerRank[i];
				    			
				    	    	GUI.Label(new Rect(posX + winWidth*index, posY + line*btnHeight + line * margin, btnWidth, btnHeight), 
					    	    		posString[playerRank[i]] + " " + pnString[i], 
					    	    		style.name);
				    	    	
				    	    	style.normal.background  = colorsTexture[playerColors[i]];
	                    		style.normal.textColor = Color.black;
				    	    	GUI.Label(new Rect(posX + winWidth*index, posY + 4*btnHeight + 4 * margin, btnWidth, btnHeight), 
					    	    		(playerRank[i] != 0 ? GUI_Service.getString(GUI_Service.StringEnum.YOU_LOSE) : GUI_Service.getString(GUI_Service.StringEnum.YOU_WIN)), 
					    	    		style.name);
					    	        
					    	        style.normal.background = origTexture;
					                style.normal.textColor = txtColor;
					                
					                for (int j = 0; j < targetVictories; j ++) {
					                    
					                    int line2 = 5 + j / squaresPerLine;
					                    
				    	    			// Square j is filled while j is below the player's victory
				    	    			// count, so 2 wins fill squares 0 and 1.
				    	    			GUI.DrawTexture(new Rect(posX + winWidth*index + (margin + squareWidth )*(j % squaresPerLine), posY + line2*btnHeight + line2 * margin, squareWidth, squareWidth), 
						    	    		(playerVictories[i] <= j ? emptySquareTexture : fullSquareTexture));
					                }
				    	    	
				    	    }
				    	    
				    	    // index advances for every active slot, finished or not, so columns
				    	    // line up with the viewports set in Start.
				    	    index++;
						}
				    }
				}
				
			  
		    }
	    }
	}    
	
}
