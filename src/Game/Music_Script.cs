using UnityEngine;

/// <summary>
/// The music player kept across scenes. Its AudioSource plays the menu music at the MusicVolume
/// pref; Play starts a sound effect at the SfxVolume pref.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Music_Script : MonoBehaviour
{
	public static Music_Script Instance;

	public virtual void Awake()
	{
		// Only the first player survives: a second one (a scene that holds its own) removes itself.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		UpdateVolumes();
	}

	public static void Play(AudioSource sound)
	{
		sound.volume = PlayerPrefs.GetFloat("SfxVolume", 1f);
		sound.Play();
	}

	public static void UpdateVolumes()
	{
		if (Instance != null)
		{
			Instance.audio.volume = PlayerPrefs.GetFloat("MusicVolume", 1f);
		}
	}
}
