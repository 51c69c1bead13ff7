/*
 * Supplies the game's menu UI with localised strings and with layout sizes derived from the
 * screen. Start picks a language from PlayerPrefs or the system language, and parseTranslation
 * replaces the built-in English table with one column of the translations CSV; getString then
 * reads that shared static table, falling back to the enum name. Start also loads the pixel fonts
 * and calls updateGUIStyle, which writes sizes, margins and fonts into the styles of guiSkin;
 * Update reruns it whenever the screen switches between landscape and portrait. The static helpers
 * read the margin, buttonHeight and landscape values left by the last restyle, so their results
 * follow it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUI_Service : MonoBehaviour{
    
  public const float BTN_CLICK_ANIM_LENGTH = .25f;
  public const float BTN_ANIM_SPEED = 5f;    

  public GUISkin guiSkin;
  public TextAsset translations;
  /// <summary>
  /// Column of the translations CSV currently loaded into stringDictionary. 0 means none, since
  /// column 0 holds the keys and the languages use columns 1 to 3; parseTranslation skips reloading
  /// while the requested column equals this value.
  /// </summary>
  private static int translationLoaded = 0;
  /// <summary>
  /// Hover text colour for buttons when updateGUIStyle takes its non-mobile path.
  /// </summary>
  private Color pink = new Color(1f, 0.2f, 0.6f, 1f);

  /// <summary>
  /// Spacing in pixels written by updateGUIStyle and used as style margins; it stays 0 until the
  /// first restyle runs.
  /// </summary>
  public static int margin;
  /// <summary>
  /// Orientation seen by the last Update. It starts true, so the first updateGUIStyle call from
  /// Start uses landscape metrics even on a portrait screen, and the first Update then corrects it.
  /// </summary>
  private static bool landscape = true;
  /// <summary>
  /// Height given to the button-like styles; it stays 17 until updateGUIStyle runs, so
  /// getButtonSelectorWidth returns 15 before that.
  /// </summary>
  private static int buttonHeight = 17;
    
  /// <summary>
  /// Loaded from Resources in Start only when isMobilePlatform is true; a font that is not found
  /// stays null, and only font20 is checked and reported.
  /// </summary>
  private Font font16;
  private Font font20;
  private Font font24;
  private Font font28;
  private Font font32;
  private Font font36;
  private Font font48;
  private Font font80;


  /// <summary>
  /// Each member's name must match the first column of a row in the translations CSV, because
  /// parseTranslation resolves rows with Enum.Parse; renaming a member leaves its row unmatched,
  /// and its text then shows as the member name.
  /// </summary>
  public enum StringEnum
  {
    PLAY,
    ARCADE,
    LEVELS,
    TUTORIAL,
    RECORDS,
    MENU,
    OPTIONS,
    CREDITS,
    BUYNOW,
    QUIT,
    BACK,
    MAIN_MENU,

    MULTIPLAYER,
    RANKINGS,
    MODE,
    LEVEL,
    VICTORIES,
    START,
    MODE_RACE,
    MODE_BONUS,
    ALL,
    RANDOM,
    ONE,
    TWO,
    THREE,
    FOUR,
    FIVE,
    SIX,
    SEVEN,
    EIGHT,

    INSTRUCTIONS,
    INSTRUCTIONS_MOBILE,
    INSTRUCTIONS_OUYA,

    DIFFICULTY,
    CONTROLS,
    MUSIC,
    SFX,
    QUALITY,
    HANDS,
    SKIN,
    DIFF_ADAGIO,
    DIFF_ENERGICO,
    DIFF_FURIOSO,
    CONTROL_NORMAL,
    CONTROL_ATOMIC,
    ON,
    OFF,
    GRAPHIC_VECTOR,
    GRAPHIC_FLAT,
    SKIN_COMPLEX,
    SKIN_PURE,
    INPUT_DELAY,
    LANGUAGE,
    LANG_ENGLISH,
    LANG_ITALIAN,
    LANG_JAPANESE,
    TODAY,
    WEEK,
    MONTH,
    ALL_TIME,
    DIFFICULTY_COLON,
    UNLOCK,
    CADORNA,
    COSENZ,
    CAVOUR,
    CAIROLI,
    ENDLESS,
    ENDLESS1,
    ENDLESS2,
    ENDLESS3,
    ENDLESS4,
    TWO_PLAYER1,
    TWO_PLAYER2,
    TWO_PLAYER3,
    TWO_PLAYER4,
    MEMORIE,
    QUESTION_MARKS,
    TWO_PLAYER,
    STATISTICS,
    TOTAL_DISTANCE,
    MAX_SPEED,
    METERS,
    METERS_PER_SECOND,
    ACHIEVEMENTS,
    VERSUS,
    ONLINE,
    FALLEN,
    TIMES,
    TOTAL_DOTS,
    COLLECTED,
    MAX_GOLD,
    TOTAL_GOLD,
    FOILS,
    RESTART,
    BACK_TO_MENU,
    RETURN_TO_GAME,
    METERS_PER_SECOND_ABBR,
    METERS_ABBR,
    SECONDS_ABBR,
    POINTS_ABBR,
    DOTS,
    GOLD,
    TAP_ANYWHERE_TO_RETRY,
    PRESS_O_TO_RETRY,
    PRESS_R_TO_RETRY,
    ACH_UNSPOKEN_RUNNER,
    ACH_GOLDEN_GUN,
    ACH_LIGHTSPEED,
    ACH_KILLER_RUN,
    ACH_LAST_STATION,
    ACH_SILENT_SAGE,
    ACH_GOLDEN_SAGE,
    ACH_THE_FARMER,
    ACH_RANDOM_MIND,
    ACH_LOVEPILLS,
    P1,
    P2,
    P3,
    P4,
    PRESS_O,
    HOLD_O,
    READY,
    WINNER,
    YOU_WIN,
    YOU_LOSE,
    _1ST,
    _2ND,
    _3RD,
    _4TH,
    PLACE,
    REMATCH,
	LOADING,
    PLEASE_WAIT,
    CONTENT_AVAILABLE,
	CONTINUE,
    FEATURES,
    TO_CONFIRM,
    TO_GO_BACK,
    TO_RESTART_ANY_MOMENT,
    PAGE,
    CAMERA_DISTANCE
  }

  /// <summary>
  /// Built-in English texts, used until parseTranslation clears and refills the table. It is held
  /// through the non-generic IDictionary interface, whose indexer returns null for a missing key
  /// instead of throwing, and getString relies on that.
  /// </summary>
  private static System.Collections.IDictionary stringDictionary = new Dictionary<StringEnum, string>
  {
    { StringEnum.PLAY,		"PLAY"      },
    { StringEnum.ARCADE,	"ARCADE"	},
    { StringEnum.LEVELS,	"LEVELS"	},
    { StringEnum.TUTORIAL,	"TUTORIAL"  },
    { StringEnum.MENU,      "MENU"      },
    { StringEnum.RECORDS,   "RECORDS"   },
    { StringEnum.OPTIONS,   "OPTIONS"	},
    { StringEnum.CREDITS,   "CREDITS"	},
    { StringEnum.BUYNOW,    "BUY NOW!"	},
    { StringEnum.QUIT,      "QUIT"	    },
    { StringEnum.BACK,      "BACK"	    },
    { StringEnum.MAIN_MENU, "MAIN MENU" },

    { StringEnum.MULTIPLAYER,   "MULTIPLAYER"   },
    { StringEnum.RANKINGS,      "RANKINGS"      },
    { StringEnum.MODE,          "MODE"          },
    { StringEnum.LEVEL,         "LEVEL"         },
    { StringEnum.VICTORIES,     "VICTORIES"     },
    { StringEnum.START,         "START"         },
    { StringEnum.MODE_RACE,     "RACE"          },
    { StringEnum.MODE_BONUS,    "BONUS"         },
    { StringEnum.ALL,           "ALL"           },
    { StringEnum.RANDOM,        "RANDOM"        },
    { StringEnum.ONE,           "ONE"           },
    { StringEnum.TWO,           "TWO"           },
    { StringEnum.THREE,         "THREE"         },
    { StringEnum.FOUR,          "FOUR"          },
    { StringEnum.FIVE,          "FIVE"          },
    { StringEnum.SIX,           "SIX"           },
    { StringEnum.SEVEN,         "SEVEN"         },
    { StringEnum.EIGHT,         "EIGHT"         },

    { StringEnum.INSTRUCTIONS,          "+ Hold ANY BUTTON to run\n+ Release to jump,\n+ Hold again to land.\n\n- Press R to restart a level\n- M/N to mute and Q to exit\n- Hold any button to select."},

    { StringEnum.INSTRUCTIONS_MOBILE,   "+ Tap to run\n+ Release to jump,\n+ Hold again to land.\n\n- Press in the top right corner to restart a level"},
    { StringEnum.INSTRUCTIONS_OUYA,     "+ Hold      to run\n\n+ Release to jump\n\n+ Hold again to land\n\n\n- Press      to restart a level"},

    { StringEnum.DIFFICULTY,    "DIFFICULTY"    },
    { StringEnum.CONTROLS,      "CONTROLS"      },
    { StringEnum.MUSIC,         "MUSIC"         },
    { StringEnum.SFX,           "SFX"           },
    { StringEnum.QUALITY,       "QUALITY"       },
    { StringEnum.HANDS,         "HANDS"         },
    { StringEnum.SKIN,          "SKIN"          },
    { StringEnum.DIFF_ADAGIO,   "ADAGIO"        },
    { StringEnum.DIFF_FURIOSO,  "FURIOSO"       },
    { StringEnum.DIFF_ENERGICO, "ENERGICO"      },
    { StringEnum.CONTROL_NORMAL,"NORMAL"        },
    { StringEnum.CONTROL_ATOMIC,"ATOMIC"        },
    { StringEnum.ON,            "ON"            },
    { StringEnum.OFF,           "OFF"           },
    { StringEnum.GRAPHIC_VECTOR,"VECTOR"        },
    { StringEnum.GRAPHIC_FLAT,  "FLAT"          },
    { StringEnum.SKIN_COMPLEX,  "COMPLEX"       },
    { StringEnum.SKIN_PURE,     "PURE"          },

    { StringEnum.INPUT_DELAY,   "INPUT DELAY"   },
    { StringEnum.LANGUAGE,      "LANGUAGE"      },
    { StringEnum.LANG_ENGLISH,  "ENGLISH"       },
    { StringEnum.LANG_ITALIAN,  "ITALIAN"       },
    { StringEnum.LANG_JAPANESE, "JAPANESE"      },

    { StringEnum.TODAY,             "TODAY"             },
    { StringEnum.WEEK,              "WEEK"              },
    { StringEnum.MONTH,             "MONTH"             },
    { StringEnum.ALL_TIME,          "ALL TIME"          },
    { StringEnum.DIFFICULTY_COLON,        "DIFFICULTY:"       },

    { StringEnum.UNLOCK,            "UNLOCK"            },

    { StringEnum.CADORNA,           "CADORNA"           },
    { StringEnum.COSENZ,            "COSENZ"            },
    { StringEnum.CAVOUR,            "CAVOUR"            },
    { StringEnum.CAIROLI,           "CAIROLI"           },
    { StringEnum.ENDLESS,           "ENDLESS"           },

    { StringEnum.ENDLESS1,          "ENDLESS1"          },
    { StringEnum.ENDLESS2,          "ENDLESS2"          },
    { StringEnum.ENDLESS3,          "ENDLESS3"          },
    { StringEnum.ENDLESS4,          "ENDLESS4"          },

    { StringEnum.MEMORIE,           "MEMORIE"           },
    { StringEnum.QUESTION_MARKS,    "????"              },

    { StringEnum.TWO_PLAYER,        "2PLAYER"           },

    { StringEnum.TWO_PLAYER1,       "2PLAYER1"          },
    { StringEnum.TWO_PLAYER2,       "2PLAYER2"          },
    { StringEnum.TWO_PLAYER3,       "2PLAYER3"          },
    { StringEnum.TWO_PLAYER4,       "2PLAYER4"          },

    { StringEnum.STATISTICS,        "STATISTICS"        },
    { StringEnum.TOTAL_DISTANCE,    "TOTAL DISTANCE:"   },
    { StringEnum.MAX_SPEED,         "MAX SPEED:"        },
    { StringEnum.METERS,            "METERS"            },
    { StringEnum.METERS_PER_SECOND, "MPS"               },

    { StringEnum.ACHIEVEMENTS,      "ACHIEVEMENTS"      },

    { StringEnum.VERSUS,            "VERSUS"            },
    { StringEnum.ONLINE,            "HIGH SCORES"            },
    { StringEnum.FALLEN,            "FALLEN"            },
    { StringEnum.TIMES,             "TIMES"             },

    { StringEnum.TOTAL_DOTS,        "TOTAL DOTS:"       },
    { StringEnum.COLLECTED,         "COLLECTED"         },
    { StringEnum.MAX_GOLD,          "MAX GOLD:"         },
    { StringEnum.TOTAL_GOLD,        "TOTAL GOLD:"       },
    { StringEnum.FOILS,             "FOILS"             },

    { StringEnum.RESTART,           "RESTART"           },
    { StringEnum.BACK_TO_MENU,      "BACK TO MENU"      },
    { StringEnum.RETURN_TO_GAME,    "RETURN TO GAME"    },


    { StringEnum.METERS_PER_SECOND_ABBR,    "m/s"           },
    { StringEnum.METERS_ABBR,               "m"             },
    { StringEnum.SECONDS_ABBR,              "secs"          },
    { StringEnum.POINTS_ABBR,               "pts"           },
    { StringEnum.DOTS,                      "dots"          },
    { StringEnum.GOLD,                      "gold"          },

    { StringEnum.TAP_ANYWHERE_TO_RETRY,     "Tap anywhere to retry"},
    { StringEnum.PRESS_O_TO_RETRY,          "Press Y to retry"},
	{ StringEnum.PRESS_R_TO_RETRY,          "Press R to retry"},

    { StringEnum.ACH_UNSPOKEN_RUNNER,    "UNSPOKEN RUNNER\n"+"Run more than 1.000.000 m"},
    { StringEnum.ACH_GOLDEN_GUN,         "THE GOLDEN GUN\n"+"Stay in gold for more than 60 \nsecs in one level"},
    { StringEnum.ACH_LIGHTSPEED,         "LIGHTSPEED\n"+"Run with a speed over 100 m/s"},
    { StringEnum.ACH_KILLER_RUN,         "KILLER RUN\n"+"Get over 10.000 pts on any level, \ndifficulty energico"},
    { StringEnum.ACH_LAST_STATION,       "LAST STATION\n"+"Complete all levels on all difficulties"},
    { StringEnum.ACH_SILENT_SAGE,        "SILENT SAGE\n"+"Get over 10.000 pts on all levels, \ndifficulty energico"},
    { StringEnum.ACH_GOLDEN_SAGE,        "GOLDEN SAGE\n"+"Get over 10.000 pts on all levels, \ndifficulty furioso"},
    { StringEnum.ACH_THE_FARMER,         "THE FARMER\n"+"Listen to the sounds of nature"},
    { StringEnum.ACH_RANDOM_MIND,        "RANDOM MIND\n"+"Get over 25.000 pts in Endless mode"},
    { StringEnum.ACH_LOVEPILLS,          "LOVEPILLS\n"+"Collect more than 999 total dots"},

    { StringEnum.P1,             "P1"},
    { StringEnum.P2,             "P2"},
    { StringEnum.P3,             "P3"},
    { StringEnum.P4,             "P4"},
    { StringEnum.PRESS_O,        "  to join"},
    { StringEnum.HOLD_O,         "hold  "},
    { StringEnum.READY,          "ready!"},
    { StringEnum.WINNER,         "WINNER!"},
    { StringEnum.YOU_WIN,        "YOU WIN"},
    { StringEnum.YOU_LOSE,       "YOU LOSE"},
    { StringEnum._1ST,            "1st"},
    { StringEnum._2ND,            "2nd"},
    { StringEnum._3RD,            "3rd"},
    { StringEnum._4TH,            "4th"},
    { StringEnum.PLACE,           "PLACE"},
    { StringEnum.REMATCH,           "REMATCH"},

	{ StringEnum.LOADING,           		"LOADING"},
    { StringEnum.PLEASE_WAIT,               "Please wait # seconds or buy the game to continue!"},
    { StringEnum.CONTENT_AVAILABLE,         "This content is only available\nin the full version of FOTONICA!"},
	{ StringEnum.CONTINUE,                  "GO BACK"},
	{ StringEnum.FEATURES,                  "The full version of FOTONICA includes:\n\n- 4 more levels in single and multiplayer\n\n- Full online rankings and achievements\n\n- An extra difficulty level!\n\n\n\nOnly " },
    { StringEnum.TO_CONFIRM,                "TO CONFIRM" },
    { StringEnum.TO_GO_BACK,                "TO GO BACK" },
    { StringEnum.TO_RESTART_ANY_MOMENT,     "TO RESTART ANY TIME" },
    { StringEnum.PAGE,                      "PAGE" },
    { StringEnum.CAMERA_DISTANCE,           "CAMERA DISTANCE" }

  };


  /// <summary>
  /// Returns the text for id in the current language, or the enum name when there is no entry. For
  /// example, after a CSV load without an ACH_LOVEPILLS row, getString(StringEnum.ACH_LOVEPILLS)
  /// returns "ACH_LOVEPILLS". Any exception from the lookup or the cast takes the same fallback.
  /// </summary>
  public static string getString(StringEnum id)
  {
    try
    {
      string str = (string)stringDictionary[id];
      if (str == null)
        return id.ToString();
      return str;
    }
    catch (Exception){
    }
    return id.ToString();
  }

  public static string debugText = "DEBUG";
    
  //uses SystemLanguage as argument, returns the defaulted language
  public SystemLanguage changeLanguage(SystemLanguage newLanguage)
  {

    // CSV column to load: 1 English, 2 Italian, 3 Japanese. Any other language falls back to
    // column 1 and is reported back as English, so a French system yields index 1 and
    // SystemLanguage.English, and Start stores English rather than the unsupported value.
    int languageIndex=1;

    switch (newLanguage){
        case SystemLanguage.English:    languageIndex=1; break;
        case SystemLanguage.Italian:    languageIndex=2; break;
        case SystemLanguage.Japanese:   languageIndex=3; break;
        default:                        languageIndex=1; 
                                        newLanguage = SystemLanguage.English;
                                        break;
    }
    // Does nothing when no translations asset is assigned or when this column is already loaded.
    parseTranslation(languageIndex);
    return newLanguage;
  }    

  /// <summary>
  /// Runs once before the first Update. A language is chosen only when a translations asset is
  /// assigned; otherwise the built-in English table stays in use.
  /// </summary>
  void Start(){
    if (translations != null){
	    int oldlanguage = PlayerPrefs.GetInt("Language",-1);
	    //Choose the language the game will start with
	    if(oldlanguage == -1){
	        //never played before
	        translationLoaded = -1;
	        // translationLoaded is static and can keep a value from an earlier instance; having
	        // set it to -1 just above, parseTranslation loads regardless.
	        SystemLanguage newlanguage = changeLanguage(Application.systemLanguage);
	        // Stores the language actually used, so the next start takes the else branch with a
	        // supported value.
	        PlayerPrefs.SetInt("Language",(int)newlanguage);
	    }else{
	        // A stored value goes through the same mapping, so an unsupported stored language
	        // still ends up as English.
	        changeLanguage((SystemLanguage)oldlanguage);
	    }
	}

    if (isMobilePlatform()){
        font16 = (Font) Resources.Load("Pixel Square 16");
        font20 = (Font) Resources.Load("Pixel Square 20");
        font24 = (Font) Resources.Load("Pixel Square 24");
        font28 = (Font) Resources.Load("Pixel Square 28");
        font32 = (Font) Resources.Load("Pixel Square 32");
        font36 = (Font) Resources.Load("Pixel Square 36");
        font48 = (Font) Resources.Load("Pixel Square 48");
        font80 = (Font) Resources.Load("Pixel Square 80");

        if (font20 == null) print("FONT NOT FOUND");
    }

    // Must follow the font loading, because updateGUIStyle reads the fonts through getNormalFont
    // and getSmallFont.
    updateGUIStyle();
  }

  /// <summary>
  /// Rebuilds the static string table from one column of the translations text. The first line is
  /// skipped as a header; each later line is split on commas, its first field is parsed as a
  /// StringEnum name, and the field at languageIndex is stored as the text.
  /// </summary>
  private void parseTranslation(int languageIndex){
    if ((translations != null) && (languageIndex != translationLoaded)){
        print ("Going to load translations; languageIndex:"+languageIndex);
        // Clearing drops the built-in English entries, so any key missing from the CSV falls back
        // to its enum name in getString.
        stringDictionary.Clear();
        // Splitting on both CRLF and LF accepts either line ending; a trailing newline gives an
        // empty last line, whose empty key fails Enum.Parse and is only logged.
        string[] csvText = translations.text.Split(new string[]{"\r\n","\n"}, StringSplitOptions.None);
        for (int i = 1; i < csvText.Length; i++) {
            
            string[] row = csvText[i].Split(new char[]{','});
            try{
                StringEnum id = (StringEnum) Enum.Parse(typeof(StringEnum), row[0]);
                // Add throws ArgumentException for a key already present, so a duplicated row
                // keeps its first text and the later one is only logged by the catch below.
                stringDictionary.Add(id, row[languageIndex]);
            } catch(ArgumentException){
                print(row[0]+" non è uno StringEnum esistente.");
            }
        }
        // Recorded even if some rows failed, so asking again for the same column does not parse
        // the file again.
        translationLoaded = languageIndex;
    }
  }

  /// <summary>
  /// True when the longer side is at most 480 pixels: 480x320 counts as small and 800x480 does not.
  /// </summary>
  public static bool isSmallScreen(){
   if (Math.Max(Screen.width,Screen.height) <= 480) return true;
   return false;
  }
  
  public static bool isTablet(){
    return true;
  }

  public static bool isMobilePlatform(){
    return true;
  }

  public static bool isOuya(){
    return true;
  }


  /// <summary>
  /// Picks the font for normal text by the longer screen side. The Ouya path returns font24. On the
  /// tablet path, up to 1024 gives font24 and anything larger gives font48, so 1920x1080 yields
  /// font48. The phone path steps from font20 (up to 480) through font28 (up to 800) to font36.
  /// </summary>
  public Font getNormalFont(){
    if (isOuya()){
        return font24;
    }else if (isTablet()){
        if (Math.Max(Screen.width,Screen.height) <= 1024){
            return font24;
        }else{
            return font48;
        }
    }else{
      if (Math.Max(Screen.width,Screen.height) <= 480){
                return font20;
      }else if (Math.Max(Screen.width,Screen.height) <= 800){ 
                return font28;
      }else if ((Math.Max(Screen.width,Screen.height) <= 1024) || (Math.Max(Screen.width,Screen.height) == 1136)){
                return font36;
      }else{
                return font36;
      }
    }
  }

  /// <summary>
  /// Uses the same tiers as getNormalFont, one step smaller: font20 up to 1024 and font36 above on
  /// the tablet path, and font16, font20 or font28 on the phone path.
  /// </summary>
  public Font getSmallFont(){
    if (isOuya()){
        return font20;
    }else if (isTablet()){
        if (Math.Max(Screen.width,Screen.height) <= 1024){
            return font20;
        }else{
            return font36;
        }
    }else{
        if (Math.Max(Screen.width,Screen.height) <= 480){
            return font16;
        }else if (Math.Max(Screen.width,Screen.height) <= 800){
            return font20;
        }else if ((Math.Max(Screen.width,Screen.height) <= 1024) || (Math.Max(Screen.width,Screen.height) == 1136)){
            return font28;
        }else{
            return font28;
        }
    }
  }

  /// <summary>
  /// landscape is true only when the width exceeds the height, so a square screen counts as
  /// portrait. The style is rebuilt only when this orientation differs from the previous frame's,
  /// not on every resize within the same orientation.
  /// </summary>
  void Update(){
    bool oldLandscape = landscape;
    if (Screen.width > Screen.height){
        landscape = true;   
    }else{
        landscape = false;
    }

    // Compares against the value from before this frame, while landscape already holds the new
    // orientation when updateGUIStyle reads it.
    if (((Screen.width > Screen.height) && (oldLandscape == false)) ||
    ((Screen.width <= Screen.height) && (oldLandscape == true))) updateGUIStyle();
  }

  /// <summary>
  /// Writes sizes into the named styles of guiSkin. GUIStyle and its RectOffset margins are
  /// reference types, so each change lands in the skin itself and affects every later GUI call that
  /// uses it. The mobile path leaves fontSize at 0 and assigns fonts instead, while the other path
  /// sets fontSize to 28 and leaves btnFont null, so the guards below apply at most one of the two.
  /// </summary>
  private void updateGUIStyle(){
    
    int fontSize=0,fontSizeSmall=0, newscoreHeight;
    Font btnFont=null,offFont=null;
    
    if (isMobilePlatform()){
        if (isTablet()){
            // Tablet metrics scale with the screen height. At 1080 pixels, buttonHeight and
            // newscoreHeight are 54 and margin is 12; the floors of 15 and 5 take over below 300
            // and 450 pixels.
            buttonHeight = Math.Max(Screen.height / 20, 15);
            newscoreHeight = Math.Max(Screen.height / 20, 15);
            margin = Math.Max(Screen.height / 90, 5);
            
        }else if (landscape){
            buttonHeight = Math.Max(Screen.height / 9, 32);
            margin = Math.Max(Screen.height / 64, 7);
            // What is left after seven button rows. Example at 1136x640: buttonHeight = 71, margin
            // = 10, and newscoreHeight = 640 - 81*7 = 73.
            newscoreHeight = (Screen.height - ((buttonHeight+margin) * 7));            
        }else{
            // In portrait the width drives the sizes: at 720 pixels wide, buttonHeight and
            // newscoreHeight are 80 and margin is 16.
            buttonHeight = Math.Max(Screen.width / 9, 32);
            newscoreHeight = Math.Max(Screen.width / 9, 32);
            margin = Math.Max(Screen.width / 45, 7);
        }
        btnFont = getNormalFont();
        offFont = getSmallFont();
        
        // On mobile, hovered button text stays white and the options toggle has no pressed
        // background; the other path uses pink hover text.
        guiSkin.button.hover.textColor = Color.white;
        guiSkin.GetStyle("optionsToggle").active.background = null;

    }else{
        offFont = null;
        fontSize = 28;
        // Small text scales with the height: 1080/38 gives 28, the same as fontSize, and the floor
        // of 7 applies below 266 pixels.
        fontSizeSmall = Math.Max(Screen.height / 38, 7);
        buttonHeight = Math.Max(Screen.height / 20, 15);
        newscoreHeight = Math.Max(Screen.height / 20, 15);
        margin = Math.Max(Screen.height / 90, 5);
        guiSkin.button.hover.textColor = pink;
    }

    //BUTTON STYLE
    GUIStyle btnStyle = guiSkin.button;
    // fontSize is positive only on the non-mobile path, so this guard keeps the style's existing
    // size on mobile; the same pattern repeats for every style below.
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.fixedHeight = buttonHeight;
    btnStyle.margin.top = margin;
    if (btnFont != null) btnStyle.font = btnFont;

    btnStyle = guiSkin.GetStyle("back_label");
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.fixedHeight = buttonHeight;
    btnStyle.margin.top = margin;
    if (btnFont != null) btnStyle.font = btnFont;

    btnStyle = guiSkin.GetStyle("button_transp");
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.fixedHeight = buttonHeight;
    btnStyle.margin.top = margin;
    if (btnFont != null) btnStyle.font = btnFont;

    // button_white gets a fixed height but no top margin, while button_back gets a margin but no
    // fixed height.
    btnStyle = guiSkin.GetStyle("button_white");
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.fixedHeight = buttonHeight;
    if (btnFont != null) btnStyle.font = btnFont;

    btnStyle = guiSkin.GetStyle("button_back");
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.margin.top = margin;
    if (btnFont != null) btnStyle.font = btnFont;
    
    btnStyle = guiSkin.GetStyle("button_overlay");
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.fixedHeight = buttonHeight;
    if (btnFont != null) btnStyle.font = btnFont;
    btnStyle.margin.top = margin;

    btnStyle = guiSkin.GetStyle("menutitle");
    if (fontSize>0) btnStyle.fontSize = fontSize;
    btnStyle.margin.top = margin;
    if (btnFont != null) btnStyle.font = btnFont;
    btnStyle.fixedHeight = buttonHeight;
    
    //LABELS STYLE
    GUIStyle lblStyle = guiSkin.label;
    if (fontSize>0) lblStyle.fontSize = fontSize;
    lblStyle.fixedHeight = buttonHeight;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (btnFont != null) lblStyle.font = btnFont;

    lblStyle = guiSkin.GetStyle("statistics");
    // This tests fontSize but assigns fontSizeSmall, so statistics text uses the smaller size on
    // the non-mobile path; on mobile it takes the small font whenever a normal font exists.
    if (fontSize>0) lblStyle.fontSize = fontSizeSmall;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (btnFont != null) lblStyle.font = offFont;

    lblStyle = guiSkin.GetStyle("rankings");
    if (fontSize>0) lblStyle.fontSize = fontSizeSmall;
    // Rankings rows are indented by two margins, 24 pixels at a 12-pixel margin.
    lblStyle.padding.left = margin*2;
    if (btnFont != null) lblStyle.font = offFont;

    lblStyle = guiSkin.GetStyle("medals");
    // Medals are square, with buttonHeight on each side.
    lblStyle.fixedHeight = buttonHeight;
    lblStyle.fixedWidth = buttonHeight;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;

    lblStyle = guiSkin.GetStyle("newscore");
    if (fontSize>0) lblStyle.fontSize = fontSize;
    // newscore is the only style sized by newscoreHeight.
    lblStyle.fixedHeight = newscoreHeight;
    if (btnFont != null) lblStyle.font = btnFont;

    lblStyle = guiSkin.GetStyle("buyNow");
    if (fontSize>0) lblStyle.fontSize = fontSize;
    if (btnFont != null) lblStyle.font = btnFont;

    //SWITCH STYLE
    GUIStyle optStyle = guiSkin.GetStyle("optionsToggle");
    // Guarded by fontSizeSmall, which is also 0 on the mobile path.
    if (fontSizeSmall>0) optStyle.fontSize = fontSizeSmall;
    optStyle.fixedHeight = buttonHeight;
    optStyle.margin.top = margin;
    optStyle.margin.right = margin;
    if (offFont != null) optStyle.font = offFont;

    //BOX STYLES
    lblStyle = guiSkin.GetStyle("box3");
    if (fontSizeSmall>0) lblStyle.fontSize = fontSizeSmall;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (offFont != null) lblStyle.font = offFont;

    lblStyle = guiSkin.GetStyle("label_white");
    if (fontSizeSmall>0) lblStyle.fontSize = fontSizeSmall;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (offFont != null) lblStyle.font = offFont;

    lblStyle = guiSkin.GetStyle("label_black");
    if (fontSizeSmall>0) lblStyle.fontSize = fontSizeSmall;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (offFont != null) lblStyle.font = offFont;

    lblStyle = guiSkin.GetStyle("area_black");
    if (fontSizeSmall>0) lblStyle.fontSize = fontSizeSmall;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (offFont != null) lblStyle.font = offFont;

    lblStyle = guiSkin.GetStyle("trophynames");
    if (fontSizeSmall>0) lblStyle.fontSize = fontSizeSmall;
    // Spans two button rows and the gap between them: 54*2 + 12 = 120 with the 1080-pixel tablet
    // metrics.
    lblStyle.fixedHeight = buttonHeight * 2 + margin;
    lblStyle.margin.top = margin;
    lblStyle.margin.right = margin;
    if (offFont != null) lblStyle.font = offFont;
    
    lblStyle = guiSkin.GetStyle("versus");
    if (fontSizeSmall>0) lblStyle.fontSize = fontSizeSmall;
    if (offFont != null) lblStyle.font = offFont;

    return;
  }

  public static bool isLandscape(){
    return landscape;
  }


  /// <summary>
  /// The menu is 60 percent of the screen width in landscape on tablets or non-mobile platforms and
  /// 90 percent otherwise, never under 300. A 1920-wide screen gives 1152, while a 400-pixel
  /// landscape tablet screen gives 300 instead of 240.
  /// </summary>
  public static int getMenuWidth(){
    
    if (isLandscape() && (((isMobilePlatform()) && (isTablet())) || (isMobilePlatform() == false))){
        return Math.Max((int)(Screen.width * .6f),300);
    }

    return Math.Max((int)(Screen.width * .9f),300);
  }

  /// <summary>
  /// Buttons take a third of the menu width in landscape and half in portrait. A menu width of 1152
  /// gives 380, and a 1080-wide portrait screen gives half of 972, which is 486.
  /// </summary>
  public static int getMenuButtonWidth(){
    if (isLandscape()) return (int) (getMenuWidth()*.33f);
    return (int) (getMenuWidth() * .5f);
  }


  /// <summary>
  /// Scales with the buttonHeight last set by updateGUIStyle: 54 gives 48.
  /// </summary>
  public static int getButtonSelectorWidth(){
    return (int)(buttonHeight * .9f);
  }

  /// <summary>
  /// The menu is centred horizontally. Example at 1920x1080 in landscape: topMargin 270, height
  /// 1080 - 405 = 675. In portrait at 1080x1920: top 192, height 1536.
  /// </summary>
  public static Rect getMenuRect(){
    
    int menuHeight,topMargin;
    if (isMobilePlatform() && !isTablet() && isLandscape()){
        topMargin = 0;
        menuHeight = (Screen.height - topMargin);
    }else if (isLandscape()){
        topMargin = Screen.height / 4;
        menuHeight = Screen.height - (int)(topMargin*1.5f);
    }else{
        topMargin = Screen.height / 10;
        menuHeight = Screen.height - topMargin*2;
    }
    // Centred using integer division: at 1920 wide the x position is 960 - 576 = 384.
    return new Rect(Screen.width/2 - getMenuWidth()/2,
                                                  topMargin,
                                                  getMenuWidth(),
                                                  menuHeight);
     
  }

  /// <summary>
  /// Reports which of the first btnNum rects the held primary mouse button is over, or -1. Only
  /// Repaint events do the hit test; other events return the index the last Repaint cached in
  /// lastBtn. Rects are tested in order and the first one containing the point wins. They are
  /// compared with Event.current.mousePosition, so they must be in GUI coordinates and the call
  /// must run inside OnGUI.
  /// </summary>
  public static int getButtonTouched (Rect[] menuBtnRect, int btnNum, ref int lastBtn){
    
    if (Input.GetMouseButton(0)){
        if (Event.current.type == EventType.repaint){
            for (int i=0;i<btnNum;i++){
                if (menuBtnRect[i].Contains(Event.current.mousePosition)){
                    lastBtn = i;
                    return i;
                }
            }
            // When the button is held but over no rect, the cache is cleared, so later non-repaint
            // events also report -1.
            lastBtn = -1;
        }
        return lastBtn;
    }else{
        // Releasing clears lastBtn, so the next press starts without a stale index.
        lastBtn = -1;
        return -1;
    }
  }

  /// <summary>
  /// The square's side is a sixth of the shorter screen side, computed with integer division, and
  /// the square is placed with its far corner at the screen's width and height. At 1920x1080 the
  /// side is 180 and the rect is (1740, 900, 180, 180).
  /// </summary>
  public static Rect getPauseButtonRect(){
    float pauseBtnSide = (Screen.width<Screen.height?Screen.width/6:Screen.height/6);
    return new Rect(Screen.width - pauseBtnSide, 
                    Screen.height - pauseBtnSide, 
                    pauseBtnSide, 
                    pauseBtnSide);
  }

  /// <summary>
  /// Unlocked only when all four completion keys hold 1; GetInt returns 0 for a missing key, so any
  /// level never completed keeps the bonus locked.
  /// </summary>
  public static bool isBonusLevelUnlocked(){
    return (
    (PlayerPrefs.GetInt("complete1-3") == 1) && //stazione 1, tappa 3
    (PlayerPrefs.GetInt("complete2-3") == 1) && //stazione 2, tappa 3
    (PlayerPrefs.GetInt("complete3-3") == 1) && //stazione 3, tappa 3
    (PlayerPrefs.GetInt("complete4-3") == 1)    //stazione 4, tappa 3
    );
  }

}
