/*
 * Holds static game settings shared across scenes, plus a helper that adds an audio source to an
 * object and sets it to play once, only when called, with linear rolloff.
 */
using UnityEngine;
[System.Serializable]
public class GameConstants  {

	public static int ExcavatorNo = 0;
	public static float LevelTime = 0f;
	public static int LevelNo = 0;
	public static int TotalLevel = 8;
	public static int LevelLockFrom = 1; 
	
	public virtual void ResetAll(){//reset to set initial value for test
		PlayerPrefs.SetInt("FirstTime",0);
	}
	
	public static AudioSource CreateAudioSource(AudioClip clip, GameObject gameObject){
			
			AudioSource audio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			audio.clip = clip;	
			audio.playOnAwake = false;
			audio.loop = false;
			audio.rolloffMode = AudioRolloffMode.Linear;
			audio.Stop();
			return audio;
			  
		}
}
