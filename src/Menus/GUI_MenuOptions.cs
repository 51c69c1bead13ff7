/*
 * Runs the two-page options menu: Start reads the saved settings from PlayerPrefs into index
 * fields, builds the localized name arrays, and sets up per-page click actions that step each
 * index forward. Start must run before OnGUI, because OnGUI uses the arrays it builds. On every
 * OnGUI call, each row draws either a toolbar (on a wide landscape screen) or a single button that
 * steps through the choices. OnGUI then records the button rects for the selection animation and
 * writes every setting back to PlayerPrefs. Changing the language sends changeLanguage to this
 * GameObject and reloads the name arrays.
 */
using UnityEngine;
using System;


public class GUI_MenuOptions : GUI_MenuBase
{
	// BUTTONS
	private const int	BTN_DIFF		= 0;
	private const int	BTN_CONTROL		= 1;
	private const int	BTN_MUSIC		= 2;
	private const int	BTN_SFX			= 3;
	private const int	BTN_QUALITY		= 4;
	private const int	BTN_SKIN		= 5;
	
	// BUTTONS PAGE 2
	private const int	BTN_HANDS		= 0;
	private const int	BTN_CAMERA_DIST	= 1;
	private const int	BTN_LANGUAGE	= 2;
	
	/// <summary>
	/// Size of every per-button array. Page 2 uses only three of the six slots; the rest hold
	/// placeholder labels and null actions.
	/// </summary>
	private const int	BTN_NUM			= 6;
	
	public	GUISkin	guiSkin;
	public	Texture	mouseOverTexture;
	public	Texture	buttonDownTexture;
	public	Texture	hintTexture;
	
	private	string[][]	buttonLabels;
	
	/// <summary>
	/// Paired with volumeFloatValues by index: index 2 shows "50" and saves 0.5.
	/// </summary>
	private string[] volumeValues = {"0","25","50","75","100"};
	
	private float[] volumeFloatValues = {
		0f,
		0.25f,
		0.50f,
		0.75f,
		1f	
	};
	
	/// <summary>
	/// Paired with cameraDistIntValues by index: the choice shown as "0" is index 2, which saves
	/// 40.
	/// </summary>
	private string[] cameraDistValues = {"20","10","0","-10","-20"};
	private int[] cameraDistIntValues = {0,20,40,60,80};
	
	private int currDifficulty;
	private int currControl;
	private int currMusic;
	private int currSfx;
	private int currQuality;
	private int currHands;
	private int currSkin;
	private int currCameraDist;
	private int currLanguage;
	
	/// <summary>
	/// Static arrays that loadText rebuilds. The row titles in buttonLabels are built once in Start
	/// and are not rebuilt here.
	/// </summary>
	private static string[] difficultyNames;
	private static string[] controlNames;
	private static string[] onOff;
	private static string[] qualityNames;
	private static string[] skinNames;
	private static string[] languageNames;
	/// <summary>
	/// Maps a position in languageNames to a SystemLanguage, so both arrays must keep the same
	/// order.
	/// </summary>
	private SystemLanguage[] menuLanguage;
	
	/// <summary>
	/// OnGUI copies the array for the page it draws into clickAction, so onClick(i) runs that
	/// page's action i.
	/// </summary>
	protected Action[] clickAction1;
	protected Action[] clickAction2;
	
