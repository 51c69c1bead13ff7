using System;
using System.Collections.Generic;
using UnityEngine;

namespace Launcher
{
    /// <summary>The scenes that talk to the game's server: LOGIN (Begin) and MENU_RANKINGS.</summary>
    public static partial class Scenes
    {
        static partial void AddOnline(Dictionary<string, Action> builders)
        {
            builders["LOGIN"] = Login;
            builders["MENU_RANKINGS"] = Rankings;
        }

        /// <summary>The intro picture with Begin, which logs in and then opens MAIN_MENU.</summary>
        static void Login()
        {
            Begin begin = new GameObject("Begin").AddComponent<Begin>();
            Fill(begin);
        }

        /// <summary>The rankings menu and, on the same object, the board it fetches and reads.</summary>
        static void Rankings()
        {
            GUI_MenuRankings menu = Menu<GUI_MenuRankings>();
            menu.GUIscore = menu.gameObject.AddComponent<GUIScoreOnline>();
        }
    }
}
