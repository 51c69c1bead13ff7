/*
 * Builds the single-player level menu. Start reads the saved difficulty and the per-difficulty
 * score and completion values from PlayerPrefs, then wires each button index to a click delegate.
 * OnGUI redraws the level rows, the difficulty toggle and the selection animation on every GUI
 * event. The button constants index buttonRect, the click arrays, buttonLabels and the score
 * matrix columns alike, so they must stay aligned. The static currentDifficulty picks the matrix
 * row that addLevel reads. Level buttons store a level name under CurrentLevel and then load the
 * LOADING scene.
 */
using System;
using UnityEngine;

public class GUI_MenuPlay : GUI_MenuBase
{
    /// <summary>
    /// Indices 0 to 5 serve both as button slots and as score matrix columns, so the column order
    /// of scoreMatrix and completeMatrix must follow them.
    /// </summary>
    private const int BTN_COSENZ = 0;

    private const int BTN_CAVOUR = 1;

    private const int BTN_CAIROLI = 2;

    private const int BTN_CADORNA = 3;

    private const int BTN_MEMORIE = 4;

    private const int BTN_ENDLESS = 5;

    /// <summary>
    /// These reuse the values 0 to 2 and only index clickAction2, so they overlap the level indices
    /// used in clickAction1.
    /// </summary>
    private const int BTN_LVL6 = 0;

    private const int BTN_LVL7 = 1;

    private const int BTN_LVL8 = 2;

    private const int BTN_DIFFICULTY = 6;

    /// <summary>
    /// Size of every per-button array: six level buttons plus the difficulty toggle at index 6.
    /// </summary>
    private const int BTN_NUM = 7;

    public GUISkin guiSkin;

    public Texture voidTexture;

    public Texture completeTexture;

    public Texture bestTexture;

    public Texture lockTexture;

    public Texture2D lockedBackground;

    public Color lockedText;

    public Texture mouseOverTexture;

    public Texture buttonDownTexture;

    public Texture hintTexture;

    private string[][] buttonLabels;

    private bool bonusLevelUnlocked;

    /// <summary>
    /// Row index into the score matrices, kept between 0 and 2 by the click delegates; it is
    /// static, and Start overwrites it from PlayerPrefs.
    /// </summary>
    private static int currentDifficulty;

    /// <summary>
    /// Rows are difficulties 0 to 2, read from keys suffixed 1 to 3; columns follow the button
    /// constants, and a missing key reads as 0.
    /// </summary>
    private int[][] scoreMatrix;

    /// <summary>
    /// A value of 1 marks the level as completed at that difficulty; any other value leaves the
    /// empty icon.
    /// </summary>
    private int[][] completeMatrix;

    protected Action[] clickAction1;

    protected Action[] clickAction2;

    private string difficultyLabel;

    /// <summary>
    /// Button to return to when moving right off the difficulty toggle; it starts at the endless
    /// button.
    /// </summary>
    private int lastButton = BTN_ENDLESS;

    /// <summary>
    /// Indexed by currentDifficulty, so it needs an entry for each value from 0 to 2.
    /// </summary>
    private static string[] difficultyNames = new string[]
    {
        GUI_Service.getString (GUI_Service.StringEnum.DIFF_ADAGIO),
        GUI_Service.getString (GUI_Service.StringEnum.DIFF_ENERGICO),
        GUI_Service.getString (GUI_Service.StringEnum.DIFF_FURIOSO)
    };

