/*
 * Works like Cannon but for one controller. Any collider that enters becomes controller1 and is
 * pushed for lunghezza seconds along the rotation angle. The static effect eases toward blur
 * during the push and back to 0 afterwards, by timeEffect of the remaining gap on each physics
 * step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cg : MonoBehaviour {
	GameObject player1;
	CharacterController controller1;
	GameObject player2;
	CharacterController controller2;

	public float lunghezza=0.5f,potenza=50f;
	public float angle;
	public Vector3 axis=Vector3.zero;
	public float blur = 0.05f,timeEffect = .1f; 
 	
	[System.NonSerializedAttribute]
	public static float effect;
	[System.NonSerializedAttribute]
	public static bool inacannon;
	bool cannon;
	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter(Collider other) {
	

			// Any collider type triggers this. A new entry replaces controller1 and starts another
			// timer, and the first timer to end clears cannon.
			controller1 = other.gameObject.GetComponent(typeof(CharacterController)) as CharacterController;

			
			StartCoroutine(scatto());
		 
	}
	
	
	IEnumerator scatto () {
		cannon=true;
		inacannon=true;
		Music_Script.Play(audio);
		yield return  new WaitForSeconds(lunghezza);
		cannon=false;
		inacannon=false;
		 
	}
	
	void FixedUpdate () {
		transform.rotation.ToAngleAxis (out angle, out axis);
		if (cannon)
		{	//difference from cannon script
			//sin 10 0.17

			//0.17/cos(90-10)
		
			this.controller1.Move (new Vector3(0,potenza*Mathf.Sin(Mathf.PI*angle/180),potenza*Mathf.Cos(Mathf.PI*angle/180))); 
			// With timeEffect 0.1 and blur 0.05, effect goes 0.005, then 0.0095, and keeps
			// approaching 0.05.
			effect=Mathf.Lerp(effect,blur, timeEffect); 
			 
		}
		else
		{
			effect=Mathf.Lerp(effect, 0f, timeEffect);

		}
	}

	void Main () {
	}
}
