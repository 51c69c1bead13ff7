/*
 * Draws a text progress bar on the attached TextMesh that fills as player1 closes in on arrivo.
 * Start takes the distance from the world origin to arrivo as the full run and divides it into
 * step lengths. Each frame, Update turns the distance still to cover into a count of filled slots
 * and rebuilds the bracketed string. Once every slot is filled, stopcharging freezes the bar.
 * Without an arrivo, the mesh shows a warning text instead.
 */
using System;

[Serializable()]
public class MappaPunti : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform player1;
    public UnityEngine.Transform arrivo;
    private float distanza;
    private float distanzainiziale;
    private float unita;
    public UnityEngine.TextMesh this1;
    private bool stopcharging;
    public UnityEngine.Color color1;
    private int numTacche;

    public MappaPunti()
    {
        numTacche = 10;
    }

    public virtual void Start ()
    {
        // Start skips the step setup when no arrivo is assigned, and Update then takes its warning
        // branch.
        if (this.arrivo != null)
        {
            // The starting distance is measured from the world origin, not from the player, so the
            // bar starts empty only if the player begins at the origin.
            this.distanzainiziale = (UnityEngine.Vector3.Distance(UnityEngine.Vector3.zero, this.arrivo.position));
            // Splits the run into numTacche+1 steps. With arrivo 1100 from the origin, unita is
            // 100, and with 550 left filledMarks is 5.
            this.unita = this.distanzainiziale / (this.numTacche + 1);
        }
        
        // Update writes to this1 on every frame, so a TextMesh on the same object is required.
        this.this1 = (UnityEngine.TextMesh) this.GetComponent(typeof(UnityEngine.TextMesh));
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        if (this.arrivo != null)
        {
            if (!this.stopcharging)
            {
                // The player-to-arrivo distance is recomputed each frame; the bar reads only the
                // current value and keeps no history.
                this.distanza = (UnityEngine.Vector3.Distance(this.player1.position, this.arrivo.position));
                // filledMarks is negative when the player is farther away than the starting distance; the
                // bar then shows all blanks.
                int filledMarks = (int) ((this.distanzainiziale - this.distanza) / this.unita);
                // The string is rebuilt from scratch every frame as "[" plus numTacche characters
                // plus "]", so its length never changes.
                string text = "[";
                for (int i = 0; i < this.numTacche; i++)
                {
                    if (i < filledMarks)
                    {
                        text = text + "|";
                    }
                    else
                    {
                        text = text + " ";
                    }
                }
                text = text + "]";
                this.this1.text = text;
                // The IsInvoking check stops a new COLORA call being queued while one is still
                // pending.
                if (!this.IsInvoking("COLORA"))
                {
                    this.Invoke("COLORA", 0);
                }
                
                // With arrivo 1100 from the origin and unita 100, this fires once the player is
                // within 100 units, since (1100 - 100) / 100 = 10. After that the bar stops
                // updating.
                if ((filledMarks >= this.numTacche))
                {
                    this.stopcharging = true;
                }
            }
        }
        else
        {
            // This text is written on every frame for as long as arrivo is unassigned.
            this.this1.text = "CHECK COURSE END";
        }
    }

    public virtual System.Collections.IEnumerator COLORA()
    {
        ((UnityEngine.TextMesh) this.GetComponent(typeof(UnityEngine.TextMesh))).renderer.material.color = this.color1;
        yield return new UnityEngine.WaitForSeconds(1);
    }

    public virtual void Main()
    {
    }

}
