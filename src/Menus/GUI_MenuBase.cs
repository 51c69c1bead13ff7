/*
 * Shared menu logic for the game's Unity IMGUI screens: each frame Update reads directional and
 * button input from InputManager, moves selectedButtonInt and starts clicks through onClick, while
 * each subclass's OnGUI draws the buttons, records their rectangles in buttonRect and calls
 * buttonAnimationUpdate. A click has two phases. onClick only sets buttonClick and resets
 * animationTime, and the matching clickAction entry runs later, from buttonAnimationUpdate during
 * a repaint, once updateClickAnimation reports that the animation has ended. While buttonClick is
 * set, navigation and further clicks are ignored. A separate unlock state (unlockGUI) replaces
 * menu input with buy/continue handling, and requestPurchase carries a purchase request into the
 * next Update.
 */
using System;
using UnityEngine;

public class GUI_MenuBase : MonoBehaviour {

    /// <summary>
    /// Seconds between repeated steps while a direction stays held.
    /// </summary>
    private const float DELAY_BETWEEN_DIRECTIONS = 0.3f;

    /// <summary>
    /// Countdown to the next allowed step: at 0, the first frame with a direction goes negative,
    /// moves once and reloads 0.3, so a held stick steps about every 0.3 seconds.
    /// </summary>
    private float t = 0f;

    /// <summary>
    /// Set by the buy button on the unlock screen and consumed by the next Update.
    /// </summary>
    protected bool requestPurchase = false;
    /// <summary>
    /// While true, Update handles only the buy and continue buttons, and subclasses draw
    /// showUnlockGUI instead of their menu.
    /// </summary>
    protected bool unlockGUI = false;

    /// <summary>
    /// Lets a subclass react to each directional step with the same flags Update read, after the
    /// built-in up/down move.
    /// </summary>
    public delegate void MoveSelectionDelegate(bool up, bool down, bool left, bool right);

    // menu selection variables
    protected int selectedButtonInt;
    /// <summary>
    /// True from onClick until the click animation finishes, blocking navigation and new clicks in
    /// between.
    /// </summary>
    protected bool buttonClick;

    protected Rect menuRect;

    protected int lastBtn;

    /// <summary>
    /// Seconds since the last onClick; the only input to updateClickAnimation's timing.
    /// </summary>
    protected float animationTime;
    /// <summary>
    /// buttonRect, selectTextureWidht and clickAction are parallel arrays indexed by button number;
    /// subclasses must allocate them, and buttonRect's length bounds downward navigation.
    /// </summary>
    protected Rect[] buttonRect;
    /// <summary>
    /// Current pixel width of each button's highlight texture, grown while hovered and shrunk back
    /// to 0 otherwise.
    /// </summary>
    protected float[] selectTextureWidht;
    protected System.Action[] clickAction;
    protected System.Action prevPageAction;
    protected System.Action nextPageAction;
    protected MoveSelectionDelegate customSelection;

    protected int menuButtonWidth;
    protected System.Action backAction;

    protected int currentPage;
    protected int PAGE_NUM;

