/*
 * Shows the end-of-run stats panel: speed, distance, a bonus row (left out when the CurrentLevel
 * pref is "RANDOM"), gold and score, stacked in rows centred on the screen. OnEnable turns the
 * static run values into text, so the panel shows the figures from the moment it is enabled rather
 * than live ones. While endLevel is set, the panel adds Menu and Restart buttons and lets the base
 * menu's Update run. Otherwise it draws a retry hint that depends on the platform. Awake must run
 * before OnGUI, because it builds the labels and actions that the buttons index.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowEndGameHUD : BaseMenu
{
	public GUISkin mySkin;
	public bool endLevel;
	public LoadAndScore_mysql gameManager;
	public Texture restartButton;
	/// <summary>
	/// These localized strings are filled in Start and joined to the values in OnGUI; they stay
	/// null until Start has run.
	/// </summary>
	private object METERS_PER_SECOND_ABBR;
	private object METERS_ABBR;
	private object DOTS;
	private object GOLD;
	private object POINTS_ABBR;
	private object TAP_ANYWHERE_TO_RETRY;
	private object PRESS_O_TO_RETRY;
	private object PRESS_R_TO_RETRY;
	/// <summary>
	/// BTN_MENU is never assigned, so it keeps the default 0. The button indices also serve as
	/// positions in buttonLabels and clickAction.
	/// </summary>
	private int BTN_MENU;
	private int BTN_RESTART;
	private int BTN_NUM;
	private string currentLevel;
	private string speed;
	private string dist;
	private string bonus;
	private string gold;
	private string score;
	
	public ShowEndGameHUD() : base()
	{
		BTN_RESTART = 1;
		BTN_NUM = 2;
		currentLevel = string.Empty;
		speed = string.Empty;
		dist = string.Empty;
		bonus = string.Empty;
		gold = string.Empty;
		score = string.Empty;
	}
	
	public virtual void Awake()
	{
		currentLevel = PlayerPrefs.GetString("CurrentLevel");
		// Order matters: index 0 is the menu label and index 1 is restart, matching BTN_MENU and
		// BTN_RESTART. The labels also serve as control names for focus.
		buttonLabels = (new string[]{GUI_Service.getString(GUI_Service.StringEnum.BACK_TO_MENU), GUI_Service.getString(GUI_Service.StringEnum.RESTART)});
		clickAction = new Action[BTN_NUM];
		clickAction[BTN_MENU] = delegate {
			Application.LoadLevel("MENU_PLAY");
		};
		clickAction[BTN_RESTART] = delegate {
			gameManager.resetLevel();
		};
		lastTime = Time.realtimeSinceStartup;
	}
	
	public virtual void Start()
	{
		METERS_PER_SECOND_ABBR = GUI_Service.getString(GUI_Service.StringEnum.METERS_PER_SECOND_ABBR);
		METERS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.METERS_ABBR);
		DOTS = GUI_Service.getString(GUI_Service.StringEnum.DOTS);
		GOLD = GUI_Service.getString(GUI_Service.StringEnum.GOLD);
		POINTS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.POINTS_ABBR);
		TAP_ANYWHERE_TO_RETRY = GUI_Service.getString(GUI_Service.StringEnum.TAP_ANYWHERE_TO_RETRY);
		PRESS_O_TO_RETRY = GUI_Service.getString(GUI_Service.StringEnum.PRESS_O_TO_RETRY);
		PRESS_R_TO_RETRY = GUI_Service.getString(GUI_Service.StringEnum.PRESS_R_TO_RETRY);
	}
	
	public virtual void Update()
	{
		// While paused, base.Update is skipped, and it is also skipped until endLevel is set.
		if (PauseTime.paused)
		{
			return;
		}
		if (endLevel)
		{
			base.Update();
		}
	}
	
	public virtual void OnEnable()
	{
		// Each time the panel is shown, the selection goes back to the first button, which is the
		// menu button.
		selectedButtonInt = 0;
		// Speed and distance keep one decimal (123.456 becomes "123.5"), bonus is rounded to a
		// whole number, and gold and score use the default format.
		speed = Valori.velocita.ToString("0.0");
		dist = Valori.distanza.ToString("0.0");
		bonus = LoadAndScore_mysql.bonus.ToString("0");
		gold = SonicBoom.gold.ToString(string.Empty);
		score = LoadAndScore_mysql.punteggio.ToString(string.Empty);
	}
	
	public virtual void OnGUI()
	{
		if (PauseTime.paused)
		{
			return;
		}
		GUI.skin = mySkin;
		// Rows are stacked at MARGIN_TOP + row * (h + MARGIN_TOP_BOTTOM). With Screen.height 720
		// in landscape, MARGIN_TOP is 120 and MARGIN_TOP_BOTTOM is 9, because Screen.height / 80
		// divides integers before widening to float. With h = 40, the third row (row 2) sits at
		// 120 + 2 * 49 = 218.
		float w = GUI_Service.getMenuButtonWidth() * 1.5f;
		float h = GUI.skin.button.fixedHeight;
		float MARGIN_LEFT = Screen.width / 2 - w / 2;
		int MARGIN_TOP = !GUI_Service.isLandscape() ? Screen.height / 4 : Screen.height / 6;
		float MARGIN_TOP_BOTTOM = Screen.height / 80;
		int row = 0;
		// The stats rows are drawn as buttons in the "newscore" style, but their click results are
		// ignored, so they act only as labels.
		GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP, w, h), speed + " " + METERS_PER_SECOND_ABBR, "newscore");
		row++;
		GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), dist + " " + METERS_ABBR, "newscore");
		// Skipping this row also moves the gold and score rows up, since row only grows for rows
		// that are drawn.
		if (currentLevel != "RANDOM")
		{
			row++;
			GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), bonus + " " + DOTS, "newscore");
		}
		row++;
		GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), gold + " " + GOLD, "newscore");
		row++;
		GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), score + " " + POINTS_ABBR, "newscore");
		if (endLevel)
		{
			row++;
			GUI.SetNextControlName(buttonLabels[BTN_MENU]);
			if (GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), buttonLabels[BTN_MENU], "button_white"))
			{
				clickAction[BTN_MENU]();
			}
			row++;
			GUI.SetNextControlName(buttonLabels[BTN_RESTART]);
			if (GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), buttonLabels[BTN_RESTART], "button_white"))
			{
				clickAction[BTN_RESTART]();
			}
			// Focus goes to the control whose name equals the label at selectedButtonInt, so the
			// names set above must stay in step with buttonLabels.
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
		}
		else
		{
			if (GUI_Service.isOuya())
			{
				row++;
				GUI.Button(new Rect(MARGIN_LEFT + 50, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w / 8, h), restartButton, "back_label");
				GUI.Button(new Rect(MARGIN_LEFT + h / 4, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM + 10, w, h), GUI_Service.getString(GUI_Service.StringEnum.PRESS_O_TO_RETRY), "button3");
			}
			else
			{
				if (GUI_Service.isMobilePlatform())
				{
					row++;
					// Mobile platforms show a tap hint and other platforms a key hint; both rows
					// are text only and ignore clicks.
					GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), string.Empty + TAP_ANYWHERE_TO_RETRY, "button3");
				}
				else
				{
					row++;
					GUI.Button(new Rect(MARGIN_LEFT, MARGIN_TOP + row * h + row * MARGIN_TOP_BOTTOM, w, h), string.Empty + PRESS_R_TO_RETRY, "button3");
				}
			}
		}
	}
}
