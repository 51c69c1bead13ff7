/*
 * Draws the endless-mode menu with Unity's immediate-mode GUI: a best-score row with a status icon
 * and a play button, a difficulty toggle and a back button. Start builds the per-button click
 * actions, reads saved scores and completion flags from PlayerPrefs into difficulty-by-mode
 * tables, and installs a custom keyboard/pad navigation rule. OnGUI runs every GUI event, lays the
 * controls out, records each button's rect for the selection animation inherited from
 * GUI_MenuBase, and then focuses the control whose name matches the selected index.
 */
using UnityEngine;

public class GUI_MenuPlayEndless : GUI_MenuBase {
	
	private const int BTN_ENDLESS_1 = 0;
	private const int BTN_BACK = 1;
	private const int BTN_DIFFICULTY = 2;
	private const int BTN_NUM = 3;
	
	public GUISkin guiSkin;
	
	public Texture voidTexture,completeTexture,bestTexture,mouseOverTexture,buttonDownTexture;
	
	/// <summary>
	/// Indexed by currentDifficulty, so its order must match the 0..2 cycle of the difficulty
	/// button and the rows of both matrices.
	/// </summary>
	private static string[] difficultyNames = {GUI_Service.getString(GUI_Service.StringEnum.DIFF_ADAGIO),GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO)};

	/// <summary>
	/// Static, but Start resets it to 1 every time the menu loads.
	/// </summary>
	private static int currentDifficulty;
	/// <summary>
	/// Rows are difficulties 0..2 and columns are the four endless modes; only column BTN_ENDLESS_1
	/// is read by the drawing code.
	/// </summary>
	private int[][] scoreMatrix;
	private int[][] completeMatrix;
	
	private string[] buttonLabels;
	private string difficultyLabel;
	
	void Start () {
		currentPage = 0;
		PAGE_NUM = 1;
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];
		
		currentDifficulty = 1;
		
		
		clickAction[ BTN_ENDLESS_1]  = () => {
			Music_Script.Instance.audio.Stop();
			PlayerPrefs.SetString("CurrentLevel","RANDOM");
			Application.LoadLevel("LOADING");
		};
		
		// Cycles 0, 1, 2, 0, which keeps the index valid for difficultyNames and the matrix rows.
		clickAction[ BTN_DIFFICULTY]  = () => {
			currentDifficulty++;
			if (currentDifficulty > 2)
				currentDifficulty = 0;
		};
		
		clickAction[ BTN_BACK]  = () => {
			Application.LoadLevel("MAIN_MENU");
		};
		
		difficultyLabel = GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY);
		
		// The entries double as control names, so OnGUI can focus buttonLabels[selectedButtonInt];
		// their order must follow the BTN_ constants.
		buttonLabels = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1), //0
			GUI_Service.getString(GUI_Service.StringEnum.BACK), 	//1
			difficultyLabel												//2		
		};
		
		scoreMatrix = new int[][]{
			new int[4]{
				PlayerPrefs.GetInt("random-1"),
				PlayerPrefs.GetInt("score-endless2-1"),
				PlayerPrefs.GetInt("score-endless3-1"),
				PlayerPrefs.GetInt("score-endless4-1")
			},new int[4]{
				PlayerPrefs.GetInt("random-2"),
				PlayerPrefs.GetInt("score-endless2-2"),
				PlayerPrefs.GetInt("score-endless3-2"),
				PlayerPrefs.GetInt("score-endless4-2")
			},new int[4]{
				PlayerPrefs.GetInt("random-3"),
				PlayerPrefs.GetInt("score-endless2-3"),
				PlayerPrefs.GetInt("score-endless3-3"),
				PlayerPrefs.GetInt("score-endless4-3")
			}};
		
		completeMatrix = new int[][]{
			new int[4]{
				PlayerPrefs.GetInt("completeRandom-1"),
				PlayerPrefs.GetInt("complete-endless2-1"),
				PlayerPrefs.GetInt("complete-endless3-1"),
				PlayerPrefs.GetInt("complete-endless4-1")
			},new int[4]{
				PlayerPrefs.GetInt("completeRandom-2"),
				PlayerPrefs.GetInt("complete-endless2-2"),
				PlayerPrefs.GetInt("complete-endless3-2"),
				PlayerPrefs.GetInt("complete-endless4-2")
			},new int[4]{
				PlayerPrefs.GetInt("completeRandom-3"),
				PlayerPrefs.GetInt("complete-endless2-3"),
				PlayerPrefs.GetInt("complete-endless3-3"),
				PlayerPrefs.GetInt("complete-endless4-3")
			}};
		
		customSelection = new MoveSelectionDelegate(CustomMoveSelection);
	}
	
	/// <summary>
	/// The difficulty and back buttons share one row, so horizontal input moves between them: left
	/// from BTN_BACK (1) goes to BTN_DIFFICULTY (2), right from 2 goes back to 1; other cases leave
	/// the selection unchanged.
	/// </summary>
	public void CustomMoveSelection(bool up, bool down, bool left, bool right){
		 	
		if (left){
			if (selectedButtonInt == BTN_BACK){
				selectedButtonInt++;
			}
		} else 
		if (right){
			if (selectedButtonInt == BTN_DIFFICULTY){
				selectedButtonInt --;
			}
		}
		
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;
		 
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		

		
		GUILayout.BeginArea(GUI_Service.getMenuRect()); 
		
		GUILayout.BeginHorizontal();

		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.ENDLESS),"newscore");

		GUILayout.EndHorizontal();


		if (currentPage == 0)
		{
			addLevel( BTN_ENDLESS_1, buttonLabels[BTN_ENDLESS_1]);
			float buttonheigth = GUI.skin.button.fixedHeight
							+ GUI.skin.button.margin.top;
			GUILayout.Space (buttonheigth *5);

		}
		
		
		
		//difficulty
		if (GUI_Service.isLandscape()){
			if (!GUI_Service.isTablet())
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
		}
		string difficultyText = difficultyLabel+" "+difficultyNames[currentDifficulty];
		
		GUI.SetNextControlName(difficultyLabel);
		if(GUILayout.Button(difficultyText,"button_transp")) {
			onClick(BTN_DIFFICULTY);
		}
		getButtonPos(BTN_DIFFICULTY);
		
		
		GUI_Service.debugText = ""+currentDifficulty;
		
		
		
		//back button
		GUILayoutOption buttonSize = GUILayout.ExpandWidth(true);
		if (GUI_Service.isLandscape()){
			GUILayout.Space(GUI_Service.margin);
			buttonSize = GUILayout.MaxWidth(menuButtonWidth);
			
		} else {
			GUILayout.BeginHorizontal();
		}
		
		
		GUI.SetNextControlName(buttonLabels[BTN_BACK]);
		
		if(GUILayout.Button(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.BACK)), "button_back", buttonSize)) {
			onClick(BTN_BACK);
		}
		
		
		getButtonPos(BTN_BACK);
		
		GUILayout.EndHorizontal();

		if (InputManager.IsMouseActive()){
			buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
		} else {
			buttonAnimationUpdate(buttonDownTexture,BTN_NUM);
		}

		GUILayout.EndArea(); 
		
		if (selectedButtonInt != -1)
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
	} // OnGUI ()
	
	
	
	/// <summary>
	/// Draws one mode row: a zero-padded score label (42 becomes "00042"), a status icon over that
	/// label, and the play button.
	/// </summary>
	void addLevel(int lvlNum, string levelName) {
		GUILayout.BeginHorizontal();
		int score = scoreMatrix[currentDifficulty][lvlNum];
		int complete = completeMatrix[currentDifficulty][lvlNum];
		GUILayout.Label(score.ToString("00000"));
		
		Rect lastRect = GUILayoutUtility.GetLastRect();
		
		// Icon choice: not complete shows voidTexture; complete with a score under 10000 shows
		// completeTexture; complete with 10000 or more shows bestTexture.
		Texture scoreTexture = voidTexture;
		if (complete == 1){
			if (score < 10000){
				scoreTexture = completeTexture;
			} else {
				scoreTexture = bestTexture;
			}
		}
		// Turns the label rect into a square at its right end, then insets it 8 px per side; a
		// label at x=0, width 200, height 40 gives an icon at x=168, width 24, height 24.
		lastRect.x = lastRect.xMax - lastRect.height;
		lastRect.width = lastRect.height;
		int controlMargin = 8;
		lastRect.x += controlMargin;
		lastRect.width-= controlMargin*2;
		lastRect.y += controlMargin;
		lastRect.height-= controlMargin*2;
		
		GUI.DrawTexture(lastRect,scoreTexture);
		
		GUI.SetNextControlName(levelName);
		if(GUILayout.Button(levelName, GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(lvlNum);
		}
			
		getButtonPos(lvlNum);
		GUILayout.EndHorizontal();
	}
	
	
	/// <summary>
	/// GetLastRect only returns the real layout rect during Repaint, so the stored rect is updated
	/// only then and kept across the other events.
	/// </summary>
	void getButtonPos (int btn) {
		
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect ();
		}
	}
	


}
