/*
 * Builds the main menu: an instructions panel with the credits button on one side, and on the
 * other a column of play, multiplayer, records, tutorial, options and buy-now buttons. Start seeds
 * missing option keys and starts the music. It also fills clickAction and buttonLabels in the
 * order of the BTN_ constants, so one index means the same button in both. Each OnGUI pass draws
 * the buttons, records their screen rects on repaint through getButtonPos, animates the selection
 * and focuses the selected button by its label. CustomMoveSelection lets left and right input
 * reach the credits button, which sits outside the main column.
 */
using UnityEngine;
using System;

public class GUI_MainMenu : GUI_MenuBase
{
	private const int BTN_PLAY = 0;
	private const int BTN_2PLAYER = 1;
	private const int BTN_RECORDS = 2;
	private const int BTN_TUTORIAL = 3;
	private const int BTN_OPTIONS = 4;
	private const int BTN_BUYNOW = 5;
	private const int BTN_CREDITS = 6;
	private const int BTN_NUM = 7;
	
	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public Texture buttonDownTexture;
	public Texture hintTexture;
		
		public Texture jumpButton;
		public Texture restartButton;
	
	private string[] buttonLabels;
    /// <summary>
    /// Where a right move from credits returns to; it starts as the buy-now button.
    /// </summary>
    private int lastButton = BTN_BUYNOW;
	
	/// <summary>
	/// Each key is written back with its stored value, or with the default when it is absent. After
	/// the first run every key exists, and earlier choices are kept.
	/// </summary>
	private void SetDefaultOptions()
	{
		//Sets the inital option values
		PlayerPrefs.SetInt("SingleDifficulty",	PlayerPrefs.GetInt("SingleDifficulty", 1));
		PlayerPrefs.SetInt("MultiDifficulty",	PlayerPrefs.GetInt("MultiDifficulty", 1));
		PlayerPrefs.SetInt("Difficulty",	PlayerPrefs.GetInt("Difficulty", 1));
		PlayerPrefs.SetInt("Controls",		PlayerPrefs.GetInt("Controls", 0));
		PlayerPrefs.SetInt("Quality",		PlayerPrefs.GetInt("Quality", 0));
		PlayerPrefs.SetInt("Hands", 		PlayerPrefs.GetInt("Hands", 0));
		PlayerPrefs.SetInt("Skin",			PlayerPrefs.GetInt("Skin", 0));
		PlayerPrefs.SetInt("CameraDist",	PlayerPrefs.GetInt("CameraDist", 40));
		PlayerPrefs.SetInt("Language",	PlayerPrefs.GetInt("Language", 10));
		PlayerPrefs.SetFloat("MusicVolume",	PlayerPrefs.GetFloat("MusicVolume", 1.0f));
		PlayerPrefs.SetFloat("SfxVolume",	PlayerPrefs.GetFloat("SfxVolume", 1.0f));
	}

	void Start()
	{
		// Sized to BTN_NUM so every BTN_ index is valid in both arrays.
		selectTextureWidht = new float[(BTN_NUM)];
		buttonRect = new Rect[(BTN_NUM)];
		for(int i=0; i < BTN_NUM; i++)
		{
			selectTextureWidht[i] = 0;
		}
		
		SetDefaultOptions();
		
		//Automatically start playing if the audio is not running
		if(!Music_Script.Instance.audio.isPlaying)
			Music_Script.Instance.audio.Play();
		
		//Let the InputManager know that we want to refresh the controllers found after coming back from the game
		InputManager.updateControllerList = true;
		
		// The order must match the BTN_ constants, because clickAction is indexed by them.
		System.Action[] aConnectionClick = 
		{
			new System.Action(() => {   Application.LoadLevel("MENU_PLAY");                                                                                    }),
			new System.Action(() => {   Application.LoadLevel("MENU_MULTI"); }),
			new System.Action(() => {   Application.LoadLevel("MENU_RECORDS");    }),
			new System.Action(() => {   Music_Script.Instance.audio.Stop(); 
                // The music stops before the tutorial goes through the loading scene.
                PlayerPrefs.SetString("CurrentLevel", "TUTORIAL"); Application.LoadLevel("LOADING");    }),
			
			new System.Action(() => {   Application.LoadLevel("MENU_OPTIONS");  }),
			new System.Action(() => { if(!unlocked) { unlockGUI = true; } else
                    {if(Screen.fullScreen) {Screen.fullScreen = false;} Application.OpenURL(Notification.notificationLink);   }        }),
			new System.Action(() => {   Application.LoadLevel("MENU_CREDITS");  })
			
		};
		// While locked, the buy-now entry only raises unlockGUI. Once unlocked, it leaves
		// fullscreen before opening the notification link.
		clickAction = aConnectionClick;
		buttonLabels = new string[BTN_NUM] { GUI_Service.getString(GUI_Service.StringEnum.PLAY), 
		GUI_Service.getString(GUI_Service.StringEnum.MULTIPLAYER),
		GUI_Service.getString(GUI_Service.StringEnum.RECORDS), 
		GUI_Service.getString(GUI_Service.StringEnum.TUTORIAL),
		GUI_Service.getString(GUI_Service.StringEnum.OPTIONS),
		GUI_Service.getString(GUI_Service.StringEnum.BUYNOW),
		GUI_Service.getString(GUI_Service.StringEnum.CREDITS)};
        
        //To work properly in the main menu the mouse won't work horizontally, thus 
        //it's not possible to select the credit link in the bottom left
        customSelection = CustomMoveSelection;
	}
	
