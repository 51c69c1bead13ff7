/*
 * Reports a play session to a web backend whose base address comes from the GlobalUrl preference.
 * Start sends the session details and also asks for the new session id, using the user and the
 * same local start time. The id is kept in the static current_sessionid, where 0 means no session.
 * A GUI button later sends results for that id through closeSession. Each request is a GET URL
 * carrying an Md5.Md5Sum hash of the id or user id joined with secretKey.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Startsession : MonoBehaviour
{

	[System.NonSerializedAttribute]
	public static int current_sessionid;
	
	private string secretKey = "YOUR_SECRET_KEY"; 
	private string addSessionUrl = "addsession.php?";
	private string closeSessionUrl = "add_session_results.php?";
	private string getSessionIdUrl = "get_session_id.php?";
	
	private int fakeuser = 1;
	private int fakescore = 1000;
	private int fakedifficulty = 1;
	private string fakeurl = "dsfsdf";
	
	[System.NonSerializedAttribute]
	public static int current_userid=1;
	// Use this for initialization
	void Start ()
	{
		var session_start_local = System.DateTime.Now; 
		
		StartCoroutine(initSession(session_start_local, SystemInfo.graphicsDeviceName, SystemInfo.graphicsShaderLevel, 1, 1, current_userid, 1, 1, 1, 1));
		// Both requests start in the same frame, so the id lookup does not wait for initSession to
		// finish.
		StartCoroutine(getSessionID(current_userid,session_start_local));
	}
	IEnumerator getSessionID (object user_id, object session_start_local) 
	{
		// Sends the same DateTime as initSession, converted with ToString and URL-escaped.
		string my_url = PlayerPrefs.GetString("GlobalUrl")+getSessionIdUrl+"user_id="+user_id+"&session_start_local="+WWW.EscapeURL(session_start_local.ToString());
		
		
		
		 
		WWW hs_get = new WWW(my_url);
		yield return hs_get;
 
		// A network error leaves the id at 0 and is not retried.
		if(!string.IsNullOrEmpty(hs_get.error))
		{
			print("There was an error getting the session ID: " + hs_get.error);
			current_sessionid=0;
		}
		else
		{
			string queryResult = hs_get.text;
			if(!string.IsNullOrEmpty(queryResult))
			{
			   // int.Parse throws on a body that is not a number, which ends the coroutine without
			   // setting the id.
			   current_sessionid=int.Parse(queryResult);
			}
			else
			{
				current_sessionid=0;
				// An empty body starts a new lookup at once, with no delay and no limit on
				// retries.
				getSessionID_Retry(user_id, session_start_local);
			}
		   
		}
	}
	
	void getSessionID_Retry(object user_id, object session_start_local)
	{
		StartCoroutine(getSessionID(user_id,session_start_local));
	}
	
	
    IEnumerator initSession(object session_start_local, object GraphicDeviceName, object GraphicShadersLevel, object isHighQuality, object isPure, object user_id, object control_id, object level_id, object difficulty_id, object isHandsOn)
	{
		
		//Hashing is done on secret key and user ID
		var hash = Md5.Md5Sum(user_id + secretKey);
		
		
		
   		// Only the start time and device name are escaped; every other value is added as its
   		// ToString text.
   		string my_url = PlayerPrefs.GetString("GlobalUrl")+addSessionUrl+"session_start_local="+WWW.EscapeURL(session_start_local.ToString())+
			"&GraphicDeviceName="+WWW.EscapeURL(GraphicDeviceName.ToString())+"&GraphicShadersLevel="+GraphicShadersLevel+"&isHighQuality="+isHighQuality+
			"&isPure="+isPure+"&user_id="+user_id+"&control_id="+control_id+"&level_id="+level_id+"&difficulty_id="+difficulty_id+"&isHandsOn="+isHandsOn+"&hash="+hash;
		
		
		
		WWW hs_post = new WWW(my_url); 
		yield return hs_post;  
		
 		if(!string.IsNullOrEmpty(hs_post.error))
			print("There was an error posting the high score: " + hs_post.error); 
			
			
		}
		
    IEnumerator closeSession(object id, object isLevelComplete, object score, object max_speed, object run_distance, object gold, object dots, object session_end_local)
	{
		
		//Hashing is done on secret key and user ID
		var hash = Md5.Md5Sum(id + secretKey);
		
		
		string my_url = PlayerPrefs.GetString("GlobalUrl")+closeSessionUrl+"id="+id+
			  										"&isLevelComplete="+isLevelComplete+
													"&score="+score+"&max_speed="+max_speed+
													"&run_distance="+run_distance+"&gold="+gold+
													"&dots="+dots+"&session_end_local="+WWW.EscapeURL(session_end_local.ToString())+"&hash="+hash;
		
		
		
		Debug.Log(my_url);
		
		WWW hs_post = new WWW(my_url); 
		yield return hs_post;  
		
 		if(!string.IsNullOrEmpty(hs_post.error))
			print("There was an error posting the high score: " + hs_post.error); 
			
			
		}
		
	void OnGUI ()
	{
		// Sends fixed sample results, and only once a session id is known. The end time uses the
		// 12-hour hh field with no AM/PM marker.
		if (GUI.Button (new Rect (10, 70, 50, 30), "Click"))
			if(current_sessionid!=0)
				StartCoroutine(closeSession(current_sessionid, 1, 98, 34, 54, 10, 20, System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss")));
	}
	
	void Main () {
	}
}
