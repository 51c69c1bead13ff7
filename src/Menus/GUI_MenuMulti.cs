/*
 * Multiplayer setup menu: the player cycles level, difficulty and number of victories with
 * buttons, and START saves the choices to PlayerPrefs and loads the versus scene. Start builds the
 * localized option lists and one clickAction per button index, which the base class runs after the
 * click animation. OnGUI draws each option as a value label beside its button, records button
 * rectangles for hover tests and animation, and focuses the selected button by control name. The
 * choices sit in static fields, so they persist when the scene is reloaded in the same session;
 * while the game is locked, some options are limited or open the unlock screen.
 */
using UnityEngine;
using System;

public class GUI_MenuMulti : GUI_MenuBase
{
    private const int BTN_MODE = 0;
    private const int BTN_LEVEL = 1;
    private const int BTN_DIFFICULTY = 2;
    private const int BTN_VICTORIES = 3;
    private const int BTN_CONFIRM = 4;
    /// <summary>
    /// Button indices shared by buttonRect, clickAction and buttonLabels; BTN_NUM is their count.
    /// </summary>
    private const int BTN_NUM = 5;
    private static int currentMode;
    private static int currentLevel;
    private static int currentDifficulty;
    /// <summary>
    /// Index into victoryNames; 2 selects the third entry, three victories.
    /// </summary>
    private static int currentVictories = 2;

    public GUISkin guiSkin;
    public Texture voidTexture;
    public Texture completeTexture;
    public Texture bestTexture;
    public Texture mouseOverTexture;
    public Texture buttonDownTexture;
    public Texture hintTexture;
    
    private static string[] modeNames;
    private static string[] levelNames;
    private static string[] difficultyNames;
    private static string[] victoryNames;
    /// <summary>
    /// Parallel to levelNames; these keys, not the localized names, are saved.
    /// </summary>
    private static string[] levelPrefs;
    /// <summary>
    /// Maps a victory index to its count, index + 1.
    /// </summary>
    private static int[] victoryPrefs;

    private string[] buttonLabels;

    void Start() {
        currentPage = 0;
        PAGE_NUM = 1;
        backAction = () => {
            Application.LoadLevel("MAIN_MENU");
        };

        InputManager.updateControllerList = true;
        
        buttonRect = new Rect[BTN_NUM];
        selectTextureWidht = new float[BTN_NUM];
        clickAction = new Action[BTN_NUM];

        // Restores the last saved difficulty; PlayerPrefs.GetInt gives 0 when none is stored.
        currentDifficulty = PlayerPrefs.GetInt("MultiDifficulty");
        
        bool bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked();
        modeNames = new string[]{
            GUI_Service.getString(GUI_Service.StringEnum.MODE_RACE),
            GUI_Service.getString(GUI_Service.StringEnum.MODE_BONUS)
        };
        // The bonus entry is appended last, so the other indices mean the same either way.
        if (bonusLevelUnlocked)
        {
            levelNames = new string[] {
                GUI_Service.getString(GUI_Service.StringEnum.ALL),
                GUI_Service.getString(GUI_Service.StringEnum.RANDOM),
                GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
                GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
                GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
                GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
                GUI_Service.getString(GUI_Service.StringEnum.MODE_BONUS)
            };
            levelPrefs = new string[]
            {"ALL","RANDOM","COSENZ","CAVOUR","CAIROLI","CADORNA",
                "BONUS"};
        }
        else
        {
            levelNames = new string[] {
                GUI_Service.getString(GUI_Service.StringEnum.ALL),
                GUI_Service.getString(GUI_Service.StringEnum.RANDOM),
                GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
                GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
                GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
                GUI_Service.getString(GUI_Service.StringEnum.CADORNA)
            };
            levelPrefs = new string[]
            {"ALL","RANDOM","COSENZ","CAVOUR","CAIROLI","CADORNA"};
        }
        
        difficultyNames = new string[]{
            GUI_Service.getString(GUI_Service.StringEnum.DIFF_ADAGIO),
            GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
            GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO)};
        victoryNames = new string[]{
            GUI_Service.getString(GUI_Service.StringEnum.ONE),
            GUI_Service.getString(GUI_Service.StringEnum.TWO),
            GUI_Service.getString(GUI_Service.StringEnum.THREE),
            GUI_Service.getString(GUI_Service.StringEnum.FOUR),
            GUI_Service.getString(GUI_Service.StringEnum.FIVE),
            GUI_Service.getString(GUI_Service.StringEnum.SIX),
            GUI_Service.getString(GUI_Service.StringEnum.SEVEN),
            GUI_Service.getString(GUI_Service.StringEnum.EIGHT)};
        victoryPrefs = new int[8] {1,2,3,4,5,6,7,8};

