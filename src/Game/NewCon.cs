/*
 * Turns raw input into three flags that other scripts read. actiondown is true on a press frame,
 * action while held, and actionup on the single frame after a hold ends. In singleplayer, any
 * device and the left mouse button count. In multiplayer, only the device of playerNum counts. A
 * mouse click or touch that lands on the on-screen pause button is ignored. While PauseTime.paused
 * is set, actiondown and action are forced false.
 */
using System;

[Serializable()]
public class NewCon : UnityEngine.MonoBehaviour
{
    public bool actionup;
    public bool actiondown;
    public bool action;
    public bool checkdown;
    public bool menu;
    public int playerNum;
    private bool singleplayer = true;
    private UnityEngine.Rect pauseRect;

    public NewCon()
    {
        singleplayer = true;
    }

    public virtual void Start()
    {
        // A missing "Multiplayer" preference reads as 0, which means singleplayer.
        singleplayer = (UnityEngine.PlayerPrefs.GetInt("Multiplayer", 0) == 0);
    }

    public virtual void Update()
    {
        // While Restart, Pause, Exit or Mute is held, the whole update is skipped, so all three
        // flags keep their values from the previous frame.
        if (!UnityEngine.Input.GetButton("Restart") && !UnityEngine.Input.GetButton("Pause") && !UnityEngine.Input.GetButton("Exit") && !UnityEngine.Input.GetButton("Mute"))
        {
            bool keyDown = false;
            bool key = false;
            bool mouseDown = false;
            if ((this.singleplayer))
            {
                // any device
                keyDown = InputManager.anyKeyDown(0);
                key = InputManager.anyKey(0);
                // mouseDown is only read in singleplayer. In multiplayer it stays false, so the
                // pause-button test below never applies.
                mouseDown = UnityEngine.Input.GetMouseButtonDown(0);
            }
            else
            {
                // this player only
                keyDown = InputManager.isKeyDown(this.playerNum);
                key = InputManager.isKeyPressed(this.playerNum);
            }
            
            bool down = false;
            UnityEngine.Vector2 touchPos;
            UnityEngine.Vector3 mousePos;
            if (keyDown)
            {
                // avoid pause button clicked
                if (mouseDown)
                {
                    // When touches exist, the first touch is tested against the pause rectangle.
                    // Otherwise the mouse position is tested.
                    if (UnityEngine.Input.touchCount > 0)
                    {
                        touchPos = UnityEngine.Input.touches[0].position;
                        this.pauseRect = GUI_Service.getPauseButtonRect();
                        if (!this.pauseRect.Contains(touchPos))
                        {
                            down = true;
                        }
                    }
                    else
                    {
                        mousePos = UnityEngine.Input.mousePosition;
                        this.pauseRect = GUI_Service.getPauseButtonRect();
                        if (!this.pauseRect.Contains(mousePos))
                        {
                            down = true;
                        }
                    }
                }
                else
                {
                    down = true;
                }
            }
            
            bool pressed = false;
            if (key)
            {
                if (mouseDown)
                {
                    if (UnityEngine.Input.touchCount > 0)
                    {
                        UnityEngine.Vector2 touchPos2 = UnityEngine.Input.touches[0].position;
                        // This branch uses the pauseRect stored in the field, which is refreshed
                        // only in the keyDown branch above, possibly on an earlier frame.
                        if (!this.pauseRect.Contains(touchPos2))
                        {
                            pressed = true;
                        }
                    }
                    else
                    {
                        UnityEngine.Vector3 mousePos2 = UnityEngine.Input.mousePosition;
                        if (!this.pauseRect.Contains(mousePos2))
                        {
                            pressed = true;
                        }
                    }
                }
                else
                {
                    pressed = true;
                }
            }
            
            // Pausing forces actiondown false even when a press happened this frame.
            if (!PauseTime.paused && down != false)
            {
                this.actiondown = true;
            }
            else
            {
                this.actiondown = false;
            }

            if (!PauseTime.paused && pressed != false)
            {
                this.action = true;
                this.checkdown = true;
            }
            else
            {
                this.action = false;
                // Hold ends after frame N: on frame N+1, checkdown is still true, so actionup is
                // true and checkdown is cleared. On frame N+2, actionup returns to false. Pausing
                // mid-hold also produces this one-frame actionup.
                if (this.checkdown)
                {
                    this.actionup = true;
                    this.checkdown = false;
                }
                else
                {
                    this.actionup = false;
                }
            }
        }
    }

    public virtual void Main()
    {
    }

}
