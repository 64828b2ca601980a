using UnityEngine;
using System;

[Serializable]
public class ControlScript : MonoBehaviour {

	//This script handles spawning and controling the player vehicle.

	//This makes these script variables available to all other scripts
	[NonSerialized]
	public static float delta;
	[NonSerialized]
	public static float frameDelta;
	[NonSerialized]
	public static float fixedDelta;

	//disables all UI components that are unnecessary when working in the Unity editor.
	public bool noMenu = false;
	public bool noHud = false;
	
	private GameObject vehicle; //The prefab of the player vehicle
	private int vehicleIndex = -1; //The selected vehicle
	public GameObject newVehicle; //The vehicle being controlled
	public VehicleParent newVehicleScript; //The vehicle being controlled
	public GameObject[] vehicles; //An array of all vehicle prefabs. Can be edited for mods and more vehicles.
	[NonSerialized]
	public static Vector3 spawnPoint; //The point the vehicle spawns
	[NonSerialized]
	public static Vector3 spawnRot; //The rotation the vehicle spawns with
	public Transform[] spawnTransform;
	public Transform mainCam; //The main camera
	[NonSerialized]
	public static Transform cam; //The main camera
	[NonSerialized]
	public static CameraScript camScript; //The main camera
	public GameObject title; //The menu script
	
	private bool automaticShift = true; //A setting for the player vehicles's transmission type
	private int boostType = 1; //A setting for the player vehicle's nitrous booster type
	public bool useMetricUnits; //A setting for the HUD's speed units (MPH for false, KM/H for true)
	[NonSerialized]
	public static bool metricUnits; //A setting for the HUD's speed units (MPH for false, KM/H for true)
	public bool setBoostPower = true; //This setting will adjust stock nitrous power/burn rate values for the player vehicle to match intended use.
	public Transform hud; //The main HUD
	public Material[] hudBoostMaterials;
	private HUDScript hudScript;
	[NonSerialized]
	public static Material[] boostMaterials;
	public float fallLimit = -300; //The vertical height that is considered a fall off the map.
	[NonSerialized]
	public static Transform tireMark; //The type of tirMark prefab that will be spawned.
	public Transform tireMarkObject; //The type of tirMark prefab that will be spawned.
	[NonSerialized]
	public static int tireMarkLength;
	public int tireMarkLengthSet = 100;
	[NonSerialized]
	public static int tireMarkQuality;
	public int tireMarkQualitySet = 10;
	[NonSerialized]
	public static int tireMarkTime;
	public int tireMarkTimeSet = 10000;
	[NonSerialized]
	public static string accelAxisStatic; //Replace with joystick accel axis name if necessary
	[NonSerialized]
	public static string gasAxisStatic; //Replace with joystick gas axis name if necessary
	[NonSerialized]
	public static string brakeAxisStatic; //Replace with joystick brake axis name if necessary
	[NonSerialized]
	public static string steerAxisStatic; //Replace with joystick x axis name if necessary
	[NonSerialized]
	public static string flipAxisStatic; //Replace with joystick y axis name if necessary
	[NonSerialized]
	public static string rollAxisStatic; //Replace with joystick y axis name if necessary
	[NonSerialized]
	public static string boostButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string ebrakeButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string upShiftButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string downShiftButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string camAxisXStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string camAxisYStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string changeCamModeButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string changeCamPosButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string lookBackButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string resetButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string respawnButtonStatic; //Replace with joystick button name if necessary
	[NonSerialized]
	public static string restartButtonStatic; //Replace with joystick button name if necessary
	
	public string accelAxis = "Accel"; //Replace with joystick accel axis name if necessary
	public string gasAxis = "Gas"; //Replace with joystick gas axis name if necessary
	public string brakeAxis = "Brake"; //Replace with joystick brake axis name if necessary
	public string steerAxis = "Horizontal"; //Replace with joystick x axis name if necessary
	public string flipAxis = "Vertical"; //Replace with joystick y axis name if necessary
	public string rollAxis = "Roll"; //Replace with joystick y axis name if necessary
	public string boostButton = "Boost"; //Replace with joystick button name if necessary
	public string ebrakeButton = "EBrake"; //Replace with joystick button name if necessary
	public string upShiftButton = "UpShift"; //Replace with joystick button name if necessary
	public string downShiftButton = "DownShift"; //Replace with joystick button name if necessary
	public string camAxisX = "CameraX"; //Replace with joystick button name if necessary
	public string camAxisY = "CameraY"; //Replace with joystick button name if necessary
	public string changeCamModeButton = "Camera Mode"; //Replace with joystick button name if necessary
	public string changeCamPosButton = "Camera Pos"; //Replace with joystick button name if necessary
	public string lookBackButton = "Fire2"; //Replace with joystick button name if necessary
	public string resetButton = "Reset"; //Replace with joystick button name if necessary
	public string respawnButton = "Respawn"; //Replace with joystick button name if necessary
	public string restartButton = "Restart"; //Replace with joystick button name if necessary

