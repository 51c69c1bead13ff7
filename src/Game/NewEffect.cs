/*
 * Turns a grayscale camera effect off while the player moves forward faster than bnspeed, and back
 * on once slower.
 */
using UnityEngine;

public class NewEffect : MonoBehaviour {
	public CharacterController player1;
	public GrayscaleEffect bn;
	/// <summary>
	/// Static, so every instance shares one threshold, compared against velocity z.
	/// </summary>
	static public int bnspeed = 700;
	public string nomecamera = "CAMERABNP1";
	/// <summary>
	/// Remembers the last state so enabled is only written when it changes.
	/// </summary>
	public bool bnchanged = false;
	// Use this for initialization
	public void Start () {
		bn = GameObject.Find (nomecamera).GetComponent (typeof(GrayscaleEffect)) as GrayscaleEffect;
	}
	
	// Update is called once per frame
	public void Update () {

		if (player1.velocity.z > bnspeed)
		{
			if (bnchanged == false)
			{
				bnchanged = true;
				bn.enabled = false;
			}
		}
		else
		{
			if (bnchanged)
			{
				bnchanged = false;
				bn.enabled = true;
			}
		}

	}
	public void Main () {}
}
