/*
 * Shows an online leaderboard page with three cycling selector buttons for level, difficulty and
 * time frame. Start fills the name tables, wires each button to advance its static index, copy it
 * into the matching enum field of the GUIScoreOnline component and request the leaderboard again,
 * and wires page-back and page-forward actions the same way. OnGUI draws the position, name and
 * score text columns held by GUIScoreOnline plus a page indicator, then the selector buttons,
 * beside them in landscape or below them in portrait. Because the indices are static, returning to
 * this menu restores the last selection.
 */
using UnityEngine;

public class GUI_MenuRankings : GUI_MenuBase {
	
	const int BTN_LEVEL = 0;
	const int BTN_DIFFICULTY = 1;
	const int BTN_TIMEFRAME = 2;
	const int BTN_NUM = 3;
	
	public GUISkin guiSkin;
	public Texture mouseOverTexture,buttonDownTexture,hintTexture;
	public GUIScoreOnline GUIscore;

	private string[] buttonLabels;
	
	private static int currLevel;
	/// <summary>
	/// Default 3 is the last entry of timeFrameNames, the all-time list.
	/// </summary>
	private static int currTimeFrame = 3;
	private static int currDifficulty = 1;

	private static string[] timeFrameNames;
	private static string[] levelNames;
	private static string[] difficultyNames;


	
	void Start () {
		// Pressing back leaves for the records menu instead of the main menu.
		backAction = () => {
			Application.LoadLevel("MENU_RECORDS");
		};
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];

		
		bool bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked();
		
		timeFrameNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.TODAY),
			GUI_Service.getString(GUI_Service.StringEnum.WEEK),
			GUI_Service.getString(GUI_Service.StringEnum.MONTH),
			GUI_Service.getString(GUI_Service.StringEnum.ALL_TIME)
		};
		
		// The level list has six entries when the bonus level is unlocked and five otherwise; the
		// level button wraps at whichever length is in use.
		if(bonusLevelUnlocked) {
			levelNames = new string[] {
				GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
				GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
				GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
				GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
				GUI_Service.getString(GUI_Service.StringEnum.ENDLESS),
				GUI_Service.getString(GUI_Service.StringEnum.MODE_BONUS)
			};
		} else {
			levelNames = new string[] {
				GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
				GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
				GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
				GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
				GUI_Service.getString(GUI_Service.StringEnum.ENDLESS),
			};
		}
		
		
		difficultyNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ADAGIO),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO)
		};
		
		
		// Each selector follows the same order: advance and wrap the index, cast it into
		// GUIscore's enum, then call Get_Leaderboard so the request uses the new value.
		clickAction[ BTN_TIMEFRAME]  = () => {
			currTimeFrame++;
			if(currTimeFrame == timeFrameNames.Length) {
				currTimeFrame = 0;
			}
			
			GUIscore.timewindow = (GUIScoreOnline.TimeFrame)currTimeFrame;
			GUIscore.Get_Leaderboard();
		};
			    
		clickAction[ BTN_LEVEL]  = () => {
			currLevel++;
			if(currLevel == levelNames.Length) {
				currLevel = 0;
			}
			GUIscore.level = (GUIScoreOnline.Level)currLevel;
			GUIscore.Get_Leaderboard();
		};
		
		clickAction[ BTN_DIFFICULTY] = () => {
			currDifficulty++;
			if(currDifficulty == difficultyNames.Length) {
				currDifficulty = 0;
			}
			
			GUIscore.difficulty = (GUIScoreOnline.Difficulty)currDifficulty;
			GUIscore.Get_Leaderboard();
		};
		
		// Control names for the three buttons; OnGUI assigns them with SetNextControlName and
		// focuses them through selectedButtonInt, so the order must follow BTN_LEVEL,
		// BTN_DIFFICULTY and BTN_TIMEFRAME.
		buttonLabels = new string[]{"level","difficulty","timeframe"};
		
		prevPageAction = () => {
			// Paging back stops at page 0; paging forward has no upper check here.
			if (GUIscore.page > 0) {
				Music_Script.Play(audio);
				GUIscore.page--;
				GUIscore.Get_Leaderboard();
			}
		};
		
		nextPageAction = () => {
			GUIscore.page++;
			Music_Script.Play(audio);
			GUIscore.Get_Leaderboard();
		};
		
		// GUIscore is set from the static indices before the first request, so the initial fetch
		// matches the buttons' labels.
		GUIscore.timewindow = (GUIScoreOnline.TimeFrame)currTimeFrame;
		GUIscore.difficulty = (GUIScoreOnline.Difficulty)currDifficulty;
		GUIscore.level = (GUIScoreOnline.Level)currLevel;
		GUIscore.results = "loading scores...";
		GUIscore.Get_Leaderboard();
		
	}
	
	void OnGUI() {
		
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuWidth = GUI_Service.getMenuWidth();
		
		float buttonheigth = GUI.skin.button.fixedHeight
						+ GUI.skin.button.margin.top;
		
		GUILayout.BeginArea(GUI_Service.getMenuRect()); 
		
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.RANKINGS),"newscore");
		
		
		
		if (GUI_Service.isLandscape()){
			GUILayout.BeginHorizontal();
		}
		
		
		string scores_pos = GUIscore.results_pos;
		string scores_name = GUIscore.results_name;
		string scores_score = GUIscore.results_score;
		// Width left beside the buttons, split 20/50/30 across the columns; with menuWidth 800,
		// button width 300 and margin 10 this gives 490, so 98, 245 and 147.
		int horizontalMargin = menuWidth - menuButtonWidth - GUI.skin.button.margin.top;
		// Score columns are as tall as five buttons with their top margins.
		float scores_height = GUI.skin.button.fixedHeight*5+GUI.skin.button.margin.top*5;
		GUILayout.BeginVertical();
		GUILayout.Space(GUI.skin.label.margin.top);
		GUILayout.BeginHorizontal();
		GUILayout.Label(scores_pos,"rankings",
						GUILayout.Height(scores_height),
						GUILayout.Width(horizontalMargin*0.2f));
		GUILayout.Label(scores_name,"rankings",
						GUILayout.Height(scores_height),
						GUILayout.Width(horizontalMargin*0.5f));
		GUILayout.Label(scores_score,"rankings",
						GUILayout.Height(scores_height),
						GUILayout.Width(horizontalMargin*0.3f));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		// The "<" marker only appears when there is a previous page; the displayed page number is
		// one-based.
		GUILayout.Label(GUIscore.page>0?"<":" ","rankings",
						GUILayout.Width(horizontalMargin*0.35f));
		
		GUILayout.Label("PAGE: " + (GUIscore.page+1),"rankings",
						GUILayout.Width(horizontalMargin*0.55f));
		
		GUILayout.Label(">","rankings",
						GUILayout.Width(horizontalMargin*0.10f));
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(GUI.skin.label.margin.top);

		GUILayout.BeginVertical();
		

		//level
		GUILayoutOption buttonSize = GUILayout.ExpandWidth(true);
		if (GUI_Service.isLandscape()){
			buttonSize = GUILayout.MaxWidth(menuButtonWidth);
		}
		
		GUI.SetNextControlName(buttonLabels[BTN_LEVEL]);
		if(GUILayout.Button(levelNames[currLevel],buttonSize)) {
			onClick(BTN_LEVEL);
		}
	
		getButtonPos(BTN_LEVEL);

		//difficulty
		buttonSize = GUILayout.ExpandWidth(true);
		if (GUI_Service.isLandscape()){
			buttonSize = GUILayout.MaxWidth(menuButtonWidth);
		}
		
		GUI.SetNextControlName(buttonLabels[BTN_DIFFICULTY]);
		if(GUILayout.Button(difficultyNames[currDifficulty],buttonSize)) {
			onClick(BTN_DIFFICULTY);
		}

		getButtonPos(BTN_DIFFICULTY);
		
		// time frame
		buttonSize = GUILayout.ExpandWidth(true);
		if (GUI_Service.isLandscape()){
			buttonSize = GUILayout.MaxWidth(menuButtonWidth);
		}

		GUI.SetNextControlName(buttonLabels[BTN_TIMEFRAME]);
		if(GUILayout.Button(timeFrameNames[currTimeFrame],buttonSize)) {
			onClick(BTN_TIMEFRAME);
		}
	
		getButtonPos(BTN_TIMEFRAME);
		
		GUILayout.EndVertical();
		
		if (GUI_Service.isLandscape()){
			GUILayout.EndHorizontal();
		}
		
		GUILayout.Space (buttonheigth *1);
		
		addHint(true,true);
		
		if (InputManager.IsMouseActive()){
			buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
		} else {
			buttonAnimationUpdate(buttonDownTexture,BTN_NUM);
		}
		
		GUILayout.Space(GUI.skin.button.fixedHeight);
		
		GUILayout.EndArea();
		
		if (selectedButtonInt != -1)
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
	}
	
	/// <summary>
	/// Records the button rect only during Repaint, the event where GetLastRect returns the
	/// laid-out position.
	/// </summary>
	void getButtonPos (int btn) {
		
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect ();
		}
	}
	
}
