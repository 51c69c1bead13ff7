using UnityEngine;

public class Quit : MonoBehaviour
{
	// Update is called once per frame
	public void Update () 
	{
		// GetKey repeats every frame while held; Quit does nothing in the editor.
		if (Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}
	public void Main()
	{
	}
}