    private void Start ()
    {
        this.currentPage = 0;
        base.PAGE_NUM = 1;
        this.backAction = delegate
        {
            Application.LoadLevel ("MAIN_MENU");
        };
        // Restores the saved difficulty and mirrors it into the Difficulty key, so that key
        // matches before any level loads.
        GUI_MenuPlay.currentDifficulty = PlayerPrefs.GetInt ("SingleDifficulty");
        PlayerPrefs.SetInt ("Difficulty", GUI_MenuPlay.currentDifficulty);
        // Starts the music only when it is stopped, so a track that is already playing is not
        // restarted.
        if (!Music_Script.Instance.audio.isPlaying)
        {
            Music_Script.Instance.audio.Play ();
        }
        InputManager.updateControllerList = true;
        this.buttonRect = new Rect[BTN_NUM];
        this.selectTextureWidht = new float[BTN_NUM];
        this.clickAction1 = new Action[BTN_NUM];
        this.clickAction2 = new Action[BTN_NUM];
        // Read only here; both the bonus label and the bonus button depend on it, so a change
        // shows only after the next Start.
        this.bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked ();
        this.clickAction1[BTN_COSENZ] = delegate
        {
            Music_Script.Instance.audio.Stop ();
            PlayerPrefs.SetString ("CurrentLevel", "COSENZ");
            Application.LoadLevel ("LOADING");
        };
        // A locked level opens the unlock screen instead of loading; while unlockGUI is set, OnGUI
        // draws only that screen.
        this.clickAction1[BTN_CAVOUR] = delegate
        {
            if (base.unlocked)
            {
                Music_Script.Instance.audio.Stop ();
                PlayerPrefs.SetString ("CurrentLevel", "CAVOUR");
                Application.LoadLevel ("LOADING");
            }
            else
            {
                this.unlockGUI = true;
            }
        };
        this.clickAction1[BTN_CAIROLI] = delegate
        {
            if (base.unlocked)
            {
                Music_Script.Instance.audio.Stop ();
                PlayerPrefs.SetString ("CurrentLevel", "CAIROLI");
                Application.LoadLevel ("LOADING");
            }
            else
            {
                this.unlockGUI = true;
            }
        };
        this.clickAction1[BTN_CADORNA] = delegate
        {
            if (base.unlocked)
            {
                Music_Script.Instance.audio.Stop ();
                PlayerPrefs.SetString ("CurrentLevel", "CADORNA");
                Application.LoadLevel ("LOADING");
            }
            else
            {
                this.unlockGUI = true;
            }
        };
        // Needs both the general unlock and the bonus unlock, with the bonus check skipped in the
        // editor; when unlocked but the bonus is locked, the click does nothing.
        this.clickAction1[BTN_MEMORIE] = delegate
        {
            if (base.unlocked)
            {
                if (this.bonusLevelUnlocked || Application.isEditor)
                {
                    Music_Script.Instance.audio.Stop ();
                    PlayerPrefs.SetString ("CurrentLevel", "BONUS");
                    Application.LoadLevel ("LOADING");
                }
            }
            else
            {
                this.unlockGUI = true;
            }
        };
        this.clickAction1[BTN_ENDLESS] = delegate
        {
            Music_Script.Instance.audio.Stop ();
            PlayerPrefs.SetString ("CurrentLevel", "RANDOM");
            Application.LoadLevel ("LOADING");
        };
        // While locked, reaching 2 opens the unlock screen and wraps to 0, so the cycle is 0, 1,
        // 0; unlocked, it is 0, 1, 2, 0. Example when locked at 1: it becomes 2, resets to 0, and
        // 0 is saved to both keys.
        this.clickAction1[BTN_DIFFICULTY] = delegate
        {
            GUI_MenuPlay.currentDifficulty++;
            if (!base.unlocked && GUI_MenuPlay.currentDifficulty == 2)
            {
                this.unlockGUI = true;
                GUI_MenuPlay.currentDifficulty = 0;
            }
            if (GUI_MenuPlay.currentDifficulty > 2)
            {
                GUI_MenuPlay.currentDifficulty = 0;
            }
            PlayerPrefs.SetInt ("SingleDifficulty", GUI_MenuPlay.currentDifficulty);
            PlayerPrefs.SetInt ("Difficulty", GUI_MenuPlay.currentDifficulty);
        };
        this.clickAction2[BTN_LVL6] = delegate
        {
        };
        this.clickAction2[BTN_LVL7] = delegate
        {
        };
        this.clickAction2[BTN_LVL8] = delegate
        {
        };
        // Unlike clickAction1[BTN_DIFFICULTY], this cycles through all three values without the lock check and
        // saves nothing.
        this.clickAction2[BTN_DIFFICULTY] = delegate
        {
            GUI_MenuPlay.currentDifficulty++;
            if (GUI_MenuPlay.currentDifficulty > 2)
            {
                GUI_MenuPlay.currentDifficulty = 0;
            }
        };
        // Loaded only in Start, so scores saved later appear only after the scene starts again.
        this.scoreMatrix = new int[][]
        {
            new int[] {
                PlayerPrefs.GetInt ("score1-1"),
                PlayerPrefs.GetInt ("score2-1"),
                PlayerPrefs.GetInt ("score3-1"),
                PlayerPrefs.GetInt ("score4-1"),
                PlayerPrefs.GetInt ("bonus-1"),
                PlayerPrefs.GetInt ("random-1")
			},
            new int[] {
                PlayerPrefs.GetInt ("score1-2"),
                PlayerPrefs.GetInt ("score2-2"),
                PlayerPrefs.GetInt ("score3-2"),
                PlayerPrefs.GetInt ("score4-2"),
                PlayerPrefs.GetInt ("bonus-2"),
                PlayerPrefs.GetInt ("random-2")
			},
            new int[] {
                PlayerPrefs.GetInt ("score1-3"),
                PlayerPrefs.GetInt ("score2-3"),
                PlayerPrefs.GetInt ("score3-3"),
                PlayerPrefs.GetInt ("score4-3"),
                PlayerPrefs.GetInt ("bonus-3"),
                PlayerPrefs.GetInt ("random-3")
			}
        };
        this.completeMatrix = new int[][]
        {
            new int[] {
                PlayerPrefs.GetInt ("complete1-1"),
                PlayerPrefs.GetInt ("complete2-1"),
                PlayerPrefs.GetInt ("complete3-1"),
                PlayerPrefs.GetInt ("complete4-1"),
                PlayerPrefs.GetInt ("completeBonus-1"),
                PlayerPrefs.GetInt ("completeRandom-1")
			},
            new int[] {
                PlayerPrefs.GetInt ("complete1-2"),
                PlayerPrefs.GetInt ("complete2-2"),
                PlayerPrefs.GetInt ("complete3-2"),
                PlayerPrefs.GetInt ("complete4-2"),
                PlayerPrefs.GetInt ("completeBonus-2"),
                PlayerPrefs.GetInt ("completeRandom-2")
			},
            new int[] {
                PlayerPrefs.GetInt ("complete1-3"),
                PlayerPrefs.GetInt ("complete2-3"),
                PlayerPrefs.GetInt ("complete3-3"),
                PlayerPrefs.GetInt ("complete4-3"),
                PlayerPrefs.GetInt ("completeBonus-3"),
                PlayerPrefs.GetInt ("completeRandom-3")
			}
        };
        this.difficultyLabel = GUI_Service.getString (GUI_Service.StringEnum.DIFFICULTY_COLON);
        // There is one page because PAGE_NUM is 1; each label also serves as the control name that
        // OnGUI focuses.
        this.buttonLabels = new string[base.PAGE_NUM][];
        this.buttonLabels[0] = new string[]
        {
            GUI_Service.getString (GUI_Service.StringEnum.COSENZ),
            GUI_Service.getString (GUI_Service.StringEnum.CAVOUR),
            GUI_Service.getString (GUI_Service.StringEnum.CAIROLI),
            GUI_Service.getString (GUI_Service.StringEnum.CADORNA),
            this.bonusLevelUnlocked ? GUI_Service.getString (GUI_Service.StringEnum.MEMORIE) : GUI_Service.getString (GUI_Service.StringEnum.QUESTION_MARKS),
            GUI_Service.getString (GUI_Service.StringEnum.ENDLESS),
            this.difficultyLabel
        };
        // Marks the session as single player.
        PlayerPrefs.SetInt ("Multiplayer", 0);
        // Lets the base menu route directional input through CustomMoveSelection.
        base.customSelection = new GUI_MenuBase.MoveSelectionDelegate (CustomMoveSelection);
    }

