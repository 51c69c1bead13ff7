/*
 * A component with only an empty Main method and no state.
 */
using UnityEngine;

public class NewScore : MonoBehaviour {
	public void Main () {}
}
