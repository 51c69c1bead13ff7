/*
 * Splash screen that starts two coroutines together: play only waits wait seconds, while load
 * waits LoadInSeconds (3 by default) and then loads the scene at build index 1.
 */
using System;

[Serializable()]
public class PlayLogoAndLoad : UnityEngine.MonoBehaviour
{
    public float wait;
    public float LoadInSeconds;

    public PlayLogoAndLoad()
    {
        wait = 1f;
        LoadInSeconds = 3f;
    }

    public virtual void Start()
    {
        this.StartCoroutine(this.play());
        this.StartCoroutine(this.load());
    }

    public virtual System.Collections.IEnumerator play()
    {
        yield return new UnityEngine.WaitForSeconds(this.wait);
    }

    public virtual System.Collections.IEnumerator load()
    {
        yield return new UnityEngine.WaitForSeconds(this.LoadInSeconds);
        // Loading by index depends on the scene order in the build settings.
        UnityEngine.Application.LoadLevel(1);
    }

    public virtual void Main()
    {
    }

}
