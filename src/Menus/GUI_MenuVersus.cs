using UnityEngine;
using System;

/// <summary>
/// Versus join screen: each controller joins with O, then holds O to get ready. Once two or more
/// players are ready and nobody who joined is still waiting, the match is saved to PlayerPrefs and
/// the loading scene opens.
/// </summary>
public class GUI_MenuVersus : GUI_MenuBase
{
    private const int PLAYER_MAX = 4;
    /// <summary>
    /// Seconds O must be held, after joining, to get ready.
    /// </summary>
    private const float HOLD_TIME = 1f;

    public GUISkin guiSkin;

    private bool[] joined;
    private bool[] ready;
    private float[] holdTime;

    private string[] pnString;

    void Start() {
        backAction = () => {
            Application.LoadLevel("MENU_MULTI");
        };
        // Controllers connected since the last scene can join too.
        InputManager.updateControllerList = true;

        // No buttons here: -1 keeps the first player's O from confirming anything in the base
        // Update, and the empty arrays are still read there.
        buttonRect = new Rect[0];
        selectTextureWidht = new float[0];
        selectedButtonInt = -1;

        joined = new bool[PLAYER_MAX];
        ready = new bool[PLAYER_MAX];
        holdTime = new float[PLAYER_MAX];

        pnString = new string[] {
            GUI_Service.getString(GUI_Service.StringEnum.P1),
            GUI_Service.getString(GUI_Service.StringEnum.P2),
            GUI_Service.getString(GUI_Service.StringEnum.P3),
            GUI_Service.getString(GUI_Service.StringEnum.P4)
        };
    }

    void Update() {
        int joinedNum = 0;
        int readyNum = 0;
        for (int i = 0; i < PLAYER_MAX; i++) {
            if (!joined[i]) {
                // Joining happens on the release, so the press that joins is not already a hold.
                if (InputManager.GetConfirmUp(i))
                    joined[i] = true;
            } else if (!ready[i]) {
                // Letting go before HOLD_TIME starts the hold over.
                if (InputManager.GetConfirm(i)) {
                    holdTime[i] += Time.deltaTime;
                    if (holdTime[i] >= HOLD_TIME)
                        ready[i] = true;
                } else {
                    holdTime[i] = 0f;
                }
            }
            if (joined[i])
                joinedNum++;
            if (ready[i])
                readyNum++;
        }

        if (readyNum >= 2 && readyNum == joinedNum) {
            startMatch(readyNum);
            return;
        }

        base.Update();
    }

    /// <summary>
    /// Saves what MultiplayerManager.Start reads: slot i plays in colour i, and every win count
    /// starts at zero. The first level follows the MultiLevel choice of the multiplayer menu.
    /// </summary>
    private void startMatch(int playerNum) {
        int[] colors = new int[PLAYER_MAX];
        int[] victories = new int[PLAYER_MAX];
        for (int i = 0; i < PLAYER_MAX; i++)
            colors[i] = i;

        PlayerPrefs.SetInt("Multiplayer", 1);
        PlayerPrefs.SetInt("MultiPlayerNum", playerNum);
        PlayerPrefsX.SetBoolArray("ActivePlayers", ready);
        PlayerPrefsX.SetIntArray("PlayersColor", colors);
        PlayerPrefsX.SetIntArray("PlayersVictories", victories);

        string level = PlayerPrefs.GetString("MultiLevel");
        if (level == "ALL") {
            level = "COSENZ";
        } else if (level == "RANDOM") {
            string[] levels = GUI_Service.isBonusLevelUnlocked() ?
                new string[] {"COSENZ", "CAIROLI", "CADORNA", "CAVOUR", "BONUS"} :
                new string[] {"COSENZ", "CAIROLI", "CADORNA", "CAVOUR"};
            level = levels[UnityEngine.Random.Range(0, levels.Length)];
        }
        PlayerPrefs.SetString("CurrentLevel", level);

        Music_Script.Instance.audio.Stop();
        Application.LoadLevel("LOADING");
    }

    void OnGUI() {
        GUI.skin = guiSkin;
        menuRect = GUI_Service.getMenuRect();

        GUILayout.BeginArea(menuRect);
        GUILayout.BeginHorizontal();
        GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.VERSUS), "newscore");
        GUILayout.EndHorizontal();

        for (int i = 0; i < PLAYER_MAX; i++) {
            GUILayout.BeginHorizontal();
            GUILayout.Label(pnString[i], "optionsToggle");
            // The O button picture sits in the blank of the text: after "hold", before "to join".
            if (ready[i]) {
                GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.READY), "label_black");
            } else if (joined[i]) {
                GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.HOLD_O), "label_black");
                GUILayout.Label(confirmButton, "label_black", GUILayout.Width(32));
            } else {
                GUILayout.Label(confirmButton, "label_black", GUILayout.Width(32));
                GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.PRESS_O), "label_black");
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }

        GUILayout.FlexibleSpace();
        addHint(false);
        GUILayout.EndArea();
    }
}
