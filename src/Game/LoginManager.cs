/// <summary>
/// The id the server gave the logged-in player for this run of the game (0 until a login answers).
/// </summary>
public class LoginManager
{
	[System.NonSerialized]
	public static int user_id_volatile;
}
