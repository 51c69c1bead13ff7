/*
 * Credits screen that scrolls one long text block inside the standard menu rectangle and returns
 * to the main menu on back or any key release. OnGUI lays the text out in a scroll view with
 * padding above and below. On mobile, Update runs its own scroll physics on position: it
 * auto-scrolls, follows touch drags with rubber-band overscroll and eases back inside
 * [SCROLL_RANGE, SCROLL_RANGE + contentHeight - menu height], then writes position into
 * scrollViewVector. The base Update runs last, so its back handling also applies.
 */
using UnityEngine;
using System;

public class GUI_MenuCredits : GUI_MenuBase
{
    private const int BTN_NUM = 0;

    private const string creditsText = "A GAME BY LANTERN FORGE\n\nMARCO BELLANDI \nELIA FERRANTE\n\n-ADDITIONAL CODE-\nIL VIANDANTE\n\n-SOUNDTRACK-\n\nROBERT HALLOWAY\nFotnica Main Theme\nEndless\n\nANDREA MONTI\nCosenz\nCavour\nCairoli\nCadorna\nMemorie\n\n-ADDITIONAL ART-\nSERGIO CALVI\n\n-OUYA PORT-\nFABRIZIO DORI\n\n-SPECIAL THANKS-\nKEVIN ASHBY\nTOM WENDELL\nRAY CORBIN\nENZO GALLI\nGIORGIO ALBERTO NERI\nDAVIDE LOMBARDI\nBRANDON PIKE\nMEGAN FLORES\nSEAN WALLACE\nLAURA MILLER\nGIULIA VENTURI\nHENRI LAMBERT\nOWEN BROOKS\nGRANT\nMARTA CONTI\nIRIS MORGAN\nERIK LINDQVIST\nSALVO ESPOSITO\nFELIX WARD\nCRANIO CREATIONS\nWESLEY\nRICCARDO VALLI\nE-LUDO\nTOMMASO RUSSO\nEMANUELE CARUSO\nSTEFANO GRECO\nBRUNO MARINI\nRACHEL DIXON\nINCREPARE\nLUKAS BRANDT\nALESSIO FONTANA\nSIMONE RIZZI\nDIEGO BARBIERI\nPIETER VOS\nVITTORIO MARCHETTI\nROBERTO GATTI\nGARETH EVANS\nSERENATA\nCHLOE BENNETT\nTESSELODE\nORAZIO VITALE\nNEOLUDICA STAFF\nINDIEVAULT COMMUNITY\nTIGSOURCE COMMUNITY\nOUYA Inc.\n\n-TYPEFACES-\nPIXEL SQUARE BY IVAR\nSUPERPOINT BY NILS HARTMANN\n\n-JAPANESE LOCALIZATION-\nPLAYISM\nNATHAN CROSS\nCALEB HUNT\nKENTA ARAKI\n\nFOR MORE INFO VISIT WWW.LANTERNFORGE.EXAMPLE\nTHANK YOU FOR PLAYING!\n\n©2010-2013 LANTERN FORGE S.R.L. ALL RIGHTS RESERVED";

    public GUISkin guiSkin;
    public Texture mouseOverTexture;
    public Texture buttonDownTexture;

    /// <summary>
    /// Scroll offset of the top of the valid range; also the overscroll distance at which drag
    /// speed falls to zero.
    /// </summary>
    protected float SCROLL_RANGE = 200;

    /// <summary>
    /// True on frames with a touch or a fresh left click.
    /// </summary>
    private bool isTouching = false;
    protected float position;
    /// <summary>
    /// Scroll speed in pixels per second; positive moves toward the end of the text.
    /// </summary>
    protected float velocity;
    protected float currentmousepoint = 0;
    /// <summary>
    /// Touch y from the previous frame, used to turn drags into a per-frame delta.
    /// </summary>
    protected float translatedmousedownpoint = 0;
    /// <summary>
    /// Assumed height of the credits text, 3.5 screens, which sets the lower scroll bound.
    /// </summary>
    protected float contentHeight;

    protected float bottomSpace = 0f;

    void Start() {
        backAction = () => {
            Application.LoadLevel("MAIN_MENU");
        };
        selectTextureWidht = new float[BTN_NUM];
        buttonRect = new Rect[BTN_NUM];
        menuButtonWidth = GUI_Service.getMenuButtonWidth();
        for (int i = 0; i < BTN_NUM; ++i) {
            selectTextureWidht[i] = 0;
        }
        // Opens at SCROLL_RANGE, the top of the valid range.
        scrollViewVector = new Vector2(0, SCROLL_RANGE);
        oldViewVector = new Vector2(0, SCROLL_RANGE);
        position = SCROLL_RANGE;
        contentHeight = Screen.height * 3.5f;
    }

