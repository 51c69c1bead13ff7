/*
 * Computes and shows the HUD each frame: speed, distance, elapsed time and score. These are kept
 * in static fields that other scripts read and write, for example TriggerExplode raises
 * bonusPoints. Start resets maxSpeed and bonusPoints, records the camera's starting z and the
 * level time, and fetches the unit suffixes. Update then lays out the text for landscape or
 * portrait and recomputes the values, except while paused.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Valori : MonoBehaviour
{
	public CharacterController giocatore;
	public Transform camera1;
	public TextMesh testo1;
	public TextMesh testo2;
	public TextMesh testo3;
	public TextMesh testo4;
	public TextMesh mappa;
	[NonSerialized]
	public static float maxSpeed;
	[NonSerialized]
	public static float velocita;
	private float testovelocita;
	[NonSerialized]
	public static int distanza;
	private int partenza;
	[NonSerialized]
	public static int misura = 20;
	[NonSerialized]
	public static int punteggio;
	[NonSerialized]
	public static int puntiBonus;
	[NonSerialized]
	public static float tempo;
	[NonSerialized]
	public static float lastStart;
	[NonSerialized]
	public static float bonusPoints = 0.1f;
	/// <summary>
	/// Unit suffixes are held as object and joined to the number text through
	/// RuntimeServices.op_Addition.
	/// </summary>
	private object METERS_PER_SECOND_ABBR;
	private object METERS_ABBR;
	private object SECONDS_ABBR;
	private object POINTS_ABBR;

	public Valori()
	{
	}

	public virtual void Start()
	{
		maxSpeed = 0;
		bonusPoints = 0.1f;
		// The starting z is truncated to an int and serves as the origin for distanza.
		this.partenza = (int)camera1.position.z;
		this.METERS_PER_SECOND_ABBR = GUI_Service.getString(GUI_Service.StringEnum.METERS_PER_SECOND_ABBR);
		this.METERS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.METERS_ABBR);
		this.SECONDS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.SECONDS_ABBR);
		this.POINTS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.POINTS_ABBR);
		lastStart = Time.timeSinceLevelLoad;
	}

	public virtual void Update()
	{
		if (PauseTime.paused) return;
		Vector3 mapPosition = mappa.transform.localPosition;
		Vector3 speedPosition = testo1.transform.localPosition;
		Vector3 distancePosition = testo2.transform.localPosition;
		Vector3 timePosition = testo3.transform.localPosition;
		Vector3 scorePosition = testo4.transform.localPosition;
		float textSize;
		if (GUI_Service.isLandscape()) {
			mapPosition.x = -39.52f;
			speedPosition.x = 31.9f;
			distancePosition.x = 29.26f;
			timePosition.x = 26.7f;
			scorePosition.x = 24.22f;
			textSize = 1f;
		} else {
			mapPosition.x = -19.52f;
			speedPosition.x = 6.9f;
			distancePosition.x = 5.2f;
			timePosition.x = 3.5f;
			scorePosition.x = 1.8f;
			textSize = 0.6f;
		}
		mappa.transform.localPosition = mapPosition;
		testo1.transform.localPosition = speedPosition;
		testo2.transform.localPosition = distancePosition;
		testo3.transform.localPosition = timePosition;
		testo4.transform.localPosition = scorePosition;
		mappa.characterSize = textSize;
		testo1.characterSize = textSize;
		testo2.characterSize = textSize;
		testo3.characterSize = textSize;
		testo4.characterSize = textSize;
		// Bonus grows with the square of bonusPoints: after one pickup, 10*1.1*1.1 = 12.1, cast to
		// 12.
		puntiBonus = (int)(10 * bonusPoints * bonusPoints);
		// Only forward (z) velocity counts, divided by ten; maxSpeed keeps the highest value seen.
		velocita = giocatore.velocity.z / 10;
		if (!(velocita <= maxSpeed)) maxSpeed = velocita;
		testovelocita = Mathf.Round(velocita * 10) / 10;
		testo1.text = RuntimeServices.op_Addition(testovelocita.ToString(), METERS_PER_SECOND_ABBR);
		// Distance along z times 3, divided by misura: 200 units with misura 20 gives 30.
		distanza = (int)(3 * Vector3.Distance(new Vector3(0, 0, partenza), new Vector3(0, 0, camera1.position.z)) / misura);
		testo2.text = RuntimeServices.op_Addition(distanza.ToString(), METERS_ABBR);
		tempo = Time.timeSinceLevelLoad - lastStart;
		// Rounds to one decimal, so 12.34 becomes 12.3.
		tempo = Mathf.Round(tempo * 10) / 10;
		testo3.text = RuntimeServices.op_Addition(tempo.ToString(), SECONDS_ABBR);
		// Sums speed, bonus, SonicBoom.gold and distance, then truncates. The next line sets
		// anything below 1 to 0, which only changes negative totals.
		punteggio = (int)(velocita + puntiBonus + SonicBoom.gold + distanza);
		if (punteggio < 1) punteggio = 0;
		testo4.text = RuntimeServices.op_Addition(punteggio.ToString(), POINTS_ABBR);
	}

	/// <summary>
	/// Runs before Start and asks the engine for up to 120 frames per second.
	/// </summary>
	public virtual void Awake() => Application.targetFrameRate = 120;

	public virtual void Main()
	{
	}
}