    /// <summary>
    /// Links the endless button and the difficulty toggle sideways. Left from endless jumps to the
    /// toggle and remembers the origin; right from the toggle goes back there. Up and down are not
    /// handled here.
    /// </summary>
    public void CustomMoveSelection (bool up, bool down, bool left, bool right)
    {
        if (left && this.selectedButtonInt == BTN_ENDLESS)
        {
            this.lastButton = this.selectedButtonInt;
            this.selectedButtonInt = BTN_DIFFICULTY;
        }
        else if (right && this.selectedButtonInt == BTN_DIFFICULTY)
        {
            this.selectedButtonInt = this.lastButton;
        }
    }

    /// <summary>
    /// Runs for every GUI event, so the layout and repaint passes both rebuild the whole menu;
    /// while unlockGUI is set, only the unlock screen is drawn.
    /// </summary>
    private void OnGUI ()
    {
        GUI.skin = this.guiSkin;
        this.menuButtonWidth = GUI_Service.getMenuButtonWidth ();
        if (this.unlockGUI)
        {
            base.showUnlockGUI ();
            return;
        }
        GUILayout.BeginArea (GUI_Service.getMenuRect ());
        GUILayout.BeginHorizontal (new GUILayoutOption[0]);
        GUILayout.Label (GUI_Service.getString (GUI_Service.StringEnum.PLAY), "newscore", new GUILayoutOption[0]);
        GUILayout.EndHorizontal ();
        if (this.currentPage == 0)
        {
            // Points base.onClick at the single-player action set on every pass.
            this.clickAction = this.clickAction1;
            this.addLevel (BTN_COSENZ, this.buttonLabels[this.currentPage][BTN_COSENZ], false);
            // GUI.skin.button is a shared style object. Its normal background and text color are
            // saved here, changed in place for the locked buttons below, and then restored.
            GUIStyle buttonStyle = GUI.skin.button;
            Texture2D background = buttonStyle.normal.background;
            Color textColor = buttonStyle.normal.textColor;
            if (!base.unlocked)
            {
                buttonStyle.normal.background = this.lockedBackground;
                buttonStyle.normal.textColor = this.lockedText;
            }
            this.addLevel (BTN_CAVOUR, this.buttonLabels[this.currentPage][BTN_CAVOUR], !base.unlocked);
            this.addLevel (BTN_CAIROLI, this.buttonLabels[this.currentPage][BTN_CAIROLI], !base.unlocked);
            this.addLevel (BTN_CADORNA, this.buttonLabels[this.currentPage][BTN_CADORNA], !base.unlocked);
            // The bonus button gets the locked look whenever the bonus alone is locked, even when
            // the other levels are unlocked.
            if (!this.bonusLevelUnlocked)
            {
                buttonStyle.normal.background = this.lockedBackground;
                buttonStyle.normal.textColor = this.lockedText;
            }
            this.addLevel (BTN_MEMORIE, this.buttonLabels[this.currentPage][BTN_MEMORIE], !base.unlocked);
            // Restores the saved look if either change above was made, so the endless button and
            // later controls draw normally.
            if (!base.unlocked || !this.bonusLevelUnlocked)
            {
                buttonStyle.normal.background = background;
                buttonStyle.normal.textColor = textColor;
            }
            this.addLevel (BTN_ENDLESS, this.buttonLabels[this.currentPage][BTN_ENDLESS], false);
        }
        // On landscape phones, the flexible space pushes the difficulty toggle to the bottom of
        // the area.
        if (GUI_Service.isLandscape () && !GUI_Service.isTablet ())
        {
            GUILayout.FlexibleSpace ();
        }
        string colorOpen = string.Empty;
        string colorClose = string.Empty;
        // The difficulty name is tinted only while the toggle is not selected.
        if (this.selectedButtonInt != BTN_DIFFICULTY)
        {
            colorOpen = "<color=#FF3399ff>";
            colorClose = "</color>";
        }
        // Example: at difficulty 1 with the toggle not selected, the text is the label, a space,
        // then the second name wrapped in the color tags.
        string difficultyText = this.difficultyLabel + ' ' + colorOpen + GUI_MenuPlay.difficultyNames[GUI_MenuPlay.currentDifficulty] + colorClose;
        // This control name equals buttonLabels[0][6], so the focus call at the end can select
        // this button.
        GUI.SetNextControlName (this.difficultyLabel);
        if (GUILayout.Button (difficultyText, "button_transp", new GUILayoutOption[0]))
        {
            base.onClick (BTN_DIFFICULTY);
        }
        this.getButtonPos (BTN_DIFFICULTY);
        GUI_Service.debugText = string.Empty + GUI_MenuPlay.currentDifficulty;
        base.addHint (true, true);
        // With mouse input the animation uses the hover texture; with other input it uses the
        // pressed texture.
        if (InputManager.IsMouseActive ())
        {
            base.buttonAnimationUpdate (this.mouseOverTexture, BTN_NUM);
        }
        else
        {
            base.buttonAnimationUpdate (this.buttonDownTexture, BTN_NUM);
        }
        GUILayout.EndArea ();
        // A value of -1 means nothing is selected; otherwise focus goes to the control named after
        // the selected label.
        if (this.selectedButtonInt != -1)
            GUI.FocusControl (this.buttonLabels[this.currentPage][this.selectedButtonInt]);
    }

