/*
 * Plays this object's audio once, the first physics step the player is within attiva units.
 */
using UnityEngine;

public class Porta : MonoBehaviour {
	public Transform player1;
	
	float distanza;
	public int attiva=100;
	/// <summary>
	/// Stays true, so leaving and returning never replays the sound.
	/// </summary>
	bool played=false;
	
	public void FixedUpdate () {
		
		distanza=Vector3.Distance(player1.position, transform.position);
		
		if (distanza < attiva && !played) {
			Music_Script.Play(audio);
			played = true;
		}
	}
	public void Main () {}
}
