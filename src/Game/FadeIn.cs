using UnityEngine;

/// <summary>
/// The splash picture drawn over the whole screen: it fades in when the scene starts and fades
/// out after fadeOut().
/// </summary>
[System.Serializable]
public class FadeIn : MonoBehaviour
{
	public Texture picture;
	public float fadeTime = 1f;
	private float alpha = 0f;
	private float target = 1f;

	public virtual void fadeOut()
	{
		target = 0f;
	}

	public virtual void Update()
	{
		float step = Time.deltaTime / fadeTime;
		if (alpha < target)
		{
			alpha = Mathf.Min(alpha + step, target);
		}
		else
		{
			alpha = Mathf.Max(alpha - step, target);
		}
	}

	public virtual void OnGUI()
	{
		if (alpha > 0f)
		{
			GUI.color = new Color(1f, 1f, 1f, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), picture);
		}
	}
}
