/*
 * Loading-screen script that shows the localized LOADING text and stops InputManager from updating
 * its controller list. It then starts loading, in the background, the scene named by the
 * CurrentLevel preference.
 */
using System;
using UnityEngine;

[Serializable]
public class loading : MonoBehaviour
{
	public GUIText loadingGUIText;
	public AsyncOperation async;
	public float frequence;
	public int dotCount;
	private string loadingText;
	private int count;
	private float timer;

	public loading()
	{
		frequence = 1f;
		dotCount = 4;
	}

	public virtual void Start()
	{
		loadingText = GUI_Service.getString(GUI_Service.StringEnum.LOADING);
		loadingGUIText.text = loadingText;
		InputManager.updateControllerList = false;
		async = Application.LoadLevelAsync(PlayerPrefs.GetString("CurrentLevel"));
	}

	public virtual void Update()
	{
		float progress = async.progress;
	}

	public virtual void Main()
	{
	}
}
