/*
 * Launches players who enter the trigger. Each entering BoxCollider takes a free slot out of four.
 * For lunghezza seconds it is moved on every physics step by potenza along the cannon's rotation
 * angle, and then its slot is freed. The static inacannon flag is set while a launch is running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cannon : MonoBehaviour {
	private readonly int PLAYER_NUM=4;
	 
	
	CharacterController controller;
	
	public float lunghezza=0.5f,potenza=50f;
	public float angle;
	public Vector3 axis=Vector3.zero;
	
	public float blur = 0.05f; 
	[System.NonSerializedAttribute]
	public static float effect;
	[System.NonSerializedAttribute]
	public static bool inacannon;
	
	CharacterController [] players;
	// Use this for initialization
	void Start () {
		players = new CharacterController[PLAYER_NUM];
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.GetType()==typeof(BoxCollider)){
			var i = 0;
			// Finds the first empty slot. If all four are taken, the new entrant is ignored.
			for (; i < PLAYER_NUM && players[i] != null; i++);
			if (i == PLAYER_NUM) return;
			players[i] = other.gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
			
			StartCoroutine(scatto(i));
			GameObject.Find("HUD").SendMessage("startWarp", i);  
		}
	}
	
	
	IEnumerator scatto (int index) {
		// inacannon is static and shared, and it is cleared whenever any launch's wait ends.
		inacannon=true;
		Music_Script.Play(audio);
		yield return  new WaitForSeconds(lunghezza);
		inacannon=false;
		players[index] = null;
	}
	
	void FixedUpdate () {
		transform.rotation.ToAngleAxis (out angle, out axis);
		 
			
			for(var i = 0; i<PLAYER_NUM;i++)
				if(players[i]!=null)
					players[i].Move (new Vector3(0, potenza*Mathf.Sin(Mathf.PI*angle/180), potenza*Mathf.Cos(Mathf.PI*angle/180))); 
		 
	}

	void Main () {
	}
}
