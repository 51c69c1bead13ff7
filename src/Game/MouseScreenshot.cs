/*
 * Survives scene loads and saves a numbered PNG screenshot whenever N is pressed.
 */
using UnityEngine;



public class MouseScreenshot : MonoBehaviour
{
	public int screenshotCount = 0;

	public void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public void Update()
	{
		if (Input.GetKeyDown("n"))
		{
			// Incremented first, so the first file is Screenshot-1.png.
			screenshotCount++;
			Application.CaptureScreenshot("Screenshot-" + screenshotCount.ToString() + ".png");
		}
	}
	public void Main()
	{
	}
}
