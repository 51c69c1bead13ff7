/*
 * When the GUI button is pressed, posts a fixed status message to Twitter's statuses/update
 * endpoint. The credentials go in the URL as user:password and the message goes in a form field
 * named status.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Twitter : MonoBehaviour {

	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (10, 150, 160, 40), "Twitter Send"))
			StartCoroutine(TwitterSend("example_user", "YOUR_TWITTER_PASSWORD", "Testing twitter high score for #fotonica"));
		
	}
	
	
	//USAGE: StartCoroutine(TwitterSend ("test", "test123", "testmessage"));
	IEnumerator TwitterSend (string username, string password, string message){
		
		string twitterURL = "https://" + username + ":" + password + "@twitter.com/statuses/update.json";
		
		WWWForm twitterForm = new WWWForm ();
		
		twitterForm.AddField ("status", message);
		
		WWW WWWpost = new WWW (twitterURL, twitterForm);

		yield return WWWpost;
		if (!string.IsNullOrEmpty(WWWpost.error)){
			print("Twitter posting error");
		} else {
			// On success, logs the endpoint with the credentials removed from it.
			Debug.Log (twitterURL.Replace(username + ":" + password + "@", ""));
		}
		
	}

	
	void Main () {
	}
}