	public void CustomMoveSelection(bool up, bool down, bool left, bool right)
	{
	    // A left move from buy-now jumps to credits and remembers the button it came from; a right
	    // move from credits goes back there. All other moves are left alone.
	    if(left && selectedButtonInt == BTN_BUYNOW)
	    {
	        lastButton = selectedButtonInt;
	        selectedButtonInt = BTN_CREDITS;
	    }
	        
	    else if(right && selectedButtonInt == BTN_CREDITS)
	        selectedButtonInt = lastButton; 
	}
	
	void OnGUI()
	{
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int margin = GUI.skin.button.margin.top;
		// Height of the buy-now button: two button heights plus one margin. A fixedHeight of 50
		// and a margin of 10 give 110.
		int bottomHeight = ((int)GUI.skin.button.fixedHeight * 2) + margin;
		int menuWidth = GUI_Service.getMenuWidth();
		
		// While the unlock screen is shown, no other part of the menu is drawn that frame.
		if(unlockGUI)
		{
			showUnlockGUI();
			return;
		}
		
		// The instructions box takes the width left beside the button column. Its height is six
		// button steps minus the last margin: (50+10)*6-10 = 350.
		int boxWidth = menuWidth - menuButtonWidth - margin;
		int boxHeight = ((int)(GUI.skin.button.fixedHeight + margin) * 6) - margin;
		
		menuRect = GUI_Service.getMenuRect();
		GUILayout.BeginArea(menuRect);
		
		//Titolo principale
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.MAIN_MENU), "newscore");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical();
		//Spazio con il testo
		string instructionsText = string.Empty;
		// The instruction text depends on the platform checks, tried in this order.
		if(GUI_Service.isOuya())
		{
			instructionsText = GUI_Service.getString(GUI_Service.StringEnum.INSTRUCTIONS_OUYA);
		}
		else if(GUI_Service.isMobilePlatform())
		{
			instructionsText = GUI_Service.getString(GUI_Service.StringEnum.INSTRUCTIONS_MOBILE);
		}
		else
		{
			instructionsText = GUI_Service.getString(GUI_Service.StringEnum.INSTRUCTIONS);
		}
		GUILayout.Box(instructionsText , "box3", GUILayout.MaxWidth(boxWidth), GUILayout.MaxHeight(boxHeight));

				// These icons use fixed coordinates inside the menu area, so they don't follow the
				// box if its layout moves.
				GUI.DrawTexture(new Rect(103, 92, 32, 32), jumpButton);
				GUI.DrawTexture(new Rect(116, 220, 32, 32), restartButton);

				
		//If landscape mode, place the button besides the information
		if(GUI_Service.isLandscape())
		{
			// In landscape the credits button uses a transparent style capped at the box width; in
			// portrait it uses the back-button style.
			GUILayout.BeginHorizontal();
			
			// Control names are the labels, so the labels must be distinct for GUI.FocusControl at
			// the end to find the right button.
			GUI.SetNextControlName(buttonLabels[BTN_CREDITS]);
	   		if(GUILayout.Button(buttonLabels[BTN_CREDITS], "button_transp", GUILayout.MaxWidth(boxWidth), GUILayout.Height(GUI.skin.button.fixedHeight)))
	   		{
				onClick(BTN_CREDITS);
	   		}
	   		getButtonPos(BTN_CREDITS);
			
			GUILayout.EndHorizontal();
		}
		//If portrait mode, move the button under the information
		else
		{
			GUILayout.BeginHorizontal();
			
			GUI.SetNextControlName(buttonLabels[BTN_CREDITS]);
	   		if(GUILayout.Button(buttonLabels[BTN_CREDITS], "button_back", GUILayout.Height(GUI.skin.button.fixedHeight)))
	   		{
				onClick(BTN_CREDITS);
	   		}
	   		getButtonPos(BTN_CREDITS);
			
			GUILayout.EndHorizontal();
		}
		
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();

		GUI.SetNextControlName(buttonLabels[BTN_PLAY]);
   		if(GUILayout.Button(buttonLabels[BTN_PLAY], GUILayout.MaxWidth(menuButtonWidth)))
   		{
			onClick(BTN_PLAY);
   		}
   		getButtonPos(BTN_PLAY);
		
		GUI.SetNextControlName(buttonLabels[BTN_2PLAYER]);
   		if(GUILayout.Button(buttonLabels[BTN_2PLAYER], GUILayout.MaxWidth(menuButtonWidth)))
   		{
			onClick(BTN_2PLAYER);
   		}
   		getButtonPos(BTN_2PLAYER);
		
		GUI.SetNextControlName(buttonLabels[BTN_RECORDS]);
   		if(GUILayout.Button(buttonLabels[BTN_RECORDS], GUILayout.MaxWidth(menuButtonWidth)))
   		{
			onClick(BTN_RECORDS);
   		}
   		getButtonPos(BTN_RECORDS);
		
		GUI.SetNextControlName(buttonLabels[BTN_TUTORIAL]);
   		if(GUILayout.Button(buttonLabels[BTN_TUTORIAL],GUILayout.MaxWidth(menuButtonWidth)))
   		{
			onClick(BTN_TUTORIAL);
   		}
   		getButtonPos(BTN_TUTORIAL);
		
		GUI.SetNextControlName(buttonLabels[BTN_OPTIONS]);
   		if(GUILayout.Button(buttonLabels[BTN_OPTIONS], GUILayout.MaxWidth(menuButtonWidth)))
   		{
			onClick(BTN_OPTIONS);
   		}
   		getButtonPos(BTN_OPTIONS);
		
		string buttonText = string.Empty;
		string buttonStyle = string.Empty;
		// The buy-now slot keeps its label as its control name even while it shows the
		// notification text, so focus still finds it.
		if(!unlocked)
		{
			buttonText = buttonLabels[BTN_BUYNOW] + "\n" + Notification.price;
			buttonStyle = "buyNow";
		}
		else
		{
			buttonText = Notification.notification;
			buttonStyle = "button_back";
		}
		GUI.SetNextControlName(buttonLabels[BTN_BUYNOW]);
   		if(GUILayout.Button(buttonText, buttonStyle, GUILayout.MaxWidth(menuButtonWidth), GUILayout.Height(bottomHeight)))
   		{
			onClick(BTN_BUYNOW);
   		}
   		getButtonPos(BTN_BUYNOW);

		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		addHint(true, false);
		
		GUILayout.EndArea();
		

		
		// Escape quits the application from the main menu.
		if(Input.GetKeyDown ( KeyCode.Escape )){ Application.Quit();}
		
		//Animazione pulsanti
		if(InputManager.IsMouseActive())
		{
			// Mouse users get the hover texture; other input gets the pressed texture.
			buttonAnimationUpdate(mouseOverTexture, BTN_NUM);
		}
		else
		{
			buttonAnimationUpdate(buttonDownTexture, BTN_NUM);
		}

		// -1 means no button is selected and would be out of range for buttonLabels.
		if (selectedButtonInt != -1)
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
	}
	
	private void getButtonPos(int btn)
	{
		// GUILayoutUtility.GetLastRect returns the real layout rect only during Repaint; reading
		// it in the Layout pass would store a placeholder.
		if(Event.current.type == EventType.Repaint)
		{
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
			// Layout rects are relative to the BeginArea at menuRect, so adding the area's corner
			// stores screen coordinates.
			buttonRect[btn].x += menuRect.xMin;
			buttonRect[btn].y += menuRect.yMin;
		}
	}
}
