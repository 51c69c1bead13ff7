/*
 * Switches audio and camera effects based on how far the player's forward (z) velocity is above
 * boomSpeed. Start finds a glow effect and a grayscale effect on two cameras found by name, copies
 * boomSpeed into the static speed1 and zeroes the static gold. Update latches a one-shot boom
 * sound and picks one of four speed bands each frame. FixedUpdate adds to gold on every physics
 * step spent above boomSpeed.
 */
using System;

[Serializable]
public class SBBU : UnityEngine.MonoBehaviour
{
    public SBBU()
    {
        this.boomSpeed = 600;
        this.blur = 0.12f;
        this.soglia = 0.1f;
        this.noGlow = true;
        this.nomecamera = "CAMERACOLORI1";
        this.nomecamera2 = "CAMERABNP1";
    }

    static SBBU()
    {
    }

    public virtual void Start()
    {
        SBBU.speed1 = this.boomSpeed;
        SBBU.gold = 0;
        // The lookups run only once, so both cameras must exist when Start runs.
        this.glow = UnityEngine.GameObject.Find(this.nomecamera).GetComponent(typeof(GlowEffect)) as GlowEffect;
        this.bn = UnityEngine.GameObject.Find(this.nomecamera2).GetComponent(typeof(GrayscaleEffect)) as GrayscaleEffect;
    }

    public virtual void Update()
    {
        // With boomSpeed 600, the sound fires once when z passes 595. The latch is rearmed only
        // after z falls below 595.
        if (!(this.player1.velocity.z <= (this.boomSpeed - 5)) && !this.boomPlayed)
        {
            Music_Script.Play(this.boomSound);
            this.boomPlayed = true;
        }
        if (!(this.player1.velocity.z >= (this.boomSpeed - 5)) && this.boomPlayed) this.boomPlayed = false;
        // With boomSpeed 600: z 610 takes the first band (600 to 625), z 650 the second (625 to
        // 700), z 700 or more the third, and z 600 or less the else branch.
        if (!(this.player1.velocity.z <= this.boomSpeed))
        {
            if (!(this.player1.velocity.z >= (this.boomSpeed + 25)))
            {
                UnityEngine.AudioListener.volume = (UnityEngine.PlayerPrefs.GetFloat("Volume", 0) * 0.5f);
                this.reverb1.enabled = true;
                this.vento.volume = 0f;
                if (this.noGlow)
                {
                    this.glow.glowTint.r = 1f;
                    this.glow.glowTint.g = 0.7f;
                    this.glow.glowTint.b = 0f;
                    this.noGlow = false;
                }
                // Starting from 0, effect goes 0.06, 0.09, 0.105. Once it passes soglia, blurring
                // stays true and effect decays by 10% per frame until speed drops to boomSpeed or
                // below.
                if (!this.blurring) Cannon.effect = UnityEngine.Mathf.Lerp(Cannon.effect, this.blur, 0.5f);
                if (!(Cannon.effect <= this.soglia))
                {
                    this.blurring = true;
                }
                if (this.blurring) Cannon.effect = UnityEngine.Mathf.Lerp(Cannon.effect, 0f, 0.1f);
            }
            else if (!(this.player1.velocity.z >= (this.boomSpeed + 100)))
            {
                UnityEngine.AudioListener.volume = (UnityEngine.PlayerPrefs.GetFloat("Volume", 0) * 0);
                this.vento.volume = 0f;
                // Each channel drifts by the difference of two values from 0 to 1, so it moves by
                // -1 to 1 per frame with no clamp.
                this.glow.glowTint.r = this.glow.glowTint.r + UnityEngine.Random.value - UnityEngine.Random.value;
                this.glow.glowTint.g = this.glow.glowTint.g + UnityEngine.Random.value - UnityEngine.Random.value;
                this.glow.glowTint.b = this.glow.glowTint.b + UnityEngine.Random.value - UnityEngine.Random.value;
            }
            else
            {
                UnityEngine.AudioListener.volume = (UnityEngine.PlayerPrefs.GetFloat("Volume", 0) * 1);
                this.glow.glowTint = UnityEngine.Color.black;
                this.reverb1.enabled = true;
                this.vento.volume = 1f;
                this.vento.pitch = UnityEngine.Random.value;
                this.bn.enabled = false;
            }
        }
        else
        {
            UnityEngine.AudioListener.volume = UnityEngine.PlayerPrefs.GetFloat("Volume", 0);
            if (!this.noGlow)
            {
                this.glow.glowTint = UnityEngine.Color.black;
                this.noGlow = true;
            }
            if (!(Cannon.effect <= this.soglia)) Cannon.effect = UnityEngine.Mathf.Lerp(Cannon.effect, 0f, 0.1f);
            this.blurring = false;
            this.reverb1.enabled = false;
            this.vento.volume = 0.5813954f;
        }
    }

    public virtual void FixedUpdate()
    {
        // Counting in fixed steps ties gold to time above boomSpeed, not to frame rate.
        if (!(this.player1.velocity.z <= this.boomSpeed)) SBBU.gold++;
    }

    public virtual void Main()
    {
    }

    public  UnityEngine.CharacterController player1;

    /// <summary>
    /// Compared with player1's z velocity in units per second.
    /// </summary>
    public  int boomSpeed;

    public  float blur;

    /// <summary>
    /// Blur level at which the pulse stops rising and starts decaying.
    /// </summary>
    public  float soglia;

    private  bool blurring;

    private  bool boomPlayed;

    public  bool noGlow;

    [System.NonSerialized]
    public static int gold;

    public  UnityEngine.AudioSource boomSound;

    public  UnityEngine.AudioReverbFilter reverb1;

    public  UnityEngine.AudioSource vento;

    public  GlowEffect glow;

    public  GrayscaleEffect bn;

    private  string nomecamera;

    private  string nomecamera2;

    [System.NonSerialized]
    public static int speed1;
}
