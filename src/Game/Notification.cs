/// <summary>
/// Texts shown by the menus: the price of the full game, and the notice with its link shown once
/// the game is unlocked.
/// </summary>
public class Notification
{
	[System.NonSerialized]
	public static string price = string.Empty;
	[System.NonSerialized]
	public static string notification = string.Empty;
	[System.NonSerialized]
	public static string notificationLink = string.Empty;
}