	public bool isStartGame;
	public int SelectedVehicle = 12;
	[HideInInspector]
	public GameController Controller;
	public bool isAutomaticShift = true;
	public int boostTypeNum = 1;
	public int qualityLevelZeroOrOne;
	public bool isMetricUnit;
	public RectTransform Arrow;

	public virtual void Start () {
		float unlimitedFrameRate = float.PositiveInfinity;
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
		Controller = (GameController)GetComponent(typeof(GameController));
		// The static copies let other scripts read these names without a reference to this
		// component; they hold the values from whichever instance ran Start last.
		accelAxisStatic = accelAxis;
		gasAxisStatic = gasAxis;
		brakeAxisStatic = brakeAxis;
		steerAxisStatic = steerAxis;
		flipAxisStatic = flipAxis;
		rollAxisStatic = rollAxis;
		boostButtonStatic = boostButton;
		ebrakeButtonStatic = ebrakeButton;
		upShiftButtonStatic = upShiftButton;
		downShiftButtonStatic = downShiftButton;
		camAxisXStatic = camAxisX;
		camAxisYStatic = camAxisY;
		changeCamModeButtonStatic = changeCamModeButton;
		changeCamPosButtonStatic = changeCamPosButton;
		lookBackButtonStatic = lookBackButton;
		resetButtonStatic = resetButton;
		respawnButtonStatic = respawnButton;
		restartButtonStatic = restartButton;
		Debug.Log("GameConstants.LevelNo lllll " + GameConstants.LevelNo);
		// The level number from PlayerPrefs falls back to 0 when unset, so spawnTransform needs an
		// entry for every level number that can be stored.
		spawnPoint=spawnTransform[GameConstants.LevelNo].position;
		cam=mainCam;
		boostMaterials=hudBoostMaterials;
		metricUnits=useMetricUnits;
		tireMark = tireMarkObject;
		tireMarkLength = tireMarkLengthSet;
		tireMarkQuality = tireMarkQualitySet;
		tireMarkTime = tireMarkTimeSet;
		if (noMenu && title)
		title.SetActive(false);
		if (cam)
		camScript=(CameraScript)cam.GetComponent(typeof(CameraScript));
		if (hud)
		hudScript=(HUDScript)hud.GetComponent(typeof(HUDScript));
		Application.targetFrameRate = (int)unlimitedFrameRate;
		// Until StartGame runs, isStartGame stays false and vehicleIndex stays -1, so OnGUI spawns
		// nothing during this half-second delay.
		Invoke("StartGame", 0.5f);
	}

