/*
 * Runs a one-shot pickup when something enters the trigger. A coroutine sets ColorScore flags,
 * emits particles for one second, plays the sound pitched by Valori.bonusPoints and adds one to
 * it. distrutto blocks repeats until Reset clears it.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerExplode : MonoBehaviour
{
    private bool distrutto;

    public TriggerExplode()
    {
    }

    public virtual void Reset()
    {
        distrutto = false;
        particleEmitter.emit = false;
    }

    public virtual void OnTriggerEnter()
    {
        StartCoroutine_Auto(Animazione());
    }

    public virtual System.Collections.IEnumerator Animazione()
    {
        if (!distrutto) {
            ColorScore.bonus = false;
            ColorScore.bonus = true;
            ColorScore.Color1 = 0;
            particleEmitter.emit = true;
            Music_Script.Play(audio);
            Valori.bonusPoints += 1;
            // bonusPoints is a float, so nothing is truncated: starting at 0.1, it becomes 1.1
            // after one pickup, which gives a pitch of 0.111.
            audio.pitch = Valori.bonusPoints / 100 + 0.1f;
            distrutto = true;
            yield return new WaitForSeconds(1f);
            particleEmitter.emit = false;
        }
    }

    public virtual void Main()
    {
    }
}
