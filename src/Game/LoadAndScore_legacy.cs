/*
 * Ends the level when the player drops below altezzamorte or Death.dead is set, shows the score
 * camera with the run's figures, adds them to stored totals, records per-scene, per-difficulty
 * bests in PlayerPrefs, then loads LOADING after five seconds. Update polls the end condition
 * every frame, so finelivello starts repeatedly; livellofinito, set before the first yield, makes
 * every later start do nothing. Restart loads LOADING at any time while not paused.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LoadAndScore_legacy : MonoBehaviour
{
	public int livello;

	public int altezzamorte;

	public Transform giocatore;

	public Camera scorecamera;

	public TextMesh testovelocita;

	public TextMesh testodistanza;

	public TextMesh testobonus;

	public TextMesh testogold;

	public TextMesh testopunti;

	public Color colorgold;

	public Color colorbonus;

	/// <summary>
	/// Set to 1 by the first finelivello run and never reset here, so the end sequence runs at most
	/// once per loaded instance.
	/// </summary>
	public int livellofinito;

	/// <summary>
	/// Static, so the copied values outlive this component and its scene.
	/// </summary>
	[NonSerialized]
	public static int punteggio;

	[NonSerialized]
	public static int bonus;

	static LoadAndScore_legacy()
	{
	}

	public virtual void Start()
	{
		scorecamera.enabled = false;
	}

	public virtual void Update()
	{
		// Restart is ignored while paused and goes to the same LOADING scene as the end sequence.
		if (Input.GetButton("Restart") && !PauseTime.paused)
		{
			Application.LoadLevel("LOADING");
		}

		// Stays true every frame after death or falling, which is why finelivello needs its guard.
		if (giocatore.position.y < altezzamorte || Death.dead)
		{
			StartCoroutine(finelivello());
		}
	}

	public virtual System.Collections.IEnumerator finelivello()
	{
		if (livellofinito == 0)
		{
			// The cast truncates, e.g. 12.7 becomes 12, before it is shown and added to totalDots.
			bonus = (int)Valori.bonusPoints;
			punteggio = Valori.punteggio;
			// Set before the first yield: the coroutine runs synchronously to here, so the next
			// frame's start sees 1 and exits.
			livellofinito = 1;
			scorecamera.enabled = true;
			testovelocita.text = Valori.velocita.ToString("0.0");
			testodistanza.text = Valori.distanza.ToString("0.0");
			// E.g. bonus 12 shows "12 = " followed by Valori.puntiBonus.
			testobonus.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(bonus.ToString("0"), " = "), Valori.puntiBonus);
			testogold.text = SonicBoom.gold.ToString(string.Empty);
			testopunti.text = punteggio.ToString(string.Empty);
			// A missing key reads as 0, so the first finished run just stores this run's figures.
			PlayerPrefs.SetInt("totalDistance", PlayerPrefs.GetInt("totalDistance") + Valori.distanza);
			PlayerPrefs.SetInt("totalGold", PlayerPrefs.GetInt("totalGold") + SonicBoom.gold);
			PlayerPrefs.SetInt("totalDots", PlayerPrefs.GetInt("totalDots") + bonus);
			// Strictly greater, so tying the stored best leaves it unchanged.
			if (SonicBoom.gold > PlayerPrefs.GetInt("bestGold"))
			{
				PlayerPrefs.SetInt("bestGold", SonicBoom.gold);
			}

			// Difficulty 0, 1 and 2 select key suffixes -1, -2 and -3, and the loaded scene index
			// picks the key: Difficulty 1 in scene 3 compares against score3-2. Other difficulties
			// or scene indexes record no best.
			if (PlayerPrefs.GetInt("Difficulty") == 0)
			{
				// Any positive first score beats the missing key's 0 and gets " best!" on a second
				// line.
				if (Application.loadedLevel == 1 && punteggio > PlayerPrefs.GetInt("score1-1"))
				{
					PlayerPrefs.SetInt("score1-1", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 2 && punteggio > PlayerPrefs.GetInt("score2-1"))
				{
					PlayerPrefs.SetInt("score2-1", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 3 && punteggio > PlayerPrefs.GetInt("score3-1"))
				{
					PlayerPrefs.SetInt("score3-1", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 4 && punteggio > PlayerPrefs.GetInt("score4-1"))
				{
					PlayerPrefs.SetInt("score4-1", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 5)
				{
					if (punteggio > PlayerPrefs.GetInt("random-1"))
					{
						PlayerPrefs.SetInt("random-1", punteggio);
						testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
					}

					// Set once the score passes 10000, whether or not the stored best was beaten.
					if (punteggio > 10000)
					{
						PlayerPrefs.SetInt("completeRandom-1", 1);
					}
				}

				if (Application.loadedLevel == 6 && punteggio > PlayerPrefs.GetInt("bonus-1"))
				{
					PlayerPrefs.SetInt("bonus-1", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}
			}

			if (PlayerPrefs.GetInt("Difficulty") == 1)
			{
				if (Application.loadedLevel == 1 && punteggio > PlayerPrefs.GetInt("score1-2"))
				{
					PlayerPrefs.SetInt("score1-2", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 2 && punteggio > PlayerPrefs.GetInt("score2-2"))
				{
					PlayerPrefs.SetInt("score2-2", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 3 && punteggio > PlayerPrefs.GetInt("score3-2"))
				{
					PlayerPrefs.SetInt("score3-2", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 4 && punteggio > PlayerPrefs.GetInt("score4-2"))
				{
					PlayerPrefs.SetInt("score4-2", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 5)
				{
					if (punteggio > PlayerPrefs.GetInt("random-2"))
					{
						PlayerPrefs.SetInt("random-2", punteggio);
						testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
					}
					if (punteggio > 10000)
					{
						PlayerPrefs.SetInt("completeRandom-2", 1);
					}
				}

				if (Application.loadedLevel == 6 && punteggio > PlayerPrefs.GetInt("bonus-2"))
				{
					PlayerPrefs.SetInt("bonus-2", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}
			}

			if (PlayerPrefs.GetInt("Difficulty") == 2)
			{
				if (Application.loadedLevel == 1 && punteggio > PlayerPrefs.GetInt("score1-3"))
				{
					PlayerPrefs.SetInt("score1-3", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 2 && punteggio > PlayerPrefs.GetInt("score2-3"))
				{
					PlayerPrefs.SetInt("score2-3", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 3 && punteggio > PlayerPrefs.GetInt("score3-3"))
				{
					PlayerPrefs.SetInt("score3-3", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 4 && punteggio > PlayerPrefs.GetInt("score4-3"))
				{
					PlayerPrefs.SetInt("score4-3", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}

				if (Application.loadedLevel == 5)
				{
					if (punteggio > PlayerPrefs.GetInt("random-3"))
					{
						PlayerPrefs.SetInt("random-3", punteggio);
						testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
					}

					if (punteggio > 10000)
					{
						PlayerPrefs.SetInt("completeRandom-3", 1);
					}
				}

				if (Application.loadedLevel == 6 && punteggio > PlayerPrefs.GetInt("bonus-3"))
				{
					PlayerPrefs.SetInt("bonus-3", punteggio);
					testopunti.text = RuntimeServices.op_Addition(punteggio.ToString(string.Empty), "\n best!");
				}
			}

			// Colours are applied only after every text is set.
			testogold.renderer.material.color = colorgold;
			testobonus.renderer.material.color = colorbonus;
			// Results stay on screen five seconds; fallen then goes up for every run that reaches
			// here, by death or by falling.
			yield return new WaitForSeconds(5);
			PlayerPrefs.SetInt("fallen", PlayerPrefs.GetInt("fallen") + 1);
			Application.LoadLevel("LOADING");
		}
	}

	public virtual void Main()
	{
	}
}
