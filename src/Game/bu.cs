using UnityEngine;
using System.Collections;

/// <summary>
/// Reports a finished run to the server: one addsession.php request with the start and the result
/// fields of the session, hashed on the user id like Startsession.
/// </summary>
[System.Serializable]
public class bu : MonoBehaviour
{
	private string secretKey = "YOUR_SECRET_KEY"; 
	private string addSessionUrl = "addsession.php?";

	public IEnumerator PushSession(object session_start_local, object GraphicDeviceName, object GraphicShadersLevel, object isHighQuality, object isPure, object user_id, object control_id, object level_id, object difficulty_id, object isHandsOn, object isLevelComplete, object score, object max_speed, object run_distance, object gold, object dots, object session_end_local)
	{
		//Hashing is done on secret key and user ID
		var hash = Md5.Md5Sum(user_id + secretKey);

		string my_url = PlayerPrefs.GetString("GlobalUrl")+addSessionUrl+"session_start_local="+WWW.EscapeURL(session_start_local.ToString())+
			"&GraphicDeviceName="+WWW.EscapeURL(GraphicDeviceName.ToString())+"&GraphicShadersLevel="+GraphicShadersLevel+"&isHighQuality="+isHighQuality+
			"&isPure="+isPure+"&user_id="+user_id+"&control_id="+control_id+"&level_id="+level_id+"&difficulty_id="+difficulty_id+"&isHandsOn="+isHandsOn+
			"&isLevelComplete="+isLevelComplete+"&score="+score+"&max_speed="+max_speed+"&run_distance="+run_distance+"&gold="+gold+
			"&dots="+dots+"&session_end_local="+WWW.EscapeURL(session_end_local.ToString())+"&hash="+hash;

		WWW hs_post = new WWW(my_url); 
		yield return hs_post;  

		if(!string.IsNullOrEmpty(hs_post.error))
			Debug.Log(hs_post.error);
	}
}
