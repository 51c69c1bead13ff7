/*
 * Owns the global pause state through the static paused flag, which other scripts read. A pause
 * request comes from the input pause button or from TogglePause, which sets the static
 * pausePressed. UpdatePause consumes that request in the same frame. Pausing zeroes the time scale
 * and audio and enables menuScript. Unpause restores them. The difficulty preference sets the
 * normal time scale, and the Exit button returns to the main menu.
 */
using System;

[Serializable()]
public class PauseTime : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static bool paused;
    [NonSerialized]
    public static bool canPause = true;
    private float diffTime;
    public ShowPauseMenu menuScript;
    public float storedvolume;
    [NonSerialized]
    private static bool pausePressed;
    public PauseTime()
    {
        diffTime = 1;
    }

    public virtual void Start()
    {
        // The stored volume preference is reset to full at every scene start.
        UnityEngine.PlayerPrefs.SetFloat("Volume", 1);
        paused = false;
        // A missing "Difficulty" preference reads as 0, giving a 0.8 time scale. Values other than
        // 0 to 2 keep the constructor's 1.
        if (UnityEngine.PlayerPrefs.GetInt("Difficulty") == 0)
        {
            this.diffTime = 0.8f;
        }
        
        if (UnityEngine.PlayerPrefs.GetInt("Difficulty") == 1)
        {
            this.diffTime = 1f;
        }
        
        if (UnityEngine.PlayerPrefs.GetInt("Difficulty") == 2)
        {
            this.diffTime = 1.2f;
        }
        
        UnityEngine.Time.timeScale = this.diffTime;
    }

    public virtual void Update()
    {
        this.UpdatePause();
        if (UnityEngine.Input.GetButton("Exit"))
        {
            // Restoring the time scale and volume before leaving keeps the main menu from opening
            // frozen and silent.
            if (paused)
            {
                UnityEngine.Time.timeScale = this.diffTime;
                UnityEngine.PlayerPrefs.SetFloat("Volume", 1);
                UnityEngine.AudioListener.volume = 1;
            }
            
            UnityEngine.Application.LoadLevel("MAIN_MENU");
        }
    }

    public static void TogglePause()
    {
        // This only records the request. The next UpdatePause decides whether it pauses or
        // unpauses.
        pausePressed = true;
    }

    public virtual void UpdatePause()
    {
        if (canPause)
        {
            // press input pause
            if (InputManager.IsPauseDown())
            {
                pausePressed = true;
            }
        }
        
        if (pausePressed)
        {
            // This block clears pausePressed, so the unpause block below cannot also run in the
            // same frame and cancel the pause at once.
            if (!paused)
            {
                pausePressed = false;
                paused = true;
                this.storedvolume = UnityEngine.AudioListener.volume;
                UnityEngine.PlayerPrefs.SetFloat("Volume", 0);
                UnityEngine.AudioListener.volume = 0;
                UnityEngine.Time.timeScale = 0f;
                this.menuScript.enabled = true;
            }
        }
        
        if (pausePressed)
        {
            if (paused)
            {
                // This is reached only when the game was already paused before this frame, so one
                // press toggles the state.
                this.Unpause();
            }
        }
        
        if (!pausePressed)
        {
            if (!paused)
            {
                // While running normally, diffTime is reapplied every frame, which overrides any
                // time scale set elsewhere.
                UnityEngine.Time.timeScale = this.diffTime;
            }
        }
        
        // Any request left over is dropped here, so requests never carry into the next frame.
        pausePressed = false;
    }

    public virtual void Unpause()
    {
        paused = false;
        UnityEngine.Time.timeScale = this.diffTime;
        UnityEngine.PlayerPrefs.SetFloat("Volume", 1);
        UnityEngine.AudioListener.volume = 1;
        this.menuScript.enabled = false;
    }
}
