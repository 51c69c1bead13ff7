/*
 * Keeps this object across loads only if it was created in scene index 0, and destroys it while a
 * load of any other scene is in progress.
 */
using UnityEngine;

public class DontDestroySelective : MonoBehaviour {

	public void Awake () {
		if (Application.loadedLevel == 0)
			DontDestroy();
	}

	public void DontDestroy () {
		DontDestroyOnLoad (transform.gameObject);
	}

	public void Update () {
		if (Application.isLoadingLevel)
			if (Application.loadedLevel != 0) {
				Destroy(gameObject);
		}
	}
}