    void Update() {
        if (InputManager.anyKeyUp()) {
            backAction();
        }
        if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
            isTouching = true;
        } else {
            isTouching = false;
        }

        if (GUI_Service.isMobilePlatform()) {
            // On a new touch both points take its y, so the first drag delta is zero.
            if (Input.GetMouseButtonDown(0) && Input.touchCount > 0) {
                Touch lastTouch = Input.touches[0];
                translatedmousedownpoint = lastTouch.position.y;
                currentmousepoint = lastTouch.position.y;
            }
            float menuHeight = GUI_Service.getMenuRect().height;
            float upperBound = SCROLL_RANGE;
            // Example: Screen.height 720 gives contentHeight 2520; with a 600 px menu, lowerBound
            // = 200 + 2520 - 600 = 2120.
            float lowerBound = SCROLL_RANGE + contentHeight - menuHeight;
            // When idle and not flung backward, auto-scroll at 30 px/s, stopping 20 px before the
            // end.
            if (!isTouching && velocity >= 0 && position < (lowerBound - 20f)) {
                velocity = 30f;
            }
            if (Input.touchCount > 0) {
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Moved) {
                    currentmousepoint = touch.position.y;
                }
                float touchDelta = currentmousepoint - translatedmousedownpoint;
                // Velocity follows finger speed, so releasing keeps the fling's momentum.
                velocity = (touchDelta / Time.deltaTime);
                translatedmousedownpoint = currentmousepoint;
                if ((position < upperBound) && (velocity < 0) || (position > lowerBound) && (velocity > 0)) {
                    float dist = position < upperBound ? upperBound - position : position - lowerBound;
                    // Overscroll resistance: 100 px past a bound halves the speed, and 200 px
                    // stops it.
                    velocity *= (1f - Math.Abs(dist) / (SCROLL_RANGE));
                }
            } else {
                if (position < upperBound) {
                    if (velocity > 0) {
                        // Springs back in proportion to the distance: 40 px above the top gives 60
                        // px/s.
                        velocity = 1.5f * Math.Abs((upperBound - position));
                    } else {
                        // Moving further out is pulled back at 1500 px/s².
                        float grav = 100f * 15f * Time.deltaTime;
                        velocity += grav;
                    }
                } else if (position > lowerBound) {
                    if (velocity < 0) {
                        velocity = -1.5f * Math.Abs((position - lowerBound));
                    } else {
                        float grav = 100f * 15f * Time.deltaTime;
                        velocity -= grav;
                    }
                } else {
                    // Inside the range, friction of 100 px/s² slows the scroll and stops it once a
                    // frame's friction exceeds the speed.
                    float grav = 100f * Time.deltaTime;
                    if (grav > Math.Abs(velocity)) {
                        velocity = 0;
                    } else {
                        velocity -= (velocity > 0 ? (1) : (-1)) * grav;
                    }
                }
                oldViewVector = scrollViewVector;
            }

            // The right stick overrides velocity with a fixed 150 px/s while inside the bounds.
            if (InputManager.IsRightAnalogDown() && position < lowerBound) {
                position += 150 * Time.deltaTime;
            } else if (InputManager.IsRightAnalogUp() && position > upperBound) {
                position -= 150 * Time.deltaTime;
            } else {
                position += velocity * Time.deltaTime;
            }
            this.scrollViewVector.y = position;
        }

        base.Update();
    }

    void OnGUI() {
        GUI.skin = guiSkin;

        menuRect = GUI_Service.getMenuRect();

        // Height of nine button rows; in portrait the remainder of the screen below it becomes
        // bottomSpace.
        int menuTotalHeight = (int)(UnityEngine.GUI.skin.button.fixedHeight + UnityEngine.GUI.skin.button.margin.top) * 9 - UnityEngine.GUI.skin.button.margin.top;
        if (!GUI_Service.isLandscape()) {
            bottomSpace = Screen.height - (menuRect.y + menuTotalHeight);
        }

        GUILayout.BeginArea(menuRect);
        GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.CREDITS), "newscore");
        GUILayout.Space(UnityEngine.GUI.skin.button.margin.top);
        scrollViewVector = GUILayout.BeginScrollView(scrollViewVector);
        GUILayout.BeginVertical();
        // 400 px of padding before the text, less bottomSpace in portrait, so the text starts
        // below the visible area.
        float space = SCROLL_RANGE*2f;
        if (!GUI_Service.isLandscape()) {
            space -= bottomSpace;
        }
        GUILayout.Space(space);
        GUILayout.Box(creditsText,"credits");
        // Trailing padding of one menu height lets the last line scroll up fully.
        GUILayout.Space(menuRect.height);
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        if (!GUI_Service.isLandscape()) {
            // Keeps the portrait bottom margin free below the scroll view.
            GUILayout.Space(bottomSpace);
        }
        GUILayout.EndArea();
    }
}
