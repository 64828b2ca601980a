/*
 * Counts down from countDownSeconds, measured from when this object woke, and formats the rest as
 * minutes and seconds for GameController to display. Once the remainder falls below zero it shows
 * 00:00. If the game has started, it also freezes time, opens the time-out panel and asks the ad
 * object for its fail screen.
 */
using UnityEngine;
[System.Serializable]
public class GameTimer : MonoBehaviour {
	
	
	public float startTime ;
	
	private int  restSeconds ;
	private int roundedRestSeconds ;


	public int displaySeconds ;
	public int displayMinutes ;
	
	[HideInInspector]
	public string text ;

	public int countDownSeconds = 45;
	
	public bool isPausedTimer;
	
	public float SecondsElapsed;
	public GameObject TimeController;
	
	public bool isGameStart;

	// Use this for initialization
	public virtual void Awake () {
		Time.timeScale = 1;
		TimeController.SetActive(false);
 		startTime = Time.time;
	}

	// Update is called once per frame
	 void Update () {
 	if(displaySeconds >= 0){
 		float guiTime = Time.time - startTime;
 
 		// Example: countDownSeconds 300 with 65.4 s elapsed gives 234, shown as 03:54.
 		restSeconds = (int)(countDownSeconds - guiTime);
 		
 		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		displaySeconds = roundedRestSeconds % 60;
 		displayMinutes = roundedRestSeconds / 60; 
		   text = string.Format("{0:00}:{1:00}",displayMinutes,displaySeconds);
		
 		}
	else{
		text = string.Format("{0:00}:{1:00}",0,0);
		
		if(!TimeController.activeSelf && isGameStart){
			Time.timeScale = 0;
			TimeController.SetActive(true);
			GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		}
	}
	} 
}
