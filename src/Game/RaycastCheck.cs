/*
 * Shows this renderer only when RAYCASTER is within 1000 units and no collider blocks the line
 * between them.
 */
using UnityEngine;

public class RaycastCheck : MonoBehaviour {
	GameObject player1;
	// Use this for initialization
	public void Start () {
		player1 = GameObject.Find ("RAYCASTER");
	}
	
	// Update is called once per frame
	public void Update () {
		if (Vector3.Distance(transform.position,player1.transform.position) < 1000) {
			// Linecast is true on any hit, so a clear line means visible; the green line appears
			// in the Scene view.
			if (!Physics.Linecast (transform.position, player1.transform.position)) {
				renderer.enabled = true;
				Debug.DrawLine (transform.position, player1.transform.position, Color.green);
			} else
				renderer.enabled = false;
		}
		else
			renderer.enabled = false;
	}
	public void Main () {}
}