	/// <summary>
	/// Start calls this before sizing menuLanguage from languageNames.Length, and the language
	/// action calls it again after each change.
	/// </summary>
	private	void loadText() {
		difficultyNames = new string[]{
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ADAGIO),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO)
		};
		
		controlNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.CONTROL_NORMAL),
			GUI_Service.getString(GUI_Service.StringEnum.CONTROL_ATOMIC)
		};
		
		onOff = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.ON),
			GUI_Service.getString(GUI_Service.StringEnum.OFF)
		};
		
		qualityNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.GRAPHIC_VECTOR),
			GUI_Service.getString(GUI_Service.StringEnum.GRAPHIC_FLAT)
		};
		
		skinNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.SKIN_COMPLEX),
			GUI_Service.getString(GUI_Service.StringEnum.SKIN_PURE)
		};
		
		languageNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.LANG_ENGLISH),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_ITALIAN),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_JAPANESE)
		};	
	}
	
	// Use this for initialization
	void Start ()
	{
		backAction = delegate() {
			Application.LoadLevel("MAIN_MENU");
		};
		
		loadText();
		
		// Must follow loadText, since the length comes from languageNames; the three entries match
		// its order.
		menuLanguage = new SystemLanguage[languageNames.Length];
		menuLanguage[0] = SystemLanguage.English;
		menuLanguage[1] = SystemLanguage.Italian;
		menuLanguage[2] = SystemLanguage.Japanese;
		
		currentPage = 0;
		PAGE_NUM = 2;		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];
		
		// GetInt returns 0 for a missing key, so with no saved settings each list starts at its
		// first choice.
		currDifficulty = PlayerPrefs.GetInt("Difficulty");
		currControl = PlayerPrefs.GetInt("Controls");
		
		float savedVolume;
		// With the 1f default, a missing key matches index 4 ("100"). The match uses exact float
		// equality; a saved value that matches no entry leaves the index at 0.
		savedVolume = PlayerPrefs.GetFloat("MusicVolume",1f);
		for (int i=0; i<volumeValues.Length; ++i) {
			if (volumeFloatValues[i]==savedVolume) {
				currMusic = i;
				break;
			}
		}
		savedVolume	= PlayerPrefs.GetFloat("SfxVolume",1f);
		for (int i=0; i<volumeValues.Length; ++i) {
			if (volumeFloatValues[i]==savedVolume) {
				currSfx = i;
				break;
			}
		}
		
		currQuality	= PlayerPrefs.GetInt("Quality");
		currHands = PlayerPrefs.GetInt("Hands");
		
		currSkin = PlayerPrefs.GetInt("Skin");
		
		// Index 2 is kept only when the saved value matches no entry. A missing key reads as 0,
		// which matches cameraDistIntValues[0], so it gives index 0 (shown as "20").
		currCameraDist = 2;
		int savedCameraDist = PlayerPrefs.GetInt("CameraDist");
		for (int i=0; i<cameraDistIntValues.Length; ++i) {
			if (cameraDistIntValues[i] == savedCameraDist) {
				currCameraDist = i;
				break;
			}
		}
		
		// The language is stored as the int of a SystemLanguage and defaults to English. IndexOf
		// returns -1 for any language not in menuLanguage, which falls back to index 0.
		SystemLanguage sysLang = (SystemLanguage)PlayerPrefs.GetInt("Language", (int)SystemLanguage.English);
		currLanguage = Array.IndexOf(menuLanguage, sysLang);
		if (currLanguage < 0) {
			currLanguage = 0;
		}
		
		for (int i=0; i<BTN_NUM; ++i) {
			selectTextureWidht[i] = 0;
		}
		
		clickAction1 = new Action[BTN_NUM];
		clickAction2 = new Action[BTN_NUM];
		
		// Steps 0→1→2→0. When unlocked is false, reaching 2 sets unlockGUI and resets to 0
		// instead. For example, from 1 while locked, the value becomes 2, then 0, and the next
		// OnGUI shows the unlock screen. The >2 check handles stepping past 2 once unlocked.
		clickAction1[BTN_DIFF] = delegate() {
			currDifficulty++;
			
			if ((!unlocked) && (currDifficulty == 2)) {
				unlockGUI = true;
				currDifficulty = 0;
			}			
			if (currDifficulty>2) {
				currDifficulty = 0;
			}
		};
		
		// The two-choice rows (control, quality, skin, hands) wrap from 1 back to 0.
		clickAction1[BTN_CONTROL] = delegate() {
			currControl++;
			if (currControl>1) {
				currControl = 0;
			}
		};
		
		// Steps through the five volume choices and wraps from index 4 to 0.
		clickAction1[BTN_MUSIC] = delegate() {
			currMusic++;
			if (currMusic > volumeValues.Length-1) {
				currMusic = 0;
			}
		};
		
		clickAction1[BTN_SFX] = delegate() {
			currSfx++;
			if (currSfx > volumeValues.Length-1) {
				currSfx = 0;
			}
		};
		
		clickAction1[BTN_QUALITY] = delegate() {
			
			currQuality++;
			if (currQuality>1) {
				currQuality = 0;
			}
		};
		
		
		
		clickAction1[BTN_SKIN] = delegate() {
			currSkin++;
			if (currSkin>1) {
				currSkin = 0;
			}
		};
		
		
		clickAction2[BTN_HANDS] = delegate() {
			currHands++;
			
			if (currHands>1) {
				currHands = 0;
			}
		};
		
		clickAction2[BTN_CAMERA_DIST] = delegate() {
			currCameraDist++;
			if (currCameraDist > cameraDistValues.Length-1) {
				currCameraDist = 0;
			}
		};
		
		// Wraps after the last language, then calls changeLanguage on every component of this
		// GameObject with the new SystemLanguage. loadText runs after that call, so the name
		// arrays are fetched after changeLanguage has run.
		clickAction2[BTN_LANGUAGE] = delegate() {
			currLanguage++;
			if (currLanguage > languageNames.Length-1) {
				currLanguage = 0;
			}
			SendMessage("changeLanguage",menuLanguage[currLanguage]);
			loadText();
		};
		
		// Acts only past the first page: plays the click sound, moves back and clears the stored
		// button rects.
		prevPageAction = delegate() {
			if (currentPage>0) {
				Music_Script.Play(audio);
				currentPage--;
				if (currentPage<0) {
					currentPage = PAGE_NUM-1;
				}
				cleanButtonRect(BTN_NUM);
			}
		};
		
		// Acts only from page 0. After moving to page 1, a selection of 4 drops to 3, and OnGUI
		// then moves 3 to BTN_CONTROL. For example, 4 becomes 3 here and then 1 on the next pass.
		nextPageAction = delegate() {
			if (currentPage<1) {
				Music_Script.Play(audio);
				currentPage++;
				if (currentPage == PAGE_NUM) {
					currentPage = 0;
				}
				cleanButtonRect(BTN_NUM);
				if (selectedButtonInt == 4 && currentPage == 1) {
					selectedButtonInt--;
				}
			}
		};
		
		
		// GUI LABELS
		buttonLabels = new string[PAGE_NUM][];
		// These labels also serve as control names for SetNextControlName and FocusControl, so
		// titles within a page must differ from one another.
		buttonLabels[0] = new string[BTN_NUM] {
			GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY),
			GUI_Service.getString(GUI_Service.StringEnum.CONTROLS),
			GUI_Service.getString(GUI_Service.StringEnum.MUSIC),
			GUI_Service.getString(GUI_Service.StringEnum.SFX),
			GUI_Service.getString(GUI_Service.StringEnum.QUALITY),
			GUI_Service.getString(GUI_Service.StringEnum.SKIN)			
		};
		buttonLabels[1] = new string[BTN_NUM] {
			GUI_Service.getString(GUI_Service.StringEnum.HANDS),
			GUI_Service.getString(GUI_Service.StringEnum.CAMERA_DISTANCE),
			GUI_Service.getString(GUI_Service.StringEnum.LANGUAGE),
			"empty1",
			"empty2",
			"empty3"
		};
		
		// Assigns the empty CustomMoveSelection handler to customSelection.
		customSelection = CustomMoveSelection;
	}
	
	public void CustomMoveSelection(bool up, bool down, bool left, bool right) {
	}
	
	/// <summary>
	/// Writes both volumes and applies them. OnGUI calls it after the SFX row, so a change made in
	/// the same pass takes effect at once.
	/// </summary>
	void updateAudio() {
		PlayerPrefs.SetFloat("MusicVolume",volumeFloatValues[currMusic]);
		PlayerPrefs.SetFloat("SfxVolume",volumeFloatValues[currSfx]);
		Music_Script.UpdateVolumes();
	}
	
	void OnGUI ()
	{
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		
		// While the unlock screen is up, none of the menu below is drawn and nothing is saved.
		if (unlockGUI) {
			showUnlockGUI();
			return;
		}
		
		// Page 2 has only rows 0 to 2, so a selection at 3, 4 or 5 moves to row 1, giving
		// FocusControl a drawn control.
		if ((selectedButtonInt == BTN_SFX) ||
			(selectedButtonInt == BTN_QUALITY) ||
			(selectedButtonInt == BTN_SKIN)) {
			
			if (currentPage == 1) {
				selectedButtonInt = BTN_CONTROL;
			}
		}
		
		// On a wide landscape screen, a toolbar shows every choice at once; otherwise one button
		// shows the current choice and steps it through onClick.
		bool landscape = GUI_Service.isLandscape();
		bool landView = (landscape && !GUI_Service.isSmallScreen());
		
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea(menuRect);
	
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.PAGE)+" "+(currentPage+1)+"/"+PAGE_NUM,"newscore");
		// The arrows are laid over the page label. For a 400-wide label, each arrow is 130 wide;
		// the right arrow starts 270 further along, so it ends at the label's right edge.
		Rect arrowPos = GUILayoutUtility.GetLastRect();
		arrowPos.width = arrowPos.width/2-70;
				
		if (currentPage>0) {
			if (GUI.Button(arrowPos,"<","button_overlay")) {
				prevPageAction();
			}
		}
			
		arrowPos.x += (arrowPos.width+140);
		if (currentPage<PAGE_NUM-1) {
			if (GUI.Button(arrowPos,">","button_overlay")) {
				nextPageAction();
			}
		}
		
		// PAGE 1
		if (currentPage == 0) {
			clickAction = clickAction1;
			
			// DIFFICULTY
			GUILayout.BeginHorizontal();
			if (landView) {
				// The toolbar sets currDifficulty directly and does not run
				// clickAction1[BTN_DIFF].
				currDifficulty = GUILayout.Toolbar(currDifficulty,difficultyNames,"optionsToggle");
			} else if (GUILayout.Button(difficultyNames[currDifficulty],"optionsToggle")) {
				onClick(BTN_DIFF);
			}
			
			// Names the next control so that the FocusControl call at the end can select it.
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_DIFF]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_DIFF], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_DIFF);
			}
			// Records this row's title-button rect, which buttonAnimationUpdate reads.
			getButtonPos(BTN_DIFF);
			GUILayout.EndHorizontal();
			
			// CONTROL
			GUILayout.BeginHorizontal();
			if (landView) {
				currControl = GUILayout.Toolbar(currControl,controlNames,"optionsToggle");
			} else if (GUILayout.Button(controlNames[currControl],"optionsToggle")) {
				onClick(BTN_CONTROL);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_CONTROL]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_CONTROL], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_CONTROL);
			}
			getButtonPos(BTN_CONTROL);
			GUILayout.EndHorizontal();
			
			// MUSIC VOLUME
			GUILayout.BeginHorizontal();
			if (landView) {
				currMusic = GUILayout.Toolbar(currMusic,volumeValues,"optionsToggle");
			} else if (GUILayout.Button(volumeValues[currMusic],"optionsToggle")) {
				onClick(BTN_MUSIC);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_MUSIC]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_MUSIC], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_MUSIC);
			}
			getButtonPos(BTN_MUSIC);
			GUILayout.EndHorizontal();
			
			// SFX VOLUME
			GUILayout.BeginHorizontal();
			if (landView) {
				currSfx = GUILayout.Toolbar(currSfx,volumeValues,"optionsToggle");
			} else if (GUILayout.Button(volumeValues[currSfx],"optionsToggle")) {
				onClick(BTN_SFX);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_SFX]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_SFX], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_SFX);
			}
			getButtonPos(BTN_SFX);
			GUILayout.EndHorizontal();
			
			// Runs on every page-1 pass, so volume changes apply while the menu is open.
			updateAudio();
			
			// QUALITY
			GUILayout.BeginHorizontal();
			if (landView) {
				currQuality = GUILayout.Toolbar(currQuality,qualityNames,"optionsToggle");
			} else if (GUILayout.Button(qualityNames[currQuality],"optionsToggle")) {
				onClick(BTN_QUALITY);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_QUALITY]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_QUALITY], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_QUALITY);
			}
			getButtonPos(BTN_QUALITY);
			GUILayout.EndHorizontal();
			
			// SKIN
			GUILayout.BeginHorizontal();
			if (landView) {
				currSkin = GUILayout.Toolbar(currSkin,skinNames,"optionsToggle");
			} else if (GUILayout.Button(skinNames[currSkin],"optionsToggle")) {
				onClick(BTN_SKIN);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_SKIN]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_SKIN], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_SKIN);
			}
			getButtonPos(BTN_SKIN);
			GUILayout.EndHorizontal();
			
			float buttonHeight = GUI.skin.button.fixedHeight+GUI.skin.button.margin.top;
			// Page 1 draws six rows plus one row of space, and page 2 draws three rows plus four.
			// Both pages take seven row heights, so the layout below stays in place.
			GUILayout.Space(buttonHeight*1);
		} else if (currentPage == 1) {
			clickAction = clickAction2;
			
			// HANDS
			GUILayout.BeginHorizontal();
			if (landView) {
				currHands = GUILayout.Toolbar(currHands,onOff,"optionsToggle");
			} else if (GUILayout.Button(onOff[currHands],"optionsToggle")) {
				onClick(BTN_HANDS);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_HANDS]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_HANDS], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_HANDS);
			}
			getButtonPos(BTN_HANDS);
			GUILayout.EndHorizontal();
			
			// Camera Distance
			GUILayout.BeginHorizontal();
			if (landView) {
				currCameraDist = GUILayout.Toolbar(currCameraDist,cameraDistValues,"optionsToggle");
			} else if (GUILayout.Button(cameraDistValues[currCameraDist],"optionsToggle")) {
				onClick(BTN_CAMERA_DIST);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_CAMERA_DIST]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_CAMERA_DIST], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_CAMERA_DIST);
			}
			getButtonPos(BTN_CAMERA_DIST);
			GUILayout.EndHorizontal();
			
			// LANGUAGE: always the cycling button, so every change goes through its action.
			GUILayout.BeginHorizontal();
			if (GUILayout.Button(languageNames[currLanguage],"optionsToggle")) {
				onClick(BTN_LANGUAGE);
			}
			
			GUI.SetNextControlName(buttonLabels[currentPage][BTN_LANGUAGE]);
			if (GUILayout.Button(buttonLabels[currentPage][BTN_LANGUAGE], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_LANGUAGE);
			}
			getButtonPos(BTN_LANGUAGE);
			GUILayout.EndHorizontal();
			
			float buttonHeight = GUI.skin.button.fixedHeight+GUI.skin.button.margin.top;
			GUILayout.Space(buttonHeight*4);
		}
		
		// On landscape phones, pushes the rest of the layout to the bottom of the area.
		if ((GUI_Service.isLandscape()) && (!GUI_Service.isTablet())) {
			GUILayout.FlexibleSpace();
		}
		
		addHint(true,true);
	
		// Draws the selection animation with the hover texture when the mouse is in use, and with
		// the pressed texture otherwise.
		if (InputManager.IsMouseActive()) {
			buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
		} else {
			buttonAnimationUpdate(buttonDownTexture,BTN_NUM);
		}
		
		// SAVE SETTINGS
		PlayerPrefs.SetInt("SingleDifficulty",currDifficulty);
		PlayerPrefs.SetInt("Difficulty",currDifficulty);
		PlayerPrefs.SetInt("Controls",currControl);
		PlayerPrefs.SetFloat("MusicVolume",volumeFloatValues[currMusic]);
		PlayerPrefs.SetFloat("SfxVolume",volumeFloatValues[currSfx]);
		PlayerPrefs.SetInt("Quality",currQuality);
		PlayerPrefs.SetInt("Hands",currHands);
		PlayerPrefs.SetInt("Skin",currSkin);
		PlayerPrefs.SetInt("CameraDist",cameraDistIntValues[currCameraDist]);
		PlayerPrefs.SetInt("Language",(int)menuLanguage[currLanguage]);
	
		GUILayout.EndArea();
		// A value of -1 means no keyboard selection. Otherwise focus goes to the selected row by
		// its label name.
		if (selectedButtonInt != -1)
			GUI.FocusControl(buttonLabels[currentPage][selectedButtonInt]);
	}
	
	/// <summary>
	/// GetLastRect returns a real rect only during Repaint; the layout pass gives a placeholder
	/// rect, so other events are skipped.
	/// </summary>
	private void getButtonPos(int btn) {
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
	
	/// <summary>
	/// The base click animation runs only when the mouse is in use; otherwise it reports that it
	/// has ended right away.
	/// </summary>
	public override bool updateClickAnimation(ref Rect animRect, Rect actualRect) {
		bool end = true;
		if (InputManager.IsMouseActive()) {
			end = base.updateClickAnimation(ref animRect, actualRect);
		}
		return end;
	}
	 
	
}