    /// <summary>
    /// Draws one row: a five-digit score with a status icon at its right end, then the level
    /// button, plus a lock icon over the button when locked is true.
    /// </summary>
    private void addLevel (int lvlNum, string levelName, bool locked = false)
    {
        GUILayout.BeginHorizontal (new GUILayoutOption[0]);
        int score = this.scoreMatrix[GUI_MenuPlay.currentDifficulty][lvlNum];
        int complete = this.completeMatrix[GUI_MenuPlay.currentDifficulty][lvlNum];
        // Pads the score to five digits, so 42 shows as 00042, while larger values keep all their
        // digits.
        GUILayout.Label (score.ToString ("00000"), new GUILayoutOption[0]);
        Rect lastRect = GUILayoutUtility.GetLastRect ();
        Texture image = this.voidTexture;
        // A completed level gets the complete icon below 10000 points and the best icon from
        // 10000; the endless row needs 20000. Example: endless at 15000 first picks best, then
        // falls back to complete.
        if (complete == 1)
        {
            if (score < 10000)
            {
                image = this.completeTexture;
            }
            else
            {
                image = this.bestTexture;
            }
            if (lvlNum == BTN_ENDLESS && score < 20000)
            {
                image = this.completeTexture;
            }
        }
        // Makes a square at the label's right end, inset by the padding on every side. Example: x
        // 10, width 100, height 40 gives x 74, y plus 4, and a 32 by 32 icon.
        lastRect.x = lastRect.xMax - lastRect.height;
        lastRect.width = lastRect.height;
        int padding = 4;
        lastRect.x += padding;
        lastRect.width -= padding * 2;
        lastRect.y += padding;
        lastRect.height -= padding * 2;
        GUI.DrawTexture (lastRect, image);
        GUI.SetNextControlName (levelName);
        if (GUILayout.Button (levelName, new GUILayoutOption[]
		{
			GUILayout.MaxWidth (this.menuButtonWidth)
		}))
        {
            base.onClick (lvlNum);
        }
        this.getButtonPos (lvlNum);
        if (locked)
        {
            // Uses the rect stored on the last repaint, so the 32 by 32 lock sits at the button's
            // top-left corner.
            Rect position = new Rect (this.buttonRect[lvlNum].x, this.buttonRect[lvlNum].y, 32f, 32f);
            GUI.DrawTexture (position, this.lockTexture);
        }
        GUILayout.EndHorizontal ();
    }

    /// <summary>
    /// Records the last control's rect only on repaint, when the layout rect is final; other events
    /// keep the stored value.
    /// </summary>
    private void getButtonPos (int btn)
    {
        if (Event.current.type == EventType.Repaint)
        {
            this.buttonRect[btn] = GUILayoutUtility.GetLastRect ();
        }
    }
}
