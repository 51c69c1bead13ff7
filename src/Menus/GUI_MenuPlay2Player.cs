/*
 * Builds the two-player level menu. Start sets a fixed starting difficulty, flags multiplayer,
 * wires each button index to a delegate and loads score and completion values per difficulty.
 * OnGUI redraws four level rows, the difficulty toggle and the back button on every GUI event.
 * addLevel reads the matrix row picked by the static currentDifficulty. The button constants index
 * buttonRect, clickAction, buttonLabels and the matrix columns together.
 */
using System;
using UnityEngine;

public class GUI_MenuPlay2Player : GUI_MenuBase
{
    /// <summary>
    /// Indices 0 to 3 are both button slots and score matrix columns.
    /// </summary>
    private const int BTN_2PLAYER_1 = 0;

    private const int BTN_2PLAYER_2 = 1;

    private const int BTN_2PLAYER_3 = 2;

    private const int BTN_2PLAYER_4 = 3;

    private const int BTN_BACK = 4;

    private const int BTN_DIFFICULTY = 5;

    /// <summary>
    /// Size of every per-button array: four levels, the back button and the difficulty toggle.
    /// </summary>
    private const int BTN_NUM = 6;

    public GUISkin guiSkin;

    public Texture voidTexture;

    public Texture completeTexture;

    public Texture bestTexture;

    public Texture mouseOverTexture;

    public Texture buttonDownTexture;

    /// <summary>
    /// Row index from 0 to 2 into the matrices; unlike the single-player menu, it is never read
    /// from or saved to PlayerPrefs.
    /// </summary>
    private static int currentDifficulty;

    private int[][] scoreMatrix;

    private int[][] completeMatrix;

    private string[] buttonLabels;

