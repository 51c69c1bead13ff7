/*
 * While the static bonus flag is set, coloring turns on and each frame moves the renderer's green
 * channel 10% of the way toward Color1; once on, coloring stays on.
 */
using UnityEngine;

public class ColorScore : MonoBehaviour {

	public static int Color1 = 1;
	public static bool bonus;
	public static bool coloring;

	public void Start () {
		coloring = false;
	}

	public void Update () {
		if(bonus == true){
			color();
			coloring = true;
		}
		if(coloring == true){
			Color tempColor = this.renderer.material.color;
			// Each call covers a tenth of the remaining gap, so green goes 0 → 0.1 → 0.19 toward
			// Color1 = 1.
			tempColor.g = Mathf.Lerp(this.renderer.material.color.g, Color1, 0.1f);
			this.renderer.material.color = tempColor;
		}
	}
	
	public void color () {
		if(!(renderer.material.color.b < 0.01f)){
			if(!(renderer.material.color.g < 0.01f)){
				if(!(renderer.material.color.r < 0.01f)){
					return;
				}
			}
		}
		Color1 = 1;
	}
}
