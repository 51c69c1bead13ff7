/*
 * Shows a full-screen intro image while it logs in to the server, then loads the main menu. Start
 * launches two coroutines together: login posts the stored credentials with an MD5 hash, and a
 * ten-second timer loads the menu no matter what. A reply with text is parsed into
 * LoginManager.user_id_volatile, and the menu loads one second later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Begin : MonoBehaviour
{
	private string secretKey;

	private string loginIdUrl;

	private string GlobalUrl;

	public Texture intro;

	public GUISkin mySkin;

	public int logintrials;

	public Begin()
	{
		secretKey = "YOUR_SECRET_KEY";
		loginIdUrl = "login.php?";
		GlobalUrl = "http://www.game-server.example/";
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), intro, "faccia");
	}

	public virtual void Start()
	{
		// Writes the default only when no URL is stored, so an address saved earlier is kept.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("GlobalUrl")))
		{
			PlayerPrefs.SetString("GlobalUrl", "http://www.game-server.example/");
		}
		PlayerPrefs.SetFloat("Volume", 1f);
		StartCoroutine(login());
		// Runs in parallel with login, so the menu still loads if the server never answers.
		StartCoroutine(loadiffail());
	}

	public virtual void Update()
	{
		if (!IsInvoking("login"))
		{
		}
	}

	public virtual IEnumerator loadiffail()
	{
		yield return new WaitForSeconds(10f);
		Application.LoadLevel("MAIN_MENU");
	}

	public virtual IEnumerator goToMenu()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("MAIN_MENU");
	}

	public virtual IEnumerator login()
	{
		string hash = Md5.Md5Sum(PlayerPrefs.GetString("name") + PlayerPrefs.GetString("password") + secretKey);
		string my_url = PlayerPrefs.GetString("GlobalUrl") + loginIdUrl + "name=" + WWW.EscapeURL(PlayerPrefs.GetString("name")) + "&email=" + WWW.EscapeURL(PlayerPrefs.GetString("email")) + "&hash=" + hash;
		WWWForm form = new WWWForm();
		form.AddField("password", PlayerPrefs.GetString("password"));
		WWW hs_get = new WWW(my_url, form);
		yield return hs_get;
		if (!string.IsNullOrEmpty(hs_get.error))
		{
			Debug.Log("There was an error getting the user ID: " + hs_get.error);
			StartCoroutine(goToMenu());
		}
		else if (!string.IsNullOrEmpty(hs_get.text))
		{
			LoginManager.user_id_volatile = UnityBuiltins.parseInt(hs_get.text.ToString());
			StartCoroutine(goToMenu());
		}
		else if (logintrials < 4)
		{
			getUser_id_Retry();
		}
		else
		{
			Debug.Log("Unable to connect to server");
		}
	}

	public virtual void getUser_id_Retry()
	{
		StartCoroutine(login());
		logintrials++;
	}

	public virtual void Main()
	{
	}
}
