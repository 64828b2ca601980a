/*
 * In Awake, makes one audio source per clip on its own object through
 * GameConstants.CreateAudioSource. The clips must therefore be set before Awake, as Scenes.Sounds
 * does while a scene loads.
 */
using UnityEngine;
[System.Serializable]
public class SoundController : MonoBehaviour {
	
	public AudioClip ButtonClip;
	public AudioClip HornClip;
	public AudioClip policeSirenClip;
	
	[HideInInspector]
	public AudioSource ButtonAudioSource;
	[HideInInspector]
	public AudioSource HornAudioSource;
	[HideInInspector]
	public AudioSource policeSirenAudioSource;
	
	void Awake () {
		ButtonAudioSource = GameConstants.CreateAudioSource(ButtonClip, gameObject);
		HornAudioSource = GameConstants.CreateAudioSource(HornClip, gameObject);
		policeSirenAudioSource = GameConstants.CreateAudioSource(policeSirenClip, gameObject);
	}
}
