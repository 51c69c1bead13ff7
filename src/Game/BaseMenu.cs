/*
 * Handles up and down menu navigation over a list of labelled buttons and runs the action of the
 * selected one, and gives subclasses empty virtual hooks to override. Subclasses fill buttonLabels
 * and clickAction. Update indexes clickAction with selectedButtonInt, whose range comes from
 * buttonLabels, so both arrays must be the same length. Update also refreshes the unlocked flag
 * every frame from OuyaGetInfo.
 */
using UnityEngine;

[System.Serializable]
public class BaseMenu : MonoBehaviour {

	protected string[] buttonLabels;
	protected int selectedButtonInt;

	/// <summary>
	/// Countdown in seconds until the next step while a direction is held. It is reset to 0 when no
	/// direction is held, so a fresh press moves at once.
	/// </summary>
	protected float t;
	protected float lastTime;

	protected bool buttonClick = false;
	protected System.Action[] clickAction;
	
	protected bool unlocked = true;
	protected bool requestPurchase;
	/// <summary>
	/// Asks OuyaGetInfo for a purchase and clears the pending flag. In the editor it also unlocks
	/// straight away and puts the selection back on the first button.
	/// </summary>
	protected void RequestPurchase(){
		Debug.Log("OuyaSDK.requestPurchase!");
		
		OuyaGetInfo.RequestPurchase();
		requestPurchase = false;
		if (Application.isEditor) {
		    OuyaGetInfo.UnlockGame();
		    selectedButtonInt = 0;
		}
	}
	
	public virtual void Update()
    {
        unlocked = OuyaGetInfo.GameUnlocked();

        bool up = InputManager.IsUp(0);
	    bool down = InputManager.IsDown(0);
        bool right = InputManager.IsRight(0);
        bool left = InputManager.IsLeft(0);
        bool ok = false;
        if (InputManager.IsMovingDirection())
        {
            // Uses real time, so menus keep stepping when Time.timeScale is 0. Held for 1 s, the
            // selection steps at about 0, 0.3, 0.6 and 0.9 s.
            t -= Time.realtimeSinceStartup - lastTime;
            if (t < 0)
            {
                ok = true;
                t = 0.3f;
            }
        }
        else t = 0;
        lastTime = Time.realtimeSinceStartup;
        
        if (ok)
        {
            // Keeps the selection within 0 to buttonLabels.Length - 1. When up and down are both
            // held, up wins.
            if (up && selectedButtonInt > 0)
                selectedButtonInt--;
            else if (down && selectedButtonInt < buttonLabels.Length - 1)
                selectedButtonInt++;
        }
        
        // A selection of -1, or buttonClick set by a subclass, stops the action from running.
        if (!buttonClick && InputManager.IsMenuAction() && selectedButtonInt != -1)
            clickAction[selectedButtonInt]();
    }
	public virtual void Start(){}
	public virtual System.Collections.IEnumerator PlayerReachedTarget(Transform player){ yield break; }
	public virtual void UpdateRank(){}
	public virtual System.Collections.IEnumerator ResetPlayerPosition(int index){ yield break; }
	public virtual System.Collections.IEnumerator ResetLevel(){ yield break; }
	public virtual void OnGUI(){}
}
