/*
 * Plays the jump sound when the chosen jump input fires while player1 is grounded. The saved
 * Controls setting picks actionup for 0 and actiondown for any other value.
 */
using System;

[Serializable]
public class SaltoOK : UnityEngine.MonoBehaviour
{
    public SaltoOK()
    {
    }

    public virtual void Awake()
    {
        // Read once, so a change to the setting takes effect only on a new Awake. Defaults to 0 if
        // unset.
        this.control = UnityEngine.PlayerPrefs.GetInt("Controls");
    }

    public virtual void LateUpdate()
    {
        if ((this.control == 0))
        {
            if (this.NewCon.actionup && this.player1.isGrounded)
            {
                Music_Script.Play(this.saltoAudio);
            }
        }
        else if (this.NewCon.actiondown && this.player1.isGrounded)
        {
            Music_Script.Play(this.saltoAudio);
        }
    }

    public virtual void Main()
    {
    }

    public  UnityEngine.CharacterController player1;

    public  UnityEngine.AudioSource saltoAudio;

    public  NewCon NewCon;

    private  int control;
}
