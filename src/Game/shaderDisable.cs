/*
 * When the Quality preference is 1, Start swaps mobile geometry, cannons and hands to untextured
 * Diffuse. It also sets linear black fog, disables FotonicaEffect on the camerasBN cameras and
 * enables this object's light. For any other value the object deactivates itself. Update then
 * tints the light and ambient by player speed.
 */
using System;
using UnityEngine;

[Serializable]
public class shaderDisable : MonoBehaviour
{
	public Transform mobileGeoTransformParent;
	public Transform cannonsParent;
	public Transform collisionParent;
	public Transform[] hands;
	public CharacterController[] playersController;
	public Transform[] camerasBN;
	public Transform[] camerasColor;
	public Color color1;
	public Color color2;
	public Color color3;
	public Color color4;
	private bool singleplayer;
	private int quality;

	public shaderDisable()
	{
	}

	public virtual void Start()
	{
		Shader diffuse;
		// Skin 1 makes the collision geometry visible; with Quality 1 it also flattens that
		// geometry's materials.
		if (PlayerPrefs.GetInt("Skin") == 1) {
			diffuse = Shader.Find("Diffuse");
			foreach (Renderer collisionRenderer in collisionParent.GetComponentsInChildren(typeof(Renderer))) {
				collisionRenderer.enabled = true;
				if (PlayerPrefs.GetInt("Quality") == 1) {
					// Renderer.material gives each renderer its own material instance, so the
					// shared asset is left unchanged.
					collisionRenderer.material.shader = diffuse;
					collisionRenderer.material.mainTexture = null;
				}
			}
		}
		quality = PlayerPrefs.GetInt("Quality");
		if (quality == 1) {
			// Multiplayer defaults to 0, so a missing key counts as single player.
			singleplayer = PlayerPrefs.GetInt("Multiplayer", 0) == 0;
			diffuse = Shader.Find("Diffuse");
			foreach (Renderer geoRenderer in mobileGeoTransformParent.GetComponentsInChildren(typeof(Renderer))) {
				geoRenderer.material.shader = diffuse;
				geoRenderer.material.mainTexture = null;
			}
			foreach (Renderer cannonRenderer in cannonsParent.GetComponentsInChildren(typeof(Renderer))) {
				cannonRenderer.material.shader = diffuse;
				cannonRenderer.material.mainTexture = null;
			}
			for (int h = 0; h < hands.Length; h++) {
				foreach (Renderer handRenderer in hands[h].GetComponentsInChildren(typeof(Renderer))) {
					handRenderer.material.shader = diffuse;
					handRenderer.material.mainTexture = null;
				}
			}
			RenderSettings.fogColor = Color.black;
			RenderSettings.fogStartDistance = 0;
			RenderSettings.fogEndDistance = 1300;
			RenderSettings.ambientLight = color3;
			RenderSettings.fog = true;
			RenderSettings.fogMode = FogMode.Linear;
			for (int c = 0; c < camerasBN.Length; c++) {
				FotonicaEffect effect = (FotonicaEffect)camerasBN[c].GetComponent(typeof(FotonicaEffect));
				effect.enabled = false;
			}
			light.enabled = true;
		} else gameObject.SetActive(false);
	}

	public virtual void Update()
	{
		// These ifs are nested. In single player above 600 forward speed, the colours drift toward
		// color1/color4 by deltaTime per frame, about 1/60 of the gap at 60 fps. At lower speed,
		// the first else snaps them back to color2/color3; in multiplayer, the second else does
		// the same.
		if (quality == 1) if (singleplayer) if (!(playersController[0].velocity.z <= 600)) {
			light.color = Color.Lerp(light.color, color1, 1 * Time.deltaTime);
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, color4, 1 * Time.deltaTime);
		} else {
			light.color = color2;
			RenderSettings.ambientLight = color3;
		} else {
			light.color = color2;
			RenderSettings.ambientLight = color3;
		}
	}

	public virtual void Main()
	{
	}
}
