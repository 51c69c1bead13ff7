/*
 * Plays a flip animation and sound when the player lands while moving forward, and otherwise keeps
 * the model upright with x at 0. involo records that the player was airborne, so the flip fires
 * once per landing.
 */
using UnityEngine;

[System.Serializable]
public class Capriola : MonoBehaviour {

	//buon testo per descrivere animate
	//http://docs.unity3d.com/Documentation/Components/class-AnimationClip.html
	
	public CharacterController giocatore;
	public AnimationClip mb;
	public AudioSource AudioCapriola;
 	bool involo = false;
	
	// Update is called once per frame
	void Update () {
	
		if (giocatore.isGrounded == true) {
			
 			if (involo == true) {
		
			if (giocatore.velocity.z >= 0) {
 					animation.Play (mb.name);
					Music_Script.Play(AudioCapriola);
				}
				
				
			}
			// Rotation and x are reset on the ground only after the flip has finished, so the
			// animation is not overridden.
			if (animation.isPlaying == false) {
				transform.rotation = Quaternion.identity;
				
				Vector3 groundPosition = transform.position;
				groundPosition.x=000;
				transform.position = groundPosition;
			}
			involo = false;
		}
		
		if (giocatore.isGrounded == false) {
			involo = true;
 			transform.rotation = Quaternion.identity;
			 
 			Vector3 airPosition = transform.position;
 			airPosition.x=000;
 			transform.position = airPosition;
 
		}
		
		 
	}

	void Main () {
	}
}