    public void Update() {
        // Refreshed every frame so click handlers check the current unlock state.
        unlocked = OuyaGetInfo.GameUnlocked();
        if (requestPurchase) {
            Debug.Log("OuyaSDK.requestPurchase!");
            OuyaGetInfo.RequestPurchase();
            requestPurchase = false;
            if (Application.isEditor) {
                OuyaGetInfo.UnlockGame();
                selectedButtonInt = 0; // fix menu selected button
            }
        }
        animationTime += Time.deltaTime;
        // controller choice or keyboard choice logic
        bool goUp = InputManager.IsUp();
        bool goDown = InputManager.IsDown();
        bool goRight = InputManager.IsRight();
        bool goLeft = InputManager.IsLeft();

        bool isMoving = false;

        // The timer only runs while a direction is held, so a fresh press moves at once and then
        // repeats.
        if (InputManager.IsMovingDirection()) {
            t -= Time.deltaTime;
            if (t < 0f) {
                isMoving = true;
                t = DELAY_BETWEEN_DIRECTIONS;
            }
        } else {
            t = 0f;
        }

       if (unlockGUI) {
            if (InputManager.IsBuyButton()) {
                requestPurchase = true;
                unlockGUI = false;
            } else if (InputManager.IsContinueButton()) {
                unlockGUI = false;
            }
        } else {
            if (isMoving && !buttonClick) {
                // Selection is clamped to 0 and the last button; it never wraps.
                if (goUp && selectedButtonInt > 0) {
                    selectedButtonInt--;
                } else if (goDown && selectedButtonInt < buttonRect.Length - 1) {
                    selectedButtonInt++;
                }

                if (customSelection != null)
                {
                    customSelection(goUp, goDown, goLeft, goRight);
                }

                // Left takes precedence when both left and right are reported.
                if (goLeft && prevPageAction != null) {
                    prevPageAction();
                } else {
                    if (goRight && nextPageAction != null) {
                        nextPageAction();
                    }
                }
            }
            // selectedButtonInt is -1 when the mouse hovers over no button, so no click is
            // started.
            if (!buttonClick && InputManager.IsMenuAction() && selectedButtonInt != -1) {
                onClick(selectedButtonInt);
            }
            // Back is not gated by buttonClick, so it can interrupt a running click animation.
            if (InputManager.IsMenuBack() && backAction != null) {
                Music_Script.Play(audio);
                backAction();
            }
        }
    }

    /// <summary>
    /// Ignored while a click is already animating, so a double press runs the action once.
    /// </summary>
    protected void onClick(int btn) {
        if (!buttonClick) {
            this.buttonClick = true;
            selectedButtonInt = btn;
            animationTime = 0;
            Music_Script.Play(audio);
        }
    }

    /// <summary>
    /// Draws the unlock screen in rows spaced by button height plus a 1/80-screen gap: row 0 title,
    /// row 1 price, row 8 the buy and continue hints; the labels are not interactive, as the
    /// buttons are read in Update.
    /// </summary>
    protected void showUnlockGUI() {
        string [] buttons = new string[] { GUI_Service.getString(GUI_Service.StringEnum.UNLOCK), GUI_Service.getString(GUI_Service.StringEnum.CONTINUE)};

        float myButtonHeihgt = UnityEngine.GUI.skin.button.fixedHeight;
        float spaceHeight = Screen.height/80;
        Rect menuRectNew = GUI_Service.getMenuRect();
        float menuButtonWidth = GUI_Service.getMenuWidth();

        float x = Screen.width / 2 - menuButtonWidth / 2;
        float y = menuRectNew.y;
        int h = 0;
        GUI.Label(new Rect(x, y + h * myButtonHeihgt + h * spaceHeight, menuButtonWidth, myButtonHeihgt), GUI_Service.getString(GUI_Service.StringEnum.UNLOCK), "newscore");
        ++h;

        GUI.Label(new Rect(x, y + h * myButtonHeihgt + h*spaceHeight, menuButtonWidth, myButtonHeihgt), GUI_Service.getString(GUI_Service.StringEnum.BUYNOW)+Notification.price, "area_black");
        ++h;

        h = 8;
        GUI.Label(new Rect(x, y + h * myButtonHeihgt + h*spaceHeight, 40, myButtonHeihgt), buyButton, "label_black");
        GUI.Label(new Rect(x+40, y + h * myButtonHeihgt + h*spaceHeight, 100, myButtonHeihgt),""+buttons[0], "label_black");
        GUI.Label(new Rect(x + 160, y + h * myButtonHeihgt + h * spaceHeight, 40, myButtonHeihgt), continueButton, "label_black");
        GUI.Label(new Rect(x + 200, y + h * myButtonHeihgt + h * spaceHeight, 100, myButtonHeihgt), buttons[1], "label_black");
        ++h;
    }

