/*
 * Handles the main menu buttons: Play loads the level selection scene, and the other two open
 * external store pages.
 */
using UnityEngine;
[System.Serializable]
public class MMController : MonoBehaviour {
	
	public SoundController GameSounds;
	
	// Use this for initialization
	void Start () {
	
		// FirstTime reads 0 until it is saved, and ResetAll sets it back to 0, which makes this
		// branch run again.
		if(PlayerPrefs.GetInt("FirstTime") == 0){
			PlayerPrefs.SetInt("FirstTime",1);
			PlayerPrefs.SetInt("ShowHelp",0);
		}
	
	}
	
	public void PlayClick(){
		GameSounds.ButtonAudioSource.Play();
		Application.LoadLevel("SelectionScene");
	}
	
	public void MoreAppClick(){
		GameSounds.ButtonAudioSource.Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		
		Debug.Log ("MoreApp ......click");
	}
	
	public void RateUsClick(){
		GameSounds.ButtonAudioSource.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame");
		
		Debug.Log ("MoreApp ......click");
	}
}
