/*
 * Start sets the back action, one click action per button and the localized labels; these must
 * exist before OnGUI, which indexes them. Each OnGUI pass rebuilds the statistics text from
 * PlayerPrefs, lays it out next to a column of two buttons, records the button rects on Repaint
 * and animates the selection. The selected button index, shared with the base menu, picks which
 * control gets keyboard focus at the end of the pass.
 */
using UnityEngine;

/// <summary>
/// Records menu: lifetime statistics text plus buttons to the leaderboards and achievements.
/// </summary>
public class GUI_MenuRecords : GUI_MenuBase {
	
	/// <summary>
	/// These constants index buttonRect, clickAction and buttonLabels alike, and BTN_NUM sizes all
	/// three arrays.
	/// </summary>
	const int BTN_ONLINE = 0;
	const int BTN_ACHIEVEMENTS = 1;
	const int BTN_NUM = 2;
	
	public GUISkin guiSkin;
	public Texture mouseOverTexture,buttonDownTexture,hintTexture;
	
	private string[] buttonLabels;

	
	void Start () {
		backAction = () => {
			Application.LoadLevel("MAIN_MENU");
		};
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];
		
		
		clickAction[ BTN_ONLINE] = () => {
			Application.LoadLevel("MENU_RANKINGS");
		};
			    
		clickAction[ BTN_ACHIEVEMENTS] = () => {
			Application.LoadLevel("ACHIEVEMENTS");
		};

		// The order must follow BTN_ONLINE then BTN_ACHIEVEMENTS, since OnGUI uses these entries
		// both as button text and as control names by those indexes.
		buttonLabels = new string[]{GUI_Service.getString(GUI_Service.StringEnum.ONLINE),GUI_Service.getString(GUI_Service.StringEnum.ACHIEVEMENTS)};
		
	}
	
	void OnGUI() {
		
		GUI.skin = guiSkin;

		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuWidth = GUI_Service.getMenuWidth();
		
		// One button height plus its top margin, used as the gap between the columns and the hint.
		float buttonheigth = GUI.skin.button.fixedHeight
						+ GUI.skin.button.margin.top;
		
		GUILayout.BeginArea(GUI_Service.getMenuRect()); 
		
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.RECORDS),"newscore");

		// In landscape the stats and the button column sit side by side; otherwise they stack. The
		// horizontal group is closed later under the same check, so both checks must stay in step.
		if (GUI_Service.isLandscape()){
			GUILayout.BeginHorizontal();
		}
		
		// Missing keys read as 0. Fixed-digit formats pad: 1234 distance -> "0001234", top speed
		// 7.5 -> "007.5".
		string stats = GUI_Service.getString(GUI_Service.StringEnum.TOTAL_DISTANCE)
		+" "+PlayerPrefs.GetInt("totalDistance").ToString("0000000")+" "+GUI_Service.getString(GUI_Service.StringEnum.METERS)+"\n\n"
		+GUI_Service.getString(GUI_Service.StringEnum.MAX_SPEED )
		+" "+PlayerPrefs.GetFloat("topSpeed").ToString("000.0")+" "+GUI_Service.getString(GUI_Service.StringEnum.METERS_PER_SECOND)+"\n\n"
		+GUI_Service.getString(GUI_Service.StringEnum.FALLEN)
		+" "+PlayerPrefs.GetInt("fallen").ToString("0")+" "+GUI_Service.getString(GUI_Service.StringEnum.TIMES)+"\n\n"
		+GUI_Service.getString(GUI_Service.StringEnum.TOTAL_DOTS)
		+" "+PlayerPrefs.GetInt("totalDots").ToString("0000")+" "+GUI_Service.getString(GUI_Service.StringEnum.COLLECTED)+"\n\n"
		+GUI_Service.getString(GUI_Service.StringEnum.MAX_GOLD)
		+" "+PlayerPrefs.GetInt("bestGold").ToString("0000")+" "+GUI_Service.getString(GUI_Service.StringEnum.FOILS)+"\n\n"
		+GUI_Service.getString(GUI_Service.StringEnum.TOTAL_GOLD)
		+" "+PlayerPrefs.GetInt("totalGold").ToString("0000")+" "+GUI_Service.getString(GUI_Service.StringEnum.FOILS);
		// Width left for the stats beside the buttons, e.g. menuWidth 600, button 200, margin 10
		// gives 390.
		int horizontalMargin = menuWidth - menuButtonWidth - GUI.skin.button.margin.top;
		// Six button heights plus five margins, matching the button column.
		float score_height = GUI.skin.button.fixedHeight*6+GUI.skin.button.margin.top*5;
		GUILayout.Label(stats, "statistics", GUILayout.MaxWidth(horizontalMargin)
						,GUILayout.Height(score_height)
						);
		
		GUILayout.BeginVertical();
		

		
		// Buttons stretch to full width in portrait and are capped at menuButtonWidth in
		// landscape.
		GUILayoutOption buttonSize = GUILayout.ExpandWidth(true);
		if (GUI_Service.isLandscape()){
			buttonSize = GUILayout.MaxWidth(menuButtonWidth);
		}
		
		GUI.SetNextControlName(buttonLabels[BTN_ONLINE]);
		if(GUILayout.Button(buttonLabels[BTN_ONLINE],buttonSize)) {
			onClick(BTN_ONLINE);
		}
	
		getButtonPos(BTN_ONLINE);
		


		buttonSize = GUILayout.ExpandWidth(true);
		if (GUI_Service.isLandscape()){
			buttonSize = GUILayout.MaxWidth(menuButtonWidth);
		}

		
		GUI.SetNextControlName(buttonLabels[BTN_ACHIEVEMENTS]);
		if(GUILayout.Button(buttonLabels[BTN_ACHIEVEMENTS],buttonSize)) {
			onClick(BTN_ACHIEVEMENTS);
		}
	
		getButtonPos(BTN_ACHIEVEMENTS);
		
		GUILayout.EndVertical();
		
		if (GUI_Service.isLandscape()){
			GUILayout.EndHorizontal();
		}
		
		GUILayout.Space (buttonheigth *1);
		
		addHint(true,true);
		
		// The highlight uses the mouse-over texture with mouse input and the button-down texture
		// otherwise.
		if (InputManager.IsMouseActive()){
			buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
		} else {
			buttonAnimationUpdate(buttonDownTexture,BTN_NUM);
		}
		
		GUILayout.Space(GUI.skin.button.fixedHeight);
		
		GUILayout.EndArea();
		
		// The control names are the localized labels, so the two labels must differ for focus to
		// work.
		if (selectedButtonInt != -1)
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
	}
	
	/// <summary>
	/// Rects are only final during Repaint.
	/// </summary>
	void getButtonPos (int btn) {
		
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect ();
		}
	}
}
