/*
 * Runs one play session. It activates the level whose index is saved in preferences and moves the
 * objective dialog and the timer along through a chain of delayed calls. It also handles the
 * on-screen buttons for the horn, siren, cameras, pause and scene changes. Each physics step
 * compares the public pick and drop counters with the level targets; once both match, completion
 * is scheduled, which saves unlock progress and freezes time. The vehicle's cameras and police
 * lights are fetched 0.6 s after start, and the camera and light buttons rely on them.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class GameController : MonoBehaviour {
	
	/// <summary>
	/// Cycles 0, 1, 2: first camera on, then second camera on, then neither.
	/// </summary>
	private int cameraCount;
	
	GameObject GCCamera1;
	GameObject GCCamera2;
	
	GameObject GCPoliceLight1;
	GameObject GCPoliceLight2;
	
	
	public LevelInfo LevelDetails;
	
	public ControlScript controllerScript;
	
	public GameObject blackOut;
	
	public GameObject policeOnLight;
	public GameObject policeOffLight;
	
	public GameTimer gameTimerController;
	public Text timeText;
	public Text ObjectiveText;
	//--------------------------------------------
	public GameObject[] Levels;
	
	public int NoOfPickPeoples = 5;
	public int NoOfDropPeoples = 5;
	
	public GameObject ObjectiveDia;
	
	public GameObject PauseController;
	
	//GameCompleteController
	public GameObject GameCompletedController;
	
	//------------------------------------------
	
	public SoundController GameSounds;
	
	
	public int CurrentPickPeople ;
	public int CurrentDropPeople ;
	
	public bool isGameCompleted;

	// Use this for initialization
	void Start () {
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
	
		Debug.Log("GameConstants.LevelNo"+GameConstants.LevelNo);
	
		ObjectiveDia.SetActive(false);
		PauseController.SetActive(false);
		GameCompletedController.SetActive(false);
		
		// Timeline after start: the black overlay lifts at 0.6 s, the dialog shows at 3 s and
		// hides 5 s later, and the real countdown is set 0.5 s after that, about 8.5 s in.
		Invoke("DialogApearing",3f);
		
		initLevels();
		
		
		policeOffLight.SetActive(false);
		policeOnLight.SetActive(true);
		blackOut.SetActive(true);
		Invoke("Initializing",0.6f);
		
		
	}
	//dia
	void DialogApearing(){
		ObjectiveDia.SetActive(true);
		Invoke("DialogDisApearing",5f);
	}
	
	void DialogDisApearing(){
		ObjectiveDia.SetActive(false);
		Invoke("InitializeValues",0.5f);
	}
	
	void initLevels(){
		for (int i = 0; i < Levels.Length; i++) 
		{ 
			if(i==GameConstants.LevelNo){
				Levels[i].SetActive(true);
				LevelDetails = (LevelInfo) Levels[i].GetComponent(typeof(LevelInfo));
				// With a one-second countdown the timer soon falls below zero and shows 00:00. It
				// raises no failure yet, because isGameStart is still false.
				gameTimerController.displaySeconds = 1;
				gameTimerController.countDownSeconds = 1;
			}
			else
				Levels[i].SetActive(false);
		}
	
	}
	
	void InitializeValues(){
		// Setting displaySeconds back to 1 re-enters the timer's counting branch. The timer's
		// startTime is not reset, so the time shown is the level time minus the time since the
		// timer woke.
		gameTimerController.displaySeconds = 1;
		gameTimerController.countDownSeconds = LevelDetails.time;
		NoOfPickPeoples = LevelDetails.PickPeople;
		NoOfDropPeoples = LevelDetails.DropPeople;
		gameTimerController.isGameStart = true;
		
		ObjectiveText.text = "\t\tPick Officers   :  "+CurrentPickPeople+" / "+NoOfPickPeoples+"\n"
		+"\t\tDrop Officers  :  "+CurrentDropPeople+" / "+NoOfDropPeoples;
	}
	
	void Initializing(){
		blackOut.SetActive(false);
		// ControlScript must be on this same object; the cameras and police lights come from its
		// newVehicleScript.
		controllerScript = (ControlScript) GetComponent(typeof(ControlScript));
		GCCamera1 = controllerScript.newVehicleScript.Camera1;
		GCCamera2 = controllerScript.newVehicleScript.Camera2;
		GCCamera1.SetActive(false);
		GCCamera2.SetActive(false);
		
		GCPoliceLight1 = controllerScript.newVehicleScript.PoliceLight1;
		GCPoliceLight2 = controllerScript.newVehicleScript.PoliceLight2;
		GCPoliceLight1.SetActive(false);
		GCPoliceLight2.SetActive(false);
		
		
	}
	
	public  void HornClick(){
		GameSounds.HornAudioSource.Play();
	
	}
	
	public  void PoliceLightClick(){
		Debug.Log("PoliceLightClick");
		// While policeOnLight is showing, the siren is off, so this branch turns the siren on and
		// swaps which button is visible.
		if(policeOnLight.activeSelf){
			GameSounds.policeSirenAudioSource.Play();
			policeOffLight.SetActive(true);
			policeOnLight.SetActive(false);
			
			GCPoliceLight1.SetActive(true);
			GCPoliceLight2.SetActive(true);
		}
		else{
			GameSounds.policeSirenAudioSource.Stop();
			policeOffLight.SetActive(false);
			policeOnLight.SetActive(true); 
			
			GCPoliceLight1.SetActive(false);
			GCPoliceLight2.SetActive(false);
		}
		
	}
	
	
	public  void CameraClick(){
		GameSounds.ButtonAudioSource.Play();
		if(cameraCount==0){
			cameraCount++;
			
			GCCamera1.SetActive(true);
			GCCamera2.SetActive(false);
		}
		else if(cameraCount==1){
			cameraCount++;
			
			GCCamera1.SetActive(false);
			GCCamera2.SetActive(true);
		}
		else if(cameraCount==2){
			cameraCount=0;
			
			GCCamera1.SetActive(false);
			GCCamera2.SetActive(false);
		}
	}
	
	void FixedUpdate(){
		if(!isGameCompleted){
			// Completion needs both counts to equal their targets exactly. isGameCompleted stops a
			// second GameCompleted from being scheduled.
			if(CurrentPickPeople == NoOfPickPeoples && CurrentDropPeople ==NoOfDropPeoples){
				isGameCompleted = true;
				Invoke("GameCompleted",2f);
			}
			
			ObjectiveText.text = "\t\tPick Officers   :  "+CurrentPickPeople+" / "+NoOfPickPeoples+"\n"
			+"\t\tDrop Officers  :  "+CurrentDropPeople+" / "+NoOfDropPeoples;
		}
	}
	
	void GameCompleted(){
		// Completing the highest unlocked level raises the unlock count by one, capped at
		// TotalLevel. For example, 7 becomes 8, and 8 stays 8.
		int level = PlayerPrefs.GetInt("levelLockFrom");
		// levelLockFrom reads as 0 if it was never saved, so a first win on level 0 stores 1.
		if(GameConstants.LevelNo+1>=level)
			level++;
		if(level>GameConstants.TotalLevel)
			level=GameConstants.TotalLevel; 
		PlayerPrefs.SetInt("levelLockFrom",level);
		GameConstants.LevelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		//ad game complete scrren
		GameObject.Find("AdInitializer").SendMessage("ShowGameCompleteScreenAddNonStatic");
		
		GameCompletedController.SetActive(true);
		// With timeScale at 0, the timer's clock and any pending Invoke calls stop; every exit
		// button sets it back to 1.
		Time.timeScale = 0;
		Debug.Log("Game Completed");
	}
	
	
	
	// Update is called once per frame
	void Update () {
		timeText.text = gameTimerController.text;
	}
	
	//okClick
	public void  okClick(){
		GameSounds.ButtonAudioSource.Play();
		// Runs the hide path directly, so InitializeValues is scheduled without waiting out the
		// dialog's display time.
		DialogDisApearing();
	}
	
	//pause
	public void  PauseClick(){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 0;
		PauseController.SetActive(true);
	}
	
	//resume
	public void  ResumeClick(){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		PauseController.SetActive(false);	
	}
	
	//restart
	public void  RestartClick(){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		Debug.Log("Restart Level Num "+GameConstants.LevelNo);
		// The saved levelNo is unchanged, so Start picks the same level again after the reload.
		Application.LoadLevel("GamePlay");
	}
	
	//next
	public void NextClick(){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		// Clamps to the last index: with 8 levels, Next on level 7 gives 8, which becomes 7, so
		// level 7 replays.
		GameConstants.LevelNo++;
		if(GameConstants.LevelNo>=GameConstants.TotalLevel)
			GameConstants.LevelNo  = GameConstants.TotalLevel-1;
		
		
		// Saved because Start reads the level index from preferences after the reload.
		PlayerPrefs.SetInt("levelNo",GameConstants.LevelNo);
		
		Debug.Log("Next Level Num "+GameConstants.LevelNo+"GameConstants.TotalLevel "+GameConstants.TotalLevel);
		Application.LoadLevel("GamePlay");
	}
	
	//home
	public void HomeClick(){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		Debug.Log("Level Num "+GameConstants.LevelNo);
		Debug.Log("Level Lock From "+GameConstants.LevelLockFrom);
		Application.LoadLevel("SelectionScene");
		GameObject.Find("AdInitializer").SendMessage("ShowBackToMainMenuScreenAddNonStatic");
	}
	
}
