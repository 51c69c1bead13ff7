/*
 * Shows TotalScore.score rounded to a whole number every frame; after four seconds it starts
 * blending pianofade's _TintColor from colore2 toward colore, and three seconds later loads scene
 * 0.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FinalScoreText : MonoBehaviour
{
	public TextMesh finalscore;

	public GameObject pianofade;

	public Color colore;

	public Color colore2;

	public float fade;

	private int dofade;

	public FinalScoreText()
	{
		colore = Color.white;
		colore2 = Color.white;
		fade = 0.10f;
	}

	public virtual void Start()
	{
		StartCoroutine(reload());
	}

	public virtual void Update()
	{
		finalscore.text = TotalScore.score.ToString("0");
		if (dofade == 1)
		{
			// Each frame closes a fixed share, fade (0.1), of the remaining colour gap, so faster
			// frame rates fade sooner.
			colore2 = Color.Lerp(colore2, colore, fade);
			pianofade.renderer.material.SetColor("_TintColor", colore2);
		}
	}

	public virtual System.Collections.IEnumerator reload()
	{
		yield return new WaitForSeconds(4);
		dofade = 1;
		yield return new WaitForSeconds(3);
		Application.LoadLevel(0);
	}

	public virtual void Main()
	{
	}
}
