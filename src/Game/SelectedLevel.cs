/// <summary>
/// The build index of the level chosen in the level menu, loaded once a difficulty is picked.
/// </summary>
public class SelectedLevel
{
	[System.NonSerialized]
	public static int Level;
}