	public virtual void Update () {
		// Milliseconds scaled by timeScale; 0.016 s at timeScale 0.5 gives 8, while frameDelta
		// ignores timeScale and gives 16.
		delta = Time.deltaTime*1000*Time.timeScale;
		frameDelta = Time.deltaTime*1000;
		
		if(Input.GetButtonDown(restartButton)){
			// timeScale persists across scene loads, so it is reset before reloading or the
			// restarted level would keep any slow-motion.
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if(newVehicle)
			if (newVehicle.transform.position.y<fallLimit){
				newVehicle.rigidbody.MovePosition(spawnPoint);
				newVehicle.transform.rotation = spawnTransform[GameConstants.LevelNo].rotation;
				newVehicle.rigidbody.velocity = Vector3.zero;
				newVehicle.rigidbody.angularVelocity = Vector3.zero;
			}
		
		// This path runs only without the menu; the activeSelf check makes it fire once, after the
		// camera has been given a target.
		if (hud && noMenu && ! noHud && (!hud.gameObject.activeSelf) && camScript.target) {
			hud.gameObject.SetActive(true);
			hudScript.target=camScript.target;
			hudScript.Start();
		}
	}

	public virtual void ReSETClick()
	{
		newVehicleScript.ResetBus();
	}

	public virtual void FixedUpdate () {
		// Hundredths of a second: a 0.01 s step gives 1.
		fixedDelta = Time.fixedDeltaTime*100;
	}

	public virtual void StartGame () {
		isStartGame = true;
		vehicleIndex = SelectedVehicle;
	}

	public virtual void RaceClick(float raceInput)
	{
		// The lights come on only for an input of 1 while they are off. Any other input, or a
		// repeated 1 while they are lit, switches them off.
		if (!newVehicleScript.DriveLights.activeSelf && raceInput == 1)
		{
			newVehicleScript.DriveLights.SetActive(true);
			
		}
		else
		{
			newVehicleScript.DriveLights.SetActive(false);
		}
		newVehicleScript.RaceController(raceInput);
	}

	public virtual void BreaknReverseClick(float brakeInput)
	{
		if (!newVehicleScript.ReverseLights.activeSelf && brakeInput == 1)
		{
			newVehicleScript.ReverseLights.SetActive(true);
			
		}
		else
		{
			newVehicleScript.ReverseLights.SetActive(false);
		}
		newVehicleScript.BreaknReverseController(brakeInput);
	}

	public virtual void ArrowSteeringClick(float aInput)
	{
		// -1 lights the left indicator and 1 the right; any other value, or a repeat while lit,
		// clears both.
		if (!newVehicleScript.leftLight.activeSelf && aInput == -1)
		{
			newVehicleScript.leftLight.SetActive(true);
		}
		else if (!newVehicleScript.rightLight.activeSelf && aInput == 1)
		{
			newVehicleScript.rightLight.SetActive(true);
		}
		else
		{
			newVehicleScript.leftLight.SetActive(false);
			newVehicleScript.rightLight.SetActive(false);
		}
		newVehicleScript.SteeringControl(aInput);
	}
	public virtual void ArrowVerticalClick(float aInput)
	{
		newVehicleScript.VerticalInputControl(aInput);
	}

	public virtual void HandBreakDownEI(float ebrakeInput)
	{
		if (!newVehicleScript.ReverseLights.activeSelf && ebrakeInput == 1)
		{
			newVehicleScript.ReverseLights.SetActive(true);
			// The on-screen arrow sits at 0 degrees while the handbrake input is 1 and returns to
			// 75 degrees otherwise.
			Arrow.rotation = Quaternion.Euler(0, 0, 0);

		}
		else
		{
			newVehicleScript.ReverseLights.SetActive(false);
			Arrow.rotation = Quaternion.Euler(0, 0, 75);
		}
		newVehicleScript.HandBreakEbrakeInput(ebrakeInput);
	}

	public virtual void HandBreakEB(Boolean held)
	{
		newVehicleScript.HandBreakEbrakeButton(held);
	}

	public virtual void HandBreakEBD(Boolean pressed)
	{
		newVehicleScript.HandBreakEbrakeButtonDown(pressed);
	}

	public virtual void BBPress(Boolean pressed)
	{
		newVehicleScript.boostButtonPress(pressed);
	}

	public virtual void BBDPress(Boolean pressed)
	{
		newVehicleScript.boostButtonDownPress(pressed);
	}

	public virtual void BBUPress(Boolean released)
	{
		newVehicleScript.boostButtonUpPress(released);
	}

	public virtual void BoostRaceClick(float raceInput)
	{
	}

	public virtual void OnGUI()
	{
		// The physics step follows timeScale, so at timeScale 1 it is 0.01 s and fixedDelta reads
		// 1.
		if(!noHud)
		Time.fixedDeltaTime = Time.timeScale*0.01f;
		
		// vehicle stays null until a spawn, so a car is created once; with noMenu set, no car is
		// spawned here.
		if (!vehicle && !noMenu)
		{
			if (isStartGame)
			{
				// The default SelectedVehicle of 12 needs at least 13 prefabs in vehicles.
				vehicleIndex = SelectedVehicle;
				automaticShift = isAutomaticShift;
				boostType = boostTypeNum;
				QualitySettings.SetQualityLevel(qualityLevelZeroOrOne);
				metricUnits = isMetricUnit;
			}
			if (vehicleIndex != -1)
			{
				vehicle=vehicles[vehicleIndex];
				newVehicle = (GameObject)Instantiate(vehicle, spawnPoint, Quaternion.LookRotation(spawnTransform[GameConstants.LevelNo].eulerAngles, Vector3.up));
				// This replaces the rotation passed to Instantiate, so the spawn transform's
				// rotation is the one that counts.
				newVehicle.transform.rotation = spawnTransform[GameConstants.LevelNo].rotation;
				newVehicleScript = (VehicleParent)newVehicle.GetComponent(typeof(VehicleParent));
				newVehicleScript.autoShift=automaticShift;
				newVehicleScript.boostType=boostType;
				// Mathf.Max only raises stock values: with boost type 3 a burn rate of 2 becomes
				// 3, while 6 stays 6. Other boost types are left unchanged.
				if(setBoostPower){
					if(boostType == 2){
						newVehicleScript.boostBurnRate = Mathf.Max(5,newVehicleScript.boostBurnRate);
						newVehicleScript.boostPower = Mathf.Max(0.8f,newVehicleScript.boostPower);
					}
					if(boostType == 3){
						newVehicleScript.boostBurnRate = Mathf.Max(3,newVehicleScript.boostBurnRate);
					}
					if(boostType == 4){
						newVehicleScript.boostBurnRate = Mathf.Max(3,newVehicleScript.boostBurnRate);
						newVehicleScript.boostPower = Mathf.Max(2,newVehicleScript.boostPower);
					}
				}
				// The target is set before Start so the camera initialises on the new car.
				camScript.target = newVehicle.transform;
				camScript.Start();
				if (hud && ! noHud){
					hud.gameObject.SetActive(true);
					hudScript.target=newVehicle.transform;
					hudScript.Start();
				}
				if (title)
				title.SetActive(false);
			}
		}
	}
}
