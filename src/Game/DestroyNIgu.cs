// This script destroys tagged gameobjects that are more than the variable num behind the player;

using UnityEngine;

public class DestroyNIgu : MonoBehaviour {

	public int num = 200;
	public Transform player1;
	public string tag1 = "nometag";
	public GameObject[] tagToDestroy;


	public void Awake() {
		// Tagged objects are gathered once; ones spawned later are never destroyed here.
		tagToDestroy = GameObject.FindGameObjectsWithTag(tag1);
	}


	public void Update () {

		for (int i = 0; i < tagToDestroy.Length; i++) {
			// Destroyed entries test false, so they are skipped.
			if (tagToDestroy[i]) {
				if (tagToDestroy[i].transform.position.z + num < player1.position.z)
					Destroy(tagToDestroy[i]);
			}
		}

	}
}
