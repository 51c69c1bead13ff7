/*
 * On the first trigger entry, disables the camera found by name and sets static dead; later
 * entries do nothing.
 */
using UnityEngine;

public class Death : MonoBehaviour {

	public GameObject camera1;
	
	public static bool dead;
	
	public void Start () {
		camera1 = GameObject.Find("CAMERABNP1");
		dead = false;
	}
	
	public void OnTriggerEnter(){
		if(dead == false){
			camera1.camera.enabled = false;
			dead = true;
		}
	}
}
