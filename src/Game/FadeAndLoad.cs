/*
 * Reacts to a trigger entry. In single player, it records completion of the current level at the
 * saved difficulty and switches the fade state to 1. In multiplayer, it hands the entering object
 * to the manager's coroutine. Update then drives the pianofade material's colors each frame
 * according to impatto.
 */
using UnityEngine;

public class FadeAndLoad : MonoBehaviour {

	public Renderer pianofade;
	public Color colore;
	public Color colore2;
	public Color colore3;
	public GameObject fondopunti;
	public float fade = 0.1f;
	public int impatto;
	private Color tempColor1;
	private Color tempColor2;
	private Color tempColor3;
	
	public MultiplayerManager multiManager;

	/// <summary>
	/// Colors are copied from the inspector on every entry, so each trigger restarts the fade from
	/// colore, colore2 and colore3.
	/// </summary>
	public void OnTriggerEnter (Collider other) {
		tempColor1 = colore;
		tempColor2 = colore2;
		tempColor3 = colore3;
		// A missing Multiplayer key reads as 0, which counts as single player.
		if(PlayerPrefs.GetInt ("Multiplayer", 0) == 0){
		impatto = 1;
		int difficulty = PlayerPrefs.GetInt("Difficulty");
		string levelname = PlayerPrefs.GetString("CurrentLevel");
		string[] levels;
		// The key is "complete" plus level position (1 to 4, or "Bonus") plus "-" and difficulty +
		// 1. For example, difficulty 1 on CAIROLI stores complete3-2 = 1. An unlisted level or a
		// difficulty outside 0 to 2 stores nothing.
		levels = new string[] {"COSENZ" , "CAVOUR" , "CAIROLI" , "CADORNA", "BONUS"};
		if(difficulty == 0){
			if(levelname == levels[0]){
				PlayerPrefs.SetInt("complete1-1", 1);
				}
			if(levelname == levels[1]){
				PlayerPrefs.SetInt("complete2-1", 1);
				}
			if(levelname == levels[2]){
				PlayerPrefs.SetInt("complete3-1", 1);
				}
			if(levelname == levels[3]){
				PlayerPrefs.SetInt("complete4-1", 1);
				}
			if(levelname == levels[4]){
				PlayerPrefs.SetInt("completeBonus-1", 1);
				}
			}
		if(difficulty == 1){
			if(levelname == levels[0]){
				PlayerPrefs.SetInt("complete1-2", 1);
				}
			if(levelname == levels[1]){
				PlayerPrefs.SetInt("complete2-2", 1);
				}
			if(levelname == levels[2]){
				PlayerPrefs.SetInt("complete3-2", 1);
				}
			if(levelname == levels[3]){
				PlayerPrefs.SetInt("complete4-2", 1);
				}
			if(levelname == levels[4]){
				PlayerPrefs.SetInt("completeBonus-2", 1);
				}
			}
		if(difficulty == 2){
			if(levelname == levels[0]){
				PlayerPrefs.SetInt("complete1-3", 1);
				}
			if(levelname == levels[1]){
				PlayerPrefs.SetInt("complete2-3", 1);
				}
			if(levelname == levels[2]){
				PlayerPrefs.SetInt("complete3-3", 1);
				}
			if(levelname == levels[3]){
				PlayerPrefs.SetInt("complete4-3", 1);
				}
			if(levelname == levels[4]){
				PlayerPrefs.SetInt("completeBonus-3", 1);
				}
			}
		}else{	
			// In multiplayer, impatto is left unchanged here.
			StartCoroutine(multiManager.PlayerReachedTarget(other.transform));
			}
	}

	public void Update () {
		// State 0 hides fondopunti and fades the color 3% per frame from colore2 toward colore.
		if(impatto == 0){
			fondopunti.renderer.enabled = false;
			tempColor2 = Color.Lerp (tempColor2, tempColor1, 0.03f);
			pianofade.material.SetColor("_Color", tempColor2);
			}
		// State 1 pins tempColor2 to colore3 and moves tempColor1 toward it by fade each frame.
		// With fade 0.1, after 10 frames about 65% of the gap is closed.
		if(impatto == 1){
			fondopunti.renderer.enabled = true;
			tempColor2 = tempColor3;
			tempColor1 = Color.Lerp(tempColor1 , tempColor3 , fade);
			pianofade.material.SetColor("_Emission", tempColor1);
			pianofade.material.SetColor("_Color", tempColor1);
			}
		// State 3 fades both emission and color 3% per frame toward black.
		if(impatto == 3){
			tempColor2 = Color.Lerp (tempColor2, Color.black, 0.03f);
			pianofade.material.SetColor("_Emission", tempColor2);
			pianofade.material.SetColor("_Color", tempColor2);
			}
	}
}
