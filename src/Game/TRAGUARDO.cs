/*
 * Referees a two-player race and draws the result in OnGUI. Until each player presses their
 * button, a "HOLD" prompt shows in that player's half of the screen. Player 1 wins when p1 passes
 * z finale (1000) or p2 falls below altezzamorte (-600); player 2 wins on the mirrored test. The
 * static win counters survive scene reloads. Once a result shows, Reload returns to the "LOADING"
 * scene after 6 s.
 */
using System;

[Serializable()]
public class TRAGUARDO : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform p1;
    public UnityEngine.Transform p2;
    public int finale;
    public UnityEngine.TrailRenderer t1;
    public UnityEngine.TrailRenderer t2;
    public int altezzamorte;
    public bool p1wins;
    public bool p2wins;
    public UnityEngine.GUISkin mySkin;
    [NonSerialized]
    public static int p1nwins;
    [NonSerialized]
    public static int p2nwins;
    public bool p1ok;
    public bool p2ok;

    public TRAGUARDO()
    {
        finale = 1000;
        altezzamorte = -600;
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = this.mySkin;
        // On a 1920x1080 screen, buttons are 320 wide and 54 high. The left column starts at x 320
        // and the right at x 1280, with the top row at y 360.
        int buttonWidth = UnityEngine.Screen.width / 6;
        // Screen.height / 3 is integer division, so promptTop is always a whole number.
        float promptTop = UnityScript.Lang.UnityBuiltins.parseFloat(UnityEngine.Screen.height / 3);
        // These skin styles are resized from the screen height each call, so the text fits at any
        // resolution.
        UnityEngine.GUI.skin.customStyles[19].fixedHeight = UnityEngine.Screen.height / 20;
        UnityEngine.GUI.skin.customStyles[8].padding.top = UnityEngine.Screen.height / 140;
        UnityEngine.GUI.skin.customStyles[19].padding.top = UnityEngine.Screen.height / 140;
        if (UnityEngine.Input.GetButtonDown("Player1"))
        {
            this.p1ok = true;
        }
        
        if (UnityEngine.Input.GetButtonDown("Player2"))
        {
            this.p2ok = true;
        }
        
        // The prompt disappears for good once that player has pressed, since p1ok and p2ok are
        // never reset here.
        if (!this.p1ok)
        {
            UnityEngine.GUI.Button(new UnityEngine.Rect((UnityEngine.Screen.width / 4 - buttonWidth / 2), promptTop, buttonWidth, (UnityEngine.Screen.height / 20)), "HOLD A", "menutitle");
        }
        
        if (!this.p2ok)
        {
            UnityEngine.GUI.Button(new UnityEngine.Rect((3 * (UnityEngine.Screen.width / 4) - buttonWidth / 2), promptTop, buttonWidth, (UnityEngine.Screen.height / 20)), "HOLD L", "newscore");
        }
        
        // Player 1's test runs first, so if both players qualify in the same call, player 1 takes
        // the win.
        if (this.p1.position.z > this.finale || !(this.p2.position.y >= this.altezzamorte))
        {
            // Once p2wins is set, this block never runs, so the first result stays.
            if (!this.p2wins)
            {
                // OnGUI runs several times per frame, so the counter is only incremented on the
                // first call that sets p1wins.
                if (!this.p1wins)
                {
                    TRAGUARDO.p1nwins ++;
                }
                
                this.p1wins = true;
                UnityEngine.GUI.Button(new UnityEngine.Rect((UnityEngine.Screen.width / 4 - buttonWidth / 2), promptTop, buttonWidth, (UnityEngine.Screen.height / 20)), "P1 WINS!", "menutitle");
                UnityEngine.GUI.Button(new UnityEngine.Rect((3 * (UnityEngine.Screen.width / 4) - buttonWidth / 2), promptTop, buttonWidth, (UnityEngine.Screen.height / 20)), "P2 LOSES", "newscore");
                // The score row sits one button height plus height/80 below the prompt: at 1080
                // that is 360 + 54 + 13 = 427.
                UnityEngine.GUI.Button(new UnityEngine.Rect((UnityEngine.Screen.width / 4 - buttonWidth / 2), (promptTop + UnityEngine.Screen.height / 20 + UnityEngine.Screen.height / 80), buttonWidth, UnityEngine.Screen.height / 20), "SCORE: [" + TRAGUARDO.p1nwins + "]", "menutitle");
                UnityEngine.GUI.Button(new UnityEngine.Rect((3 * (UnityEngine.Screen.width / 4) - buttonWidth / 2), (promptTop + UnityEngine.Screen.height / 20 + UnityEngine.Screen.height / 80), buttonWidth, UnityEngine.Screen.height / 20), "SCORE: [" + TRAGUARDO.p2nwins + "]", "newscore");
                // Reload is started again on every OnGUI call while this result shows.
                this.StartCoroutine(this.Reload());
            }
        }
        // Return unless p2 has passed finale or p1 has fallen below altezzamorte.
        if (!(this.p2.position.z > this.finale))
        {
            if (this.p1.position.y >= this.altezzamorte)
            {
                return;
            }
        }
        if (!this.p1wins)
        {
            if (!this.p2wins)
            {
                // As for player 1, the win count only rises the first time p2wins is set.
                TRAGUARDO.p2nwins ++;
            }
            
            this.p2wins = true;
            UnityEngine.GUI.Button(new UnityEngine.Rect((UnityEngine.Screen.width / 4 - buttonWidth / 2), promptTop, buttonWidth, UnityEngine.Screen.height / 20), "P1 LOSES", "menutitle");
            UnityEngine.GUI.Button(new UnityEngine.Rect((3 * (UnityEngine.Screen.width / 4) - buttonWidth / 2), promptTop, buttonWidth, UnityEngine.Screen.height / 20), "P2 WINS!", "newscore");
            UnityEngine.GUI.Button(new UnityEngine.Rect((UnityEngine.Screen.width / 4 - buttonWidth / 2), (promptTop + UnityEngine.Screen.height / 20 + UnityEngine.Screen.height / 80), buttonWidth, UnityEngine.Screen.height / 20), "SCORE: [" + TRAGUARDO.p1nwins + "]", "menutitle");
            UnityEngine.GUI.Button(new UnityEngine.Rect((3 * (UnityEngine.Screen.width / 4) - buttonWidth / 2), (promptTop + UnityEngine.Screen.height / 20 + UnityEngine.Screen.height / 80), buttonWidth, UnityEngine.Screen.height / 20), "SCORE: [" + TRAGUARDO.p2nwins + "]", "newscore");
            this.StartCoroutine(this.Reload());
        }
    }

    public virtual System.Collections.IEnumerator Reload()
    {
        yield return new UnityEngine.WaitForSeconds(6);
        // The scene is loaded by name, so it must be in the build.
        UnityEngine.Application.LoadLevel("LOADING");
    }

    public virtual void Main()
    {
    }

}