        if (!OuyaGetInfo.GameUnlocked())
        {
            // Index 2 is the first named level, past ALL and RANDOM.
            currentLevel = 2;
        }
        clickAction[BTN_MODE] = () => {
            if (!unlocked)
            {
                unlockGUI = true;
                return;
            }
            currentMode++;
            if (currentMode == modeNames.Length)
                currentMode = 0;
        };
        clickAction[BTN_LEVEL] = () => {
            if (!unlocked)
            {
                unlockGUI = true;
                return;
            }
            currentLevel++;
            if (currentLevel == levelNames.Length)
                currentLevel = 0;
        };
        // Locked example: 0 → 1 → 2 opens the unlock screen and resets to 0; unlocked, 2 → 3 wraps
        // to 0.
        clickAction[BTN_DIFFICULTY] = () => {
            currentDifficulty++;
            if (!unlocked && currentDifficulty==2)
            {
                unlockGUI = true;
                currentDifficulty = 0;
            }
            if (currentDifficulty == difficultyNames.Length)
                currentDifficulty = 0;
        };
        // Locked, the index cycles 0..3 (one to four victories) and wraps at 4 without the unlock
        // screen; unlocked, it reaches 7.
        clickAction[BTN_VICTORIES] = () => {
            currentVictories++;
            if (!unlocked && currentVictories == 4)
            {
                currentVictories = 0;
            }
            if (currentVictories == victoryNames.Length)
                currentVictories = 0;
        };
        // Difficulty is saved under both keys; the level is saved as its key string and victories
        // as a count.
        clickAction[BTN_CONFIRM] = () => {
            PlayerPrefs.SetString("MultiLevel", levelPrefs[currentLevel]);
            PlayerPrefs.SetInt("MultiDifficulty", currentDifficulty);
            PlayerPrefs.SetInt("Difficulty", currentDifficulty);
            PlayerPrefs.SetInt("MultiMode",currentMode);
            PlayerPrefs.SetInt("MultiVictories", victoryPrefs[currentVictories]);
            Application.LoadLevel("VERSUS_PLAYERS");
        };
        buttonLabels = new string[] { 
            GUI_Service.getString(GUI_Service.StringEnum.MODE), 
            GUI_Service.getString(GUI_Service.StringEnum.LEVEL),
            GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY),
            GUI_Service.getString(GUI_Service.StringEnum.VICTORIES),
            GUI_Service.getString(GUI_Service.StringEnum.START)
        };
    }

    void OnGUI() {
        GUI.skin = guiSkin;
        menuButtonWidth = GUI_Service.getMenuButtonWidth();
        menuRect = GUI_Service.getMenuRect();

        if (unlockGUI) {
            showUnlockGUI();
            return;
        } else {

            GUILayout.BeginArea(menuRect);
            GUILayout.BeginHorizontal();
            GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.MULTIPLAYER), "newscore");
            GUILayout.EndHorizontal();
            // The mode button is never drawn, so index 0 is moved to the level button, and
            // stepping up from level snaps back.
            if (selectedButtonInt == BTN_MODE)
            {
                selectedButtonInt = BTN_LEVEL;
            }
            GUILayout.BeginHorizontal();
            
            GUILayout.Label(levelNames[currentLevel], "optionsToggle");
            GUI.SetNextControlName(buttonLabels[BTN_LEVEL]);
            if (GUILayout.Button(buttonLabels[BTN_LEVEL], GUILayout.MaxWidth(menuButtonWidth))) {
                onClick(BTN_LEVEL);
            } getButtonPos(BTN_LEVEL);
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            
            GUILayout.Label(difficultyNames[currentDifficulty], "optionsToggle");
            GUI.SetNextControlName(buttonLabels[BTN_DIFFICULTY]);
			if (GUILayout.Button(buttonLabels[BTN_DIFFICULTY], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_DIFFICULTY);
			} getButtonPos(BTN_DIFFICULTY);
			GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();

            GUILayout.Label(victoryNames[currentVictories], "optionsToggle");
            GUI.SetNextControlName(buttonLabels[BTN_VICTORIES]);
            if (GUILayout.Button(buttonLabels[BTN_VICTORIES], GUILayout.MaxWidth(menuButtonWidth)))
            {
                onClick(BTN_VICTORIES);
            } getButtonPos(BTN_VICTORIES);
            GUILayout.EndHorizontal();
            // START is centered; alignment is set back to MiddleRight afterwards because the
            // skin's style is shared.
            GUI.skin.button.alignment = TextAnchor.MiddleCenter;
            GUI.SetNextControlName(buttonLabels[BTN_CONFIRM]);
            if (GUILayout.Button(buttonLabels[BTN_CONFIRM], GUILayout.MaxWidth(menuRect.width))) {
                onClick(BTN_CONFIRM);
            }
            getButtonPos(BTN_CONFIRM);
            GUI.skin.button.alignment = TextAnchor.MiddleRight;
            // In landscape, tablets get a fixed three-row gap; other devices push the hint row to
            // the bottom.
            if (GUI_Service.isLandscape())
            {
                if (GUI_Service.isTablet()) {
                    float height = (UnityEngine.GUI.skin.button.fixedHeight + UnityEngine.GUI.skin.button.margin.top) * 3f;
                    GUILayout.Space(height);
                } else {
                    GUILayout.FlexibleSpace();
                }
            }

            addHint(true);

            if (InputManager.IsMouseActive())
            {
                buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
            }
            else
            {
                buttonAnimationUpdate(buttonDownTexture, BTN_NUM);
            }
            GUILayout.EndArea();
        }
        // Focusing by the name given in SetNextControlName makes the highlighted button follow
        // controller selection.
        if (selectedButtonInt >= 0 && selectedButtonInt < buttonLabels.Length) {
            GUI.FocusControl(buttonLabels[selectedButtonInt]);
        }
    }

    /// <summary>
    /// Only on Repaint, when layout rectangles are final.
    /// </summary>
    private void getButtonPos(int btn) {
        if (Event.current.type == EventType.Repaint) {
            buttonRect[btn] = GUILayoutUtility.GetLastRect();
        }
    }

    /// <summary>
    /// With a controller, only START plays the click animation; other buttons return true, so their
    /// action runs on the first repaint after the click.
    /// </summary>
    public override bool updateClickAnimation(ref Rect animRect, Rect actualRect) {
        if (InputManager.IsMouseActive() || selectedButtonInt == BTN_CONFIRM)
            return base.updateClickAnimation(ref animRect, actualRect);
        else
            return true;
    }
}
