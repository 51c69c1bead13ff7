/*
 * On any key press, waits 0.5 s and then loads the scene at build index 1. Meanwhile it tints
 * pianofade's _TintColor toward colore2 by fade each frame; with both colours at their white
 * defaults, the tint stays unchanged.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StartGameAnyButton : MonoBehaviour
{
	public Renderer pianofade;
	public Color colore;
	public Color colore2;
	public float fade;
	public int carica;
	
	public StartGameAnyButton() : base()
	{
		colore = Color.white;
		colore2 = Color.white;
		fade = 0.1f;
	}
	
	public virtual void Update()
	{
		if (Input.anyKeyDown)
		{
			StartCoroutine(caricamento());
			carica = 1;
		}
		if (carica == 1)
		{
			colore = Color.Lerp(colore, colore2, fade);
			pianofade.material.SetColor("_TintColor", colore);
		}
	}
	
	public virtual IEnumerator caricamento()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(1);
	}
}
