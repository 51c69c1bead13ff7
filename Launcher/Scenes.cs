using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Launcher
{
    /// <summary>
    /// Scene builders: each makes what its scene's components look up or are handed and fills the
    /// fields the inspector filled. The level builders plug in through AddLevels (Levels.cs).
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Every style name the game's code asks the skin for (TRAGUARDO indexes customStyles up to 19).</summary>
        public static readonly string[] StyleNames = {
            "newscore", "optionsToggle", "trophynames", "label_white", "label_black", "rankings", "menutitle",
            "button_transp", "button_overlay", "button_back", "button_white", "button3", "buyNow", "box3",
            "back_label", "area_black", "versus", "medals", "statistics", "faccia", "credits"
        };

        /// <summary>The one GUISkin every scene shares, like the project's skin asset.</summary>
        public static GUISkin Skin;
        /// <summary>The translations sheet the Game assembly embeds (null when it is not there).</summary>
        public static TextAsset Translations;
        /// <summary>The persistent music object (kept here: Find does not see it while it is inactive).</summary>
        public static GameObject Music;

        static partial void AddLevels(Dictionary<string, Action> builders);
        static partial void AddOnline(Dictionary<string, Action> builders);
        static partial void AddVersus(Dictionary<string, Action> builders);

        public static Dictionary<string, Action> Builders()
        {
            Skin = MakeSkin();
            Translations = LoadTranslations();
            foreach (int size in new[] { 16, 20, 24, 28, 32, 36, 48, 80 })
                Resources.Register("Pixel Square " + size, new Font { name = "Pixel Square " + size });
            Resources.Register("RenderTextureEdges", new Material(Shader.Find("RenderTextureEdges")) { name = "RenderTextureEdges" });
            Dictionary<string, Action> d = new Dictionary<string, Action> {
                { "SPLASH", Splash },
                { "MAIN_MENU", () => Menu<GUI_MainMenu>() },
                { "MENU_PLAY", () => Menu<GUI_MenuPlay>().lockedText = Color.gray },
                { "MENU_MULTI", () => Menu<GUI_MenuMulti>() },
                { "MENU_OPTIONS", () => Menu<GUI_MenuOptions>() },
                { "MENU_CREDITS", () => Menu<GUI_MenuCredits>() },
                { "MENU_RECORDS", () => Menu<GUI_MenuRecords>() },
                { "ACHIEVEMENTS", Achievements },
                { "MENU_ENDLESS", () => Menu<GUI_MenuPlayEndless>() },
                { "MENU_2PLAYER", () => Menu<GUI_MenuPlay2Player>() },
                { "LOADING", Loading },
            };
            AddLevels(d);
            AddOnline(d);
            AddVersus(d);
            return d;
        }

        /// <summary>
        /// The objects of the first scene that live on: the controller input and the music player
        /// with its AudioSource. In SPLASH the music object waits switched off until SplashLoad
        /// switches it on with the face.
        /// </summary>
        public static void Persistent(bool musicOff)
        {
            // Both are marked before the first load (their own Start/Awake would do it, but a load
            // right after creation comes first).
            GameObject input = new GameObject("InputManager");
            input.AddComponent<InputManager>();
            Object.DontDestroyOnLoad(input);
            Music = new GameObject("Music");
            if (musicOff) Music.SetActive(false);
            AudioSource source = Music.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = "music" };
            source.loop = true;
            Music.AddComponent<Music_Script>();
            Object.DontDestroyOnLoad(Music);
        }

        static void Splash()
        {
            GameObject logo = new GameObject("Logo");
            FadeIn fade = logo.AddComponent<FadeIn>();
            Fill(fade);
            SplashLoad splash = new GameObject("SplashLoad").AddComponent<SplashLoad>();
            splash.fade = fade;
            splash.face = Textures("face", 11);
            splash.music = Music.transform;
        }

        static void Loading()
        {
            GameObject go = new GameObject("Loading");
            GUIText text = go.AddComponent<GUIText>();
            go.AddComponent<loading>().loadingGUIText = text;
        }

        static void Achievements()
        {
            GUI_Achievements menu = Menu<GUI_Achievements>();
            menu.achTextures = Textures("achTextures", 10);
        }

        /// <summary>
        /// A menu object: its click sound source, a GUI_Service (the menus' styles and strings; the
        /// options menu sends it changeLanguage) and the menu component with its fields filled.
        /// </summary>
        public static T Menu<T>() where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
            Service(go);
            T menu = go.AddComponent<T>();
            Fill(menu);
            return menu;
        }

        /// <summary>The GUI_Service of a scene: the shared skin and the translations sheet.</summary>
        public static GUI_Service Service(GameObject go)
        {
            GUI_Service service = go.AddComponent<GUI_Service>();
            service.guiSkin = Skin;
            service.translations = Translations;
            return service;
        }

        /// <summary>Sets the public skin and texture fields left empty: the shared skin, blank textures named after the field.</summary>
        public static void Fill(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(GUISkin)) f.SetValue(c, Skin);
                else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D)) f.SetValue(c, Tex(f.Name));
            }
        }

        public static Texture2D Tex(string name)
        {
            return new Texture2D(32, 32) { name = name };
        }

        public static Texture2D[] Textures(string name, int count)
        {
            return Enumerable.Range(0, count).Select(i => Tex(name + i)).ToArray();
        }

        static GUISkin MakeSkin()
        {
            GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
            skin.name = "GUISkin";
            skin.button.alignment = TextAnchor.MiddleRight;
            skin.customStyles = StyleNames.Select(n => new GUIStyle { name = n }).ToArray();
            return skin;
        }

        static TextAsset LoadTranslations()
        {
            Assembly game = typeof(GUI_Service).Assembly;
            string res = game.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("translations.csv"));
            if (res == null) return null;
            using (StreamReader reader = new StreamReader(game.GetManifestResourceStream(res)))
                return new TextAsset(reader.ReadToEnd()) { name = "translations" };
        }
    }
}