    protected void buttonAnimationUpdate(Texture aTexture, int btnNum) {
        // Work happens only on Repaint, when layout rectangles are final and drawing is visible.
        if (Event.current.type == EventType.Repaint) {
            if (buttonClick) {
                Rect currTextureRect = new Rect(buttonRect[selectedButtonInt]);
                Rect textureRect = new Rect(currTextureRect);
                bool endAnim = updateClickAnimation(ref textureRect, currTextureRect);
                // The highlight is cleared before the action runs because the action may load
                // another scene, as the START handler does.
                if (endAnim && clickAction != null) {
                    textureRect.width = 0;
                    buttonClick = false;
                    selectTextureWidht[selectedButtonInt] = 0;
                    clickAction[selectedButtonInt]();
                }
                GUI.DrawTexture(textureRect, aTexture);
            } else {
                if (InputManager.IsMouseActive()) {
                    selectedButtonInt = GUI_Service.getButtonTouched(buttonRect,btnNum, ref lastBtn);
                    if (selectedButtonInt != -1) {
                        Rect textureRect = new Rect(buttonRect[selectedButtonInt]);
                        if (selectTextureWidht[selectedButtonInt] < GUI_Service.getButtonSelectorWidth()) {
                            // Eases toward the full selector width, closing dt*5 of the remaining
                            // gap: at 60 fps about 8% per frame.
                            selectTextureWidht[selectedButtonInt] += Time.deltaTime * (GUI_Service.getButtonSelectorWidth() - selectTextureWidht[selectedButtonInt]) * (1f / 0.2f);
                        }
                        textureRect.width = selectTextureWidht[selectedButtonInt];
                        GUI.DrawTexture(textureRect, aTexture);
                    }
                }
            }
            // Highlights of buttons no longer selected shrink by the same rate and snap to 0 once
            // at 1 pixel or less.
            for (int i = 0; i < btnNum; ++i) {
                if (i!=selectedButtonInt && selectTextureWidht[i] > 0) {
                    GUI.DrawTexture(new Rect(buttonRect[i]) { width = selectTextureWidht[i] },aTexture);
                    if (selectTextureWidht[i] > 1f) {
                        selectTextureWidht[i] -= Time.deltaTime * selectTextureWidht[i] * (1 / 0.2f);
                    } else {
                        selectTextureWidht[i] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Three phases of 3/36 s (about 0.083 s) each: the bar grows to half the button width, slides
    /// across, then shrinks against the right edge; returns true after about 0.25 s.
    /// </summary>
    public virtual bool updateClickAnimation(ref Rect animRect, Rect actualRect) {
        float visibleTime = 3f * (1f / 36);
        float actualWidth = actualRect.width / 2;
        if (animationTime < visibleTime) {
            animRect.width = Math.Min(selectTextureWidht[selectedButtonInt], actualWidth * (animationTime / visibleTime));
        } else if (animationTime < visibleTime*2) {
            animRect.width = actualWidth;
            animRect.x = actualRect.x + actualWidth * ((animationTime-visibleTime) / visibleTime);
        } else if (animationTime < visibleTime*3) {
            animRect.width = actualWidth * ((visibleTime- (animationTime - visibleTime*2)) / visibleTime);
            animRect.x = actualRect.xMax - animRect.width;
        } else {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Zeroes the first btn_num rectangles so stale positions no longer match hover tests.
    /// </summary>
    protected void cleanButtonRect(int btn_num) {
        Rect emptyRect = new Rect(0, 0, 0, 0);
        for (int i = 0; i < btn_num; ++i) {
            buttonRect[i] = emptyRect;
        }
    }

    /// <summary>
    /// Scroll offsets used by scrolling subclasses.
    /// </summary>
    protected Vector2 scrollViewVector = Vector2.zero;
    protected Vector2 oldViewVector = Vector2.zero;

    /// <summary>
    /// Starts true and is overwritten on the first Update.
    /// </summary>
    protected bool unlocked = true;

    private int unlockButtonIndex = 0;

    public Texture2D buyButton;
    public Texture2D continueButton;

    public Texture2D confirmButton;
    public Texture2D backButton;

    /// <summary>
    /// Draws a left-aligned row of controller glyphs with their confirm and back captions; the
    /// flexible space pushes them to the left.
    /// </summary>
    protected void addHint(bool canConfirm, bool canGoBack = true) {
        GUILayout.BeginHorizontal();
        if (canConfirm) {
            GUILayout.Label(confirmButton, "label_black", GUILayout.Width(32));
            GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.TO_CONFIRM), "label_black");
            GUILayout.Space(25);
        }
        if (canGoBack) {
            GUILayout.Label(backButton, "label_black", GUILayout.Width(32));
            GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.BACK), "label_black");
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

}
