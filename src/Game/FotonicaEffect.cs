using UnityEngine;

/// <summary>
/// The game's camera image effect: flat colour, chromatic aberration (and its reverse) or the gold
/// colour mode, with the warp used by the sonic boom. It holds its settings; nothing is drawn here.
/// </summary>
[System.Serializable]
public class FotonicaEffect : MonoBehaviour
{
	public enum enMode
	{
		FlatColor,
		Aberration,
		AberrationRev,
		Color
	}

	public enMode mode = enMode.Aberration;

	public Color flatModeSceneColor = new Color(1f, 1f, 1f, 1f);
	public Color flatModeGoldColor = new Color(1f, 0.7f, 0f, 1f);

	public Color aberrationColor1 = new Color(1f, 0f, 0f, 1f);
	public Color aberrationColor2 = new Color(0f, 0f, 1f, 1f);
	public float aberrationWarp1 = 0.005f;
	public float aberrationWarp2 = 0.01f;

	public float warpIntensity = 0f;
}
