// Stand-in for Unity's Standard Assets GlowEffect image effect: holds its tint, draws nothing.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
	public Color glowTint = new Color(1f, 1f, 1f, 0f);
}
