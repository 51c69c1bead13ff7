/*
 * A coroutine waits until any key is held, then stores that frame's typed text as a button name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SetControls : UnityEngine.MonoBehaviour
{
    public SetControls()
    {
    }

    public virtual IEnumerator SetButtonByInput(int i)
    {
        while (!UnityEngine.Input.anyKey) {
            yield return null;
        }
        // An index outside 0 to 6 throws. Keys that type no characters store an empty string.
        this.buttonNames[i] = UnityEngine.Input.inputString;
    }

    public virtual void Main()
    {
    }

    private  string[] buttonNames = new string[7];
}
