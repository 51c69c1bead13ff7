/*
 * Shows, once at start, the forward distance from the player in Valori.misura units.
 */
using UnityEngine;

public class PaloDistanza : MonoBehaviour {
	public Transform giocatore;
	
	public TextMesh testo;
	
	int distanza;
	// Use this for initialization
	public void Start () {
		// The cast truncates, e.g. a 250 gap with misura 100 shows 2.
		distanza = (int)((transform.position.z - giocatore.position.z)/Valori.misura);
		testo.text = distanza.ToString();
	}
	public void Main () {}
}