    private string difficultyLabel;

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
        this.buttonRect = new Rect[BTN_NUM];
        this.selectTextureWidht = new float[BTN_NUM];
        this.clickAction = new Action[BTN_NUM];
        // Each Start resets the difficulty to the middle value, 1.
        GUI_MenuPlay2Player.currentDifficulty = 1;
        // Flags the session as multiplayer before any level loads.
        PlayerPrefs.SetInt ("Multiplayer", 1);
        this.clickAction[BTN_2PLAYER_1] = delegate
        {
            Music_Script.Instance.audio.Stop ();
            PlayerPrefs.SetString ("CurrentLevel", "2PLAYER");
            Application.LoadLevel ("LOADING");
        };
        this.clickAction[BTN_2PLAYER_2] = delegate
        {
            Music_Script.Instance.audio.Stop ();
            PlayerPrefs.SetString ("CurrentLevel", "2PLAYER2");
            Application.LoadLevel ("LOADING");
        };
        this.clickAction[BTN_2PLAYER_3] = delegate
        {
            Music_Script.Instance.audio.Stop ();
            PlayerPrefs.SetString ("CurrentLevel", "2PLAYER3");
            Application.LoadLevel ("LOADING");
        };
        this.clickAction[BTN_2PLAYER_4] = delegate
        {
            Music_Script.Instance.audio.Stop ();
            PlayerPrefs.SetString ("CurrentLevel", "2PLAYER4");
            Application.LoadLevel ("LOADING");
        };
        // Cycles 0, 1, 2, 0 with no lock check.
        this.clickAction[BTN_DIFFICULTY] = delegate
        {
            GUI_MenuPlay2Player.currentDifficulty++;
            if (GUI_MenuPlay2Player.currentDifficulty > 2)
            {
                GUI_MenuPlay2Player.currentDifficulty = 0;
            }
        };
        this.clickAction[BTN_BACK] = delegate
        {
            Application.LoadLevel ("MAIN_MENU");
        };
        this.difficultyLabel = GUI_Service.getString (GUI_Service.StringEnum.DIFFICULTY_COLON);
        // Labels double as control names, so index 4 must be the back label and index 5
        // difficultyLabel for the focus call in OnGUI to work.
        this.buttonLabels = new string[]
        {
            GUI_Service.getString (GUI_Service.StringEnum.TWO_PLAYER1),
            GUI_Service.getString (GUI_Service.StringEnum.TWO_PLAYER2),
            GUI_Service.getString (GUI_Service.StringEnum.TWO_PLAYER3),
            GUI_Service.getString (GUI_Service.StringEnum.TWO_PLAYER4),
            GUI_Service.getString (GUI_Service.StringEnum.BACK),
            this.difficultyLabel
        };
        // Rows are difficulties 0 to 2, read from keys suffixed 1 to 3; a missing key reads as 0,
        // which shows as 00000 with the empty icon.
        this.scoreMatrix = new int[][]
        {
            new int[] {
                PlayerPrefs.GetInt ("score-2player1-1"),
                PlayerPrefs.GetInt ("score-2player2-1"),
                PlayerPrefs.GetInt ("score-2player3-1"),
                PlayerPrefs.GetInt ("score-2player4-1")
			},
            new int[] {
                PlayerPrefs.GetInt ("score-2player1-2"),
                PlayerPrefs.GetInt ("score-2player2-2"),
                PlayerPrefs.GetInt ("score-2player3-2"),
                PlayerPrefs.GetInt ("score-2player4-2")
			},
            new int[] {
                PlayerPrefs.GetInt ("score-2player1-3"),
                PlayerPrefs.GetInt ("score-2player2-3"),
                PlayerPrefs.GetInt ("score-2player3-3"),
                PlayerPrefs.GetInt ("score-2player4-3")
			}
        };
        this.completeMatrix = new int[][]
        {
            new int[] {
                PlayerPrefs.GetInt ("complete-2player1-1"),
                PlayerPrefs.GetInt ("complete-2player2-1"),
                PlayerPrefs.GetInt ("complete-2player3-1"),
                PlayerPrefs.GetInt ("complete-2player4-1")
			},
            new int[] {
                PlayerPrefs.GetInt ("complete-2player1-2"),
                PlayerPrefs.GetInt ("complete-2player2-2"),
                PlayerPrefs.GetInt ("complete-2player3-2"),
                PlayerPrefs.GetInt ("complete-2player4-2")
			},
            new int[] {
                PlayerPrefs.GetInt ("complete-2player1-3"),
                PlayerPrefs.GetInt ("complete-2player2-3"),
                PlayerPrefs.GetInt ("complete-2player3-3"),
                PlayerPrefs.GetInt ("complete-2player4-3")
			}
        };
        // Lets the base menu route directional input through CustomMoveSelection.
        base.customSelection = new GUI_MenuBase.MoveSelectionDelegate (CustomMoveSelection);
    }

    /// <summary>
    /// Back and the difficulty toggle sit at adjacent indices 4 and 5, so left from back steps to
    /// the toggle and right from the toggle steps back.
    /// </summary>
    public void CustomMoveSelection (bool up, bool down, bool left, bool right)
    {
        if (left && this.selectedButtonInt == BTN_BACK)
        {
            this.selectedButtonInt++;
        }
        else if (right && this.selectedButtonInt == BTN_DIFFICULTY)
        {
            this.selectedButtonInt--;
        }
    }

    private void OnGUI ()
    {
        GUI.skin = this.guiSkin;
        this.menuButtonWidth = GUI_Service.getMenuButtonWidth ();
        GUILayout.BeginArea (GUI_Service.getMenuRect ());
        GUILayout.BeginHorizontal (new GUILayoutOption[0]);
        GUILayout.Label (GUI_Service.getString (GUI_Service.StringEnum.TWO_PLAYER), "newscore", new GUILayoutOption[0]);
        GUILayout.EndHorizontal ();
        if (this.currentPage == 0)
        {
            this.addLevel (BTN_2PLAYER_1, this.buttonLabels[BTN_2PLAYER_1]);
            this.addLevel (BTN_2PLAYER_2, this.buttonLabels[BTN_2PLAYER_2]);
            this.addLevel (BTN_2PLAYER_3, this.buttonLabels[BTN_2PLAYER_3]);
            this.addLevel (BTN_2PLAYER_4, this.buttonLabels[BTN_2PLAYER_4]);
        }
        // In landscape, a horizontal group opens before the toggle so it shares a row with back.
        // In portrait the group opens after the toggle, putting back on its own row. The single
        // EndHorizontal below closes whichever group was opened.
        if (GUI_Service.isLandscape ())
        {
            if (!GUI_Service.isTablet ())
            {
                GUILayout.FlexibleSpace ();
            }
            GUILayout.BeginHorizontal (new GUILayoutOption[0]);
        }
        string difficultyText = this.difficultyLabel + ' ' + GUI_MenuPlay2Player.difficultyNames[GUI_MenuPlay2Player.currentDifficulty];
        GUI.SetNextControlName (this.difficultyLabel);
        if (GUILayout.Button (difficultyText, "button_transp", new GUILayoutOption[0]))
        {
            base.onClick (BTN_DIFFICULTY);
        }
        this.getButtonPos (BTN_DIFFICULTY);
        GUI_Service.debugText = string.Empty + GUI_MenuPlay2Player.currentDifficulty;
        // Back stretches to full width in portrait; in landscape it follows a margin and is capped
        // at the menu button width.
        GUILayoutOption backButtonOption = GUILayout.ExpandWidth (true);
        if (GUI_Service.isLandscape ())
        {
            GUILayout.Space (GUI_Service.margin);
            backButtonOption = GUILayout.MaxWidth (this.menuButtonWidth);
        }
        else
        {
            GUILayout.BeginHorizontal (new GUILayoutOption[0]);
        }
        GUI.SetNextControlName (this.buttonLabels[BTN_BACK]);
        if (GUILayout.Button (new GUIContent (GUI_Service.getString (GUI_Service.StringEnum.BACK)), "button_back", new GUILayoutOption[]
		{
			backButtonOption
		}))
        {
            base.onClick (BTN_BACK);
        }
        this.getButtonPos (BTN_BACK);
        GUILayout.EndHorizontal ();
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
        // A value of -1 means no selection; otherwise the label at the selected index is the
        // control name to focus.
        if (this.selectedButtonInt != -1)
            GUI.FocusControl (this.buttonLabels[this.selectedButtonInt]);
    }

    /// <summary>
    /// Uses the same row layout as the single-player menu, without a lock icon or a separate
    /// endless threshold.
    /// </summary>
    private void addLevel (int lvlNum, string levelName)
    {
        GUILayout.BeginHorizontal (new GUILayoutOption[0]);
        int score = this.scoreMatrix[GUI_MenuPlay2Player.currentDifficulty][lvlNum];
        int complete = this.completeMatrix[GUI_MenuPlay2Player.currentDifficulty][lvlNum];
        GUILayout.Label (score.ToString ("00000"), new GUILayoutOption[0]);
        Rect lastRect = GUILayoutUtility.GetLastRect ();
        Texture image = this.voidTexture;
        // Completion with 10000 points or more shows the best icon; less shows the complete icon.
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
        }
        lastRect.x = lastRect.xMax - lastRect.height;
        lastRect.width = lastRect.height;
        // The inset is twice that of the single-player rows, so a label 40 high gives a 24 by 24
        // icon.
        int padding = 8;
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
        GUILayout.EndHorizontal ();
    }

    /// <summary>
    /// Captures the rect only on repaint, when the layout rect is final.
    /// </summary>
    private void getButtonPos (int btn)
    {
        if (Event.current.type == EventType.Repaint)
        {
            this.buttonRect[btn] = GUILayoutUtility.GetLastRect ();
        }
    }
}
