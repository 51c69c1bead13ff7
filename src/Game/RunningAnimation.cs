/*
 * Matches the character's animation to its CharacterController. The run clip's speed follows
 * forward speed. The run stops while airborne or standing still. After 5 s at rest the idle clip
 * plays, and moving faster than 10 units/s switches back to running after 2 s. stoguardando keeps
 * the idle timer from restarting while the character stays still.
 */
using System;

[Serializable()]
public class RunningAnimation : UnityEngine.MonoBehaviour
{
    public UnityEngine.CharacterController giocatore;
    public UnityEngine.AnimationClip Corsa;
    public UnityEngine.AnimationClip Fermo;
    public float velocita;
    public int massimo;
    private int sonofermo;
    private string animazione;
    private int stoguardando;

    public RunningAnimation()
    {
        velocita = 1f;
        massimo = 200;
        animazione = "string";
    }

    public virtual void Start()
    {
        animazione = this.Corsa.name;
        UnityEngine.Quaternion newRotation = this.transform.rotation;
        newRotation.y = 0;
        this.transform.rotation = newRotation;
        UnityEngine.Quaternion newerRotation = this.transform.rotation;
        newerRotation.z = 0;
        this.transform.rotation = newerRotation;
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        // velocita is only updated while speed is under 2 * massimo, so it stays below 3. At z
        // speed 100 with massimo 200, it is 1 + 100/200 = 1.5.
        if (!(this.giocatore.velocity.z >= 2 * this.massimo))
        {
            this.velocita = 1 + this.giocatore.velocity.z / this.massimo;
        }
        
        if (this.giocatore.isGrounded)
        {
            // The state is looked up by the literal "Corsa", so the Corsa clip must carry that
            // name.
            this.animation["Corsa"].speed = this.velocita;
        }
        
        if (!this.giocatore.isGrounded)
        {
            this.animation.Stop(this.Corsa.name);
        }
        
        // A z speed of exactly 0 is required. Slow creeping never triggers the idle timer.
        if (this.giocatore.velocity.z == 0)
        {
            this.animation.Stop(this.Corsa.name);
            this.StartCoroutine(this.guardando());
        }
        
        if (!(this.giocatore.velocity.z <= 10))
        {
            // Clearing stoguardando lets the next stop start a fresh 5 s idle timer.
            this.stoguardando = 0;
            this.StartCoroutine(this.correndo());
        }
    }

    public virtual System.Collections.IEnumerator guardando()
    {
        if (this.stoguardando == 0)
        {
            this.stoguardando = 1;
            yield return new UnityEngine.WaitForSeconds(5);
            this.animation.Play(this.Fermo.name);
        }
    }

    public virtual System.Collections.IEnumerator correndo()
    {
        // The idle clip's time is moved 10% of the way toward 0 once, before the 2 s wait and the
        // switch back to running.
        this.animation[this.Fermo.name].normalizedTime = UnityEngine.Mathf.Lerp(this.animation[this.Fermo.name].normalizedTime, 0, 0.1f);
        yield return new UnityEngine.WaitForSeconds(2);
        this.animation.Stop(this.Fermo.name);
        this.animation.Play(this.Corsa.name);
    }

    public virtual void Main()
    {
    }

}
