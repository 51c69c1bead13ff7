/*
 * Runs the splash screen. After 4 s it fades out, and after another second it resets input,
 * disables the fade, shows a face picture and activates the music object. Only once the face is
 * showing does pause or menu input load MAIN_MENU, and nextLevel keeps that load from being
 * requested twice.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SplashLoad : MonoBehaviour
{
	public FadeIn fade;
	public Texture[] face;
	public Transform music;
	private bool showFace;
	private int totalDistance;
	private bool nextLevel;
	
	public virtual void Awake()
	{
		Screen.SetResolution(1280, 720, true);
	}
	
	public virtual void Start()
	{
		StartCoroutine(LoadLevel());
		totalDistance = PlayerPrefs.GetInt("totalDistance");
	}
	
	public virtual IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(4);
		fade.fadeOut();
		yield return new WaitForSeconds(1);
		InputManager.ResetInput();
		fade.enabled = false;
		showFace = true;
		music.gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		if (showFace && !nextLevel)
		{
			if (InputManager.IsPauseDown() || InputManager.IsMenuAction())
			{
				nextLevel = true;
				Application.LoadLevel("MAIN_MENU");
			}
		}
	}
	
	public virtual void OnGUI()
	{
		if (showFace)
		{
			// The face index is totalDistance / 100000, truncated and capped at 9, so 250000 gives
			// face[2]. A distance of 1000000 or more shows face[10] without the backdrop, so face
			// needs at least 11 entries.
			if (totalDistance >= 1000000)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), face[10]);
			}
			else
			{
				float faceIndex = totalDistance / 100000f;
				if (faceIndex > 9)
				{
					faceIndex = 9;
				}
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
				// Random.value lies in [0, 1], so the picture jitters by up to a pixel on each
				// repaint.
				GUI.Box(new Rect(Random.value, Random.value, Screen.width - Random.value, Screen.height - Random.value), face[(int)faceIndex]);
			}
		}
	}
}
