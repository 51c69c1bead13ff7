/*
 * Draws the in-game pause menu as a column of up to three buttons: return to game, back to menu,
 * and restart, with restart shown only in single player. Awake reads the Multiplayer pref once and
 * hides the pause GUITexture on non-mobile platforms and on Ouya. It also binds each button index
 * to an action. The menu and restart actions call pauseScript.Unpause before leaving or resetting
 * the level.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowPauseMenu : BaseMenu
{
	public GUISkin mySkin;
	public PauseTime pauseScript;
	public LoadAndScore_mysql gameManager;
	public GUITexture pauseGuiTexture;
	/// <summary>
	/// BTN_RETURN keeps the default 0, and the indices follow the order of buttonLabels.
	/// </summary>
	private int BTN_RETURN;
	private int BTN_MENU;
	private int BTN_RESTART;
	private int BTN_NUM;
	private bool singleplayer;
	
	public ShowPauseMenu() : base()
	{
		BTN_MENU = 1;
		BTN_RESTART = 2;
		BTN_NUM = 3;
	}
	
	public virtual void Awake()
	{
		singleplayer = PlayerPrefs.GetInt("Multiplayer", 0) == 0;
		if (pauseGuiTexture != null && (!GUI_Service.isMobilePlatform() || GUI_Service.isOuya()))
		{
			pauseGuiTexture.enabled = false;
		}
		buttonLabels = (new string[]{GUI_Service.getString(GUI_Service.StringEnum.RETURN_TO_GAME), GUI_Service.getString(GUI_Service.StringEnum.BACK_TO_MENU), GUI_Service.getString(GUI_Service.StringEnum.RESTART)});
		clickAction = new Action[BTN_NUM];
		clickAction[BTN_RETURN] = delegate {
			PauseTime.TogglePause();
		};
		clickAction[BTN_MENU] = delegate {
			pauseScript.Unpause();
			// The pref is read again at click time, so the target menu scene follows its current
			// value rather than the singleplayer flag cached in Awake.
			if (PlayerPrefs.GetInt("Multiplayer", 0) == 0)
			{
				Application.LoadLevel("MENU_PLAY");
			}
			else
			{
				Application.LoadLevel("MENU_MULTI");
			}
		};
		clickAction[BTN_RESTART] = delegate {
			pauseScript.Unpause();
			gameManager.resetLevel();
		};
		lastTime = Time.realtimeSinceStartup;
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		// Rows sit at topmargin + k * (h + margin.top). With Screen.height 720, topmargin is 240;
		// with h 40 and a margin of 5, the restart row is at 240 + 2 * 45 = 330.
		int w = GUI_Service.getMenuButtonWidth() * 2;
		float h = GUI.skin.button.fixedHeight;
		int leftmargin = Screen.width / 2 - w / 2;
		int topmargin = Screen.height / 3;
		int rightmargin = Screen.width - leftmargin - w;
		int toprightmargin = leftmargin - rightmargin - GUI.skin.button.margin.top;
		GUI.SetNextControlName(buttonLabels[BTN_RETURN]);
		if (GUI.Button(new Rect(leftmargin, topmargin, w, h), buttonLabels[BTN_RETURN], "button_white"))
		{
			clickAction[BTN_RETURN]();
		}
		GUI.SetNextControlName(buttonLabels[BTN_MENU]);
		if (GUI.Button(new Rect(leftmargin, topmargin + h + GUI.skin.button.margin.top, w, h), buttonLabels[BTN_MENU], "button_white"))
		{
			clickAction[BTN_MENU]();
		}
		if (singleplayer)
		{
			GUI.SetNextControlName(buttonLabels[BTN_RESTART]);
			if (GUI.Button(new Rect(leftmargin, topmargin + 2 * h + 2 * GUI.skin.button.margin.top, w, h), buttonLabels[BTN_RESTART], "button_white"))
			{
				clickAction[BTN_RESTART]();
			}
		}
		GUI.FocusControl(buttonLabels[selectedButtonInt]);
		// In multiplayer only two buttons exist, so a selection on index 2 is pulled back to 1.
		// The clamp comes after FocusControl, so it takes effect on the next OnGUI call.
		if (!singleplayer && selectedButtonInt == 2)
		{
			selectedButtonInt = 1;
		}
	}
}
