/*
 * Wraps OUYA controller input in static query helpers for the rest of the game. One MonoBehaviour
 * instance configures OuyaInput in Start, rescans controllers every frame while
 * updateControllerList is set, and listens for the system menu button. A menu press sets the
 * shared static isSystemPressed flag. A coroutine clears it a frame later, or the first of
 * IsMenuBack, IsEscapeKeyUp or IsPauseDown to read it clears it. Zero-based player indices are
 * turned into OuyaPlayer by adding one, and the mouse queries report no mouse at all.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Static queries work without an instance, but the menu-button flag is only ever set through the
/// listener callback of a live instance.
/// </summary>
public class InputManager : MonoBehaviour, OuyaSDK.IMenuButtonUpListener
{
    /// <summary>
    /// Read only in Start, where it is passed to SetDeadzone with AxialClip clipping, so changing
    /// it later has no effect on the stick values.
    /// </summary>
    public float deadzone = 0.15f;
    /// <summary>
    /// Like deadzone, this is read only once, in Start.
    /// </summary>
    public float triggerThreshold = 0.1f;

    /// <summary>
    /// Blocks further menu presses until ResetMenuButton runs, so repeated callbacks within the
    /// same frame raise the flag only once.
    /// </summary>
    private static bool canPressSystem = true;
    /// <summary>
    /// Consumed by whichever reader calls first. For example, if IsPauseDown runs before IsMenuBack
    /// in the same frame, IsMenuBack sees false unless A was released.
    /// </summary>
    private static bool isSystemPressed;
    /// <summary>
    /// Public and static so other code can stop the per-frame controller rescan in Update.
    /// </summary>
    public static bool updateControllerList = true;

    public void Start()
    {
        // These statics outlive scenes, so they are reset here in case the flag was left raised.
        isSystemPressed = false;
        canPressSystem = true;

        //IMPORTANT: continous scanning will auto detect new controllers on devices with N key
        OuyaInput.SetContinuousScanning(true);
        OuyaInput.SetSinglePlayerSecure(true);
        OuyaInput.SetDeadzone(DeadzoneType.AxialClip, deadzone);
        OuyaInput.SetTriggerThreshold(triggerThreshold);
        OuyaInput.UpdateControllers();

        // Paired with the unregister in OnDestroy. DontDestroyOnLoad keeps this object, and so
        // this listener, alive across scene loads.
        OuyaSDK.registerMenuButtonUpListener(this);
        DontDestroyOnLoad(gameObject);
    }

    public void OnDestroy()
    {
        OuyaSDK.unregisterMenuButtonUpListener(this);
    }

    public void OuyaMenuButtonUp()
    {
        // Presses that arrive while canPressSystem is false are dropped without effect.
        if (canPressSystem)
        {
            isSystemPressed = true;
            canPressSystem = false;
            Debug.Log("OuyaMenuButtonUp");
            //Reset in 1 frame

            StartCoroutine(ResetMenuButton());
        }
    }

    /// <summary>
    /// A yield of any ordinary value suspends for one frame. Unity resumes the coroutine after the
    /// next frame's Update calls, so code in that Update can still see the flag before it clears.
    /// </summary>
    IEnumerator ResetMenuButton()
    {
        yield return (true);
        isSystemPressed = false;
        canPressSystem = true;
    }

    public void OuyaMenuAppearing()
    {
    }

    public void OuyaOnPause()
    {
    }

    public void OuyaOnResume()
    {
    }

    public void Update()
    {
        // Rescans every frame while the flag is true. The first scan already happened in Start.
        if (updateControllerList)
        {
            OuyaInput.UpdateControllers();
        }
    }



    /* ----- Mouse functions ----- */

    public static bool IsMouseButtonLeftDown()
    {
        // Always returns false and logs a warning on every call, so polling this each frame fills
        // the log.
        Debug.LogWarning("GetMouseButtonDown not working on OUYA");
        return false;
    }

    public static bool IsMouseButtonRightDown()
    {
        Debug.LogWarning("GetMouseButtonDown not working on OUYA");
        return false;
    }

    /// <summary>
    /// Mouse axes always read zero, as do GetMouseY, IsMouseMoved and IsMouseActive below.
    /// </summary>
    public static float GetMouseX()
    {
        return 0.0f;
    }

    public static float GetMouseY()
    {
        return 0.0f;
    }


    /* ----- Keys shortcuts ----- */
    public static bool PrevPage()
    {
        // Needs the stick or D-pad x past 0.5, so a stick at -0.3 with the D-pad idle gives false.
        // A held direction stays true every frame rather than firing once.
        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x < -0.5 || OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x < -0.5;
    }

    public static bool NextPage()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x > 0.5 || OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x > 0.5;
    }

    /// <summary>
    /// Fires on the frame player one releases O or U.
    /// </summary>
    public static bool IsMenuAction()
    {
        return OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P01) ||
            OuyaInput.GetButtonUp(OuyaButton.U, OuyaPlayer.P01);
    }

    public static bool GetConfirm(int player)
    {
        // Player 0 becomes (OuyaPlayer)1, so callers pass zero-based indices.
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        return OuyaInput.GetButton(OuyaButton.O, p);
    }

    public static bool GetConfirmUp(int player)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        return OuyaInput.GetButtonUp(OuyaButton.O, p);
    }

    public static bool IsMenuBack()
    {
        // True on release of A or a pending menu press, and it consumes the menu flag.
        bool isDown = OuyaInput.GetButtonUp(OuyaButton.A, OuyaPlayer.P01) || isSystemPressed;
        isSystemPressed = false;
        return isDown;
    }

    public static float GetMovementX()
    {
        // Sums stick and D-pad without clamping. A stick at 0.8 with the D-pad right gives 1.8,
        // and a stick at 0.5 with the D-pad left gives -0.5.
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x + OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x);
    }

    public static float GetMovementY()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).y + OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).y);
    }

    /// <summary>
    /// These variants read only the left stick, or only the D-pad, and do not combine them.
    /// </summary>
    public static float GetMovementXAnalog()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x);
    }

    public static float GetMovementYAnalog()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).y);
    }

    public static float GetMovementXDigital()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x);
    }

    public static float GetMovementYDigital()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).y);
    }

    public static bool GetRotateCameraButton()
    {
        // True while any of the four shoulder buttons or triggers is held.
        return OuyaInput.GetButton(OuyaButton.LB, OuyaPlayer.P01) ||
            OuyaInput.GetButton(OuyaButton.LT, OuyaPlayer.P01) ||
            OuyaInput.GetButton(OuyaButton.RB, OuyaPlayer.P01) ||
            OuyaInput.GetButton(OuyaButton.RT, OuyaPlayer.P01);
    }

    /// <summary>
    /// Any positive value counts, unlike the 0.5 threshold in PrevPage. Small stick values that get
    /// past the deadzone set in Start already report up.
    /// </summary>
    public static bool IsUp(int player = 0)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, p).y > 0 ||
            OuyaInput.GetJoystick(OuyaJoystick.DPad, p).y > 0;
    }

    public static bool IsDown(int player = 0)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, p).y < 0 ||
            OuyaInput.GetJoystick(OuyaJoystick.DPad, p).y < 0;
    }

    public static bool IsRight(int player = 0)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, p).x > 0 ||
            OuyaInput.GetJoystick(OuyaJoystick.DPad, p).x > 0;
    }

    public static bool IsLeft(int player = 0)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, p).x < 0 ||
            OuyaInput.GetJoystick(OuyaJoystick.DPad, p).x < 0;
    }

    public static bool IsUpDigital()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).y > 0;
    }

    public static bool IsDownDigital()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).y < 0;
    }

    public static bool IsRightDigital()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x > 0;
    }

    public static bool IsLeftDigital()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x < 0;
    }

    public static bool IsUpAnalog()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).y > 0;
    }

    public static bool IsDownAnalog()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).y < 0;
    }

    public static bool IsRightAnalog()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x > 0;
    }

    public static bool IsLeftAnalog()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x < 0;
    }

    public static bool IsRightAnalogUp()
    {
        // Uses the right stick with a 0.5 threshold, in both directions.
        return OuyaInput.GetJoystick(OuyaJoystick.RightStick, OuyaPlayer.P01).y > 0.5;
    }

    public static bool IsRightAnalogDown()
    {
        return OuyaInput.GetJoystick(OuyaJoystick.RightStick, OuyaPlayer.P01).y < -0.5;
    }

    public static bool IsMovingDirection(int player)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        // Uses exact non-zero tests, so any stick value left after the deadzone counts as
        // movement.
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, p).x != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, p).y != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.DPad, p).x != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.DPad, p).y != 0);
    }

    /// <summary>
    /// Same checks as the per-player overload, fixed to player one.
    /// </summary>
    public static bool IsMovingDirection()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).y != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).y != 0);
    }

    public static bool IsMovingDirectionDigital()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).x != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.DPad, OuyaPlayer.P01).y != 0);
    }

    public static bool IsMovingDirectionAnalog()
    {
        return (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).x != 0) ||
            (OuyaInput.GetJoystick(OuyaJoystick.LeftStick, OuyaPlayer.P01).y != 0);
    }

    public static bool IsMouseMoved()
    {
        return false;
    }

    public static void ResetInput()
    {
        // Delegates straight to OuyaInput.ResetInput.
        OuyaInput.ResetInput();
    }

    public static bool IsActionButtonDown()
    {
        // True only on the frame O goes down, whereas GetActionButton below stays true while O is
        // held.
        return OuyaInput.GetButtonDown(OuyaButton.O, OuyaPlayer.P01);
    }

    public static bool GetActionButton()
    {
        return OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.P01);
    }

    public static bool IsEscapeKeyUp()
    {
        // SELECT release or a pending menu press. Like IsMenuBack, it clears the shared flag.
        bool isSelected = OuyaInput.GetButtonUp(OuyaButton.SELECT, OuyaPlayer.P01) || isSystemPressed;
        isSystemPressed = false;
        return isSelected;
    }

    public static bool IsMouseActive()
    {
        return false;
    }

    public static bool anyKeyDown(int player) 
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        // Covers eleven buttons: A, O, U, the shoulders and triggers, and the four D-pad
        // directions. SELECT, START and Y are not included.
        return OuyaInput.GetButtonDown(OuyaButton.A, p) ||
            OuyaInput.GetButtonDown(OuyaButton.O, p) ||
            OuyaInput.GetButtonDown(OuyaButton.U, p) ||
            OuyaInput.GetButtonDown(OuyaButton.LB, p) ||
            OuyaInput.GetButtonDown(OuyaButton.LT, p) ||
            OuyaInput.GetButtonDown(OuyaButton.RB, p) ||
            OuyaInput.GetButtonDown(OuyaButton.RT, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DD, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DU, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DL, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DR, p);
    }

    public static bool anyKeyUp(int player = 0)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        // Same eleven buttons, tested for release. The player defaults to 0.
        return OuyaInput.GetButtonUp(OuyaButton.A, p) ||
            OuyaInput.GetButtonUp(OuyaButton.O, p) ||
            OuyaInput.GetButtonUp(OuyaButton.U, p) ||
            OuyaInput.GetButtonUp(OuyaButton.LB, p) ||
            OuyaInput.GetButtonUp(OuyaButton.LT, p) ||
            OuyaInput.GetButtonUp(OuyaButton.RB, p) ||
            OuyaInput.GetButtonUp(OuyaButton.RT, p) ||
            OuyaInput.GetButtonUp(OuyaButton.DD, p) ||
            OuyaInput.GetButtonUp(OuyaButton.DU, p) ||
            OuyaInput.GetButtonUp(OuyaButton.DL, p) ||
            OuyaInput.GetButtonUp(OuyaButton.DR, p);
    }

    public static bool anyKey(int player)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        // Same eleven buttons, tested while held.
        return OuyaInput.GetButton(OuyaButton.A, p) ||
            OuyaInput.GetButton(OuyaButton.O, p) ||
            OuyaInput.GetButton(OuyaButton.U, p) ||
            OuyaInput.GetButton(OuyaButton.LB, p) ||
            OuyaInput.GetButton(OuyaButton.LT, p) ||
            OuyaInput.GetButton(OuyaButton.RB, p) ||
            OuyaInput.GetButton(OuyaButton.RT, p) ||
            OuyaInput.GetButton(OuyaButton.DD, p) ||
            OuyaInput.GetButton(OuyaButton.DU, p) ||
            OuyaInput.GetButton(OuyaButton.DL, p) ||
            OuyaInput.GetButton(OuyaButton.DR, p);
    }

    public static bool isKeyDown(int player)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        // Checks exactly the same buttons and edge as anyKeyDown.
        return OuyaInput.GetButtonDown(OuyaButton.A, p) ||
            OuyaInput.GetButtonDown(OuyaButton.O, p) ||
            OuyaInput.GetButtonDown(OuyaButton.U, p) ||
            OuyaInput.GetButtonDown(OuyaButton.LB, p) ||
            OuyaInput.GetButtonDown(OuyaButton.LT, p) ||
            OuyaInput.GetButtonDown(OuyaButton.RB, p) ||
            OuyaInput.GetButtonDown(OuyaButton.RT, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DD, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DU, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DL, p) ||
            OuyaInput.GetButtonDown(OuyaButton.DR, p);
    }

    public static bool isKeyPressed(int player)
    {
        OuyaPlayer p = (OuyaPlayer)(player + 1);

        // Checks exactly the same buttons as anyKey.
        return OuyaInput.GetButton(OuyaButton.A, p) ||
            OuyaInput.GetButton(OuyaButton.O, p) ||
            OuyaInput.GetButton(OuyaButton.U, p) ||
            OuyaInput.GetButton(OuyaButton.LB, p) ||
            OuyaInput.GetButton(OuyaButton.LT, p) ||
            OuyaInput.GetButton(OuyaButton.RB, p) ||
            OuyaInput.GetButton(OuyaButton.RT, p) ||
            OuyaInput.GetButton(OuyaButton.DD, p) ||
            OuyaInput.GetButton(OuyaButton.DU, p) ||
            OuyaInput.GetButton(OuyaButton.DL, p) ||
            OuyaInput.GetButton(OuyaButton.DR, p);
    }

    public static bool IsPauseDown()
    {
        // Reports release, not press, of SELECT or START, or a pending menu press, and consumes
        // the menu flag.
        bool isDown = OuyaInput.GetButtonUp(OuyaButton.SELECT, OuyaPlayer.P01) ||
            OuyaInput.GetButtonUp(OuyaButton.START, OuyaPlayer.P01) || isSystemPressed;
        isSystemPressed = false;
        return isDown;
    }

    public static bool GetQuickRestart()
    {
        // GetQuickRestart and RestartLevel both return the Y release for player one, so either one
        // will see the same frame's release.
        return OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P01);
    }

    public static bool RestartLevel()
    {
        return OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P01);
    }

    public static bool IsBuyButton()
    {
        // Same O-release test that IsMenuAction uses, so both can be true on the same frame.
        return OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P01);
    }

    public static bool IsContinueButton()
    {
        // A release for player one, the same test IsMenuBack makes apart from the menu flag.
        return OuyaInput.GetButtonUp(OuyaButton.A, OuyaPlayer.P01);
    }
}
