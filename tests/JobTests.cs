/*
 * Drives the game's scenes through the engine loop and checks one player-visible behaviour per
 * test: menu flags and buttons, level start, driving controls, lights, officer pickup and
 * drop-off, level completion, countdown failure, pause and restart, water, wheel friction and the
 * guidance arrow. Most tests call Play, which clears saved preferences, picks a level through the
 * levelNo preference, loads GamePlay and advances time. They then act through controller methods
 * or Input.Set and read back objects found by type. The run lengths mark the points where a scene
 * step has or has not yet happened, so changing a scene delay moves these numbers.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One test a job of ../shared/JOBS.md, through the scenes as play/ builds them, then the rules the
// jobs rest on. One class, so the tests run one at a time on the engine's static state.
public class JobTests {
	/// <summary>
	/// Registers the scenes once, before any test in the class loads one by name.
	/// </summary>
	static JobTests() { Scenes.Register(); }

	/// <summary>
	/// Returns null when no active object of that type exists, which lets a test assert that
	/// something is absent.
	/// </summary>
	static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }

	/// <summary>
	/// Clearing the preferences first keeps levelNo, unlock progress and first-launch flags left by
	/// an earlier test from changing this level's setup.
	/// </summary>
	static GameController Play(int level, float seconds) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("levelNo", level);
		Engine.Load("GamePlay");
		Engine.Run(seconds);
		return Find<GameController>();
	}

	static ControlScript Control { get { return Find<ControlScript>(); } }
	/// <summary>
	/// Reads whatever vehicle ControlScript has spawned so far. It is null until the level's spawn
	/// delay has passed, as checked at 0.4 s in the level-start test.
	/// </summary>
	static VehicleParent Bus { get { return Control.newVehicleScript; } }

	[Fact]
	public void FirstLaunchSetsItsFlagsAgainAfterResetAll() {
		// The first MainMenu load must see an empty store, so it writes FirstTime = 1 and resets
		// ShowHelp from 5 to 0. A second load leaves ShowHelp alone, and ResetAll makes the next
		// load behave like a first launch again.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("ShowHelp", 5);
		Engine.Load("MainMenu");
		Engine.Run(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowHelp"));
		PlayerPrefs.SetInt("ShowHelp", 5);
		Engine.Load("MainMenu");
		Engine.Run(0.02f);
		Assert.Equal(5, PlayerPrefs.GetInt("ShowHelp"));
		new GameConstants().ResetAll();
		Engine.Load("MainMenu");
		Engine.Run(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowHelp"));
	}

	[Fact]
	public void MainMenuButtonsSoundAndOpenTheStoreOrPlay() {
		Engine.Load("MainMenu");
		Engine.Run(0.02f);
		MMController menu = Find<MMController>();
		AudioSource sound = menu.GameSounds.ButtonAudioSource;
		menu.MoreAppClick();
		Assert.True(sound.isPlaying);
		Assert.Contains("developer", Application.openedURL);
		sound.Stop();
		menu.RateUsClick();
		Assert.True(sound.isPlaying);
		Assert.Contains("details", Application.openedURL);
		sound.Stop();
		// Play starts the button sound at once, but the scene change lands only after the next
		// engine step.
		menu.PlayClick();
		Assert.True(sound.isPlaying);
		Engine.Run(0.02f);
		Assert.Equal("SelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartSpawnsTheBusThenShowsTheObjectiveAndStartsTheCountdown() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("levelNo", 3);
		Engine.Load("GamePlay");
		// Set after Load and before the first Run, so the spawn reads boost type 4, which the
		// asserts below tie to burn rate 3 and power 2.
		Control.boostTypeNum = 4;
		Engine.Run(0.4f);
		GameController game = Find<GameController>();
		Assert.Null(Bus);
		Assert.True(game.blackOut.activeSelf);
		Assert.True(game.Levels[3].activeSelf && Find<ObjectiveController>().Objectives[3].activeSelf);
		Assert.False(game.Levels[2].activeSelf || Find<ObjectiveController>().Objectives[2].activeSelf);
		// Timeline for level 3: at 0.4 s there is still blackout and no bus. By 0.7 s the bus is
		// at its spawn point. The objective dialog is up at 3.1 s and gone by 8.1 s, and by 8.7 s
		// the clock reads 03:21 with both counters at 0 / 2.
		Engine.Run(0.3f);
		Assert.Equal(Control.spawnTransform[3].position, Bus.transform.position);
		Assert.Equal(3f, Bus.boostBurnRate);
		Assert.Equal(2f, Bus.boostPower);
		Assert.Equal(Bus.transform, Find<CameraScript>().target);
		Assert.True(Find<CameraScript>().transform.position.z < Bus.transform.position.z);
		Assert.Equal("0 MPH", Find<HUDScript>().speedText.text);
		Assert.False(game.blackOut.activeSelf || Bus.Camera1.activeSelf || Bus.Camera2.activeSelf || Bus.PoliceLight1.activeSelf);
		Engine.Run(2.4f);
		Assert.True(game.ObjectiveDia.activeSelf);
		Engine.Run(5);
		Assert.False(game.ObjectiveDia.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal("03:21", game.timeText.text);
		Assert.Equal("\t\tPick Officers   :  0 / 2\n\t\tDrop Officers  :  0 / 2", game.ObjectiveText.text);
	}

	[Fact]
	public void ObjectiveDialogOkClosesItEarly() {
		// At 3.1 s the objective dialog is open, as the level-start timeline shows. okClick closes
		// it before its own timeout and still starts the game timer.
		GameController game = Play(0, 3.1f);
		game.okClick();
		Engine.Run(0.6f);
		Assert.False(game.ObjectiveDia.activeSelf);
		Assert.True(game.gameTimerController.isGameStart);
	}

	[Fact]
	public void DrivingControlsMoveTurnPitchStopAndResetTheBus() {
		Play(0, 1);
		Rigidbody body = Bus.gameObject.rigidbody;
		// Full throttle for 1 s gives about 5 along z. Holding boost for another second and then
		// releasing it brings this to about 15.
		Control.RaceClick(1);
		Engine.Run(1);
		Assert.True(Bus.DriveLights.activeSelf);
		Assert.InRange(body.velocity.z, 4.9f, 5.1f);
		Control.BBDPress(true);
		Engine.Run(1);
		Control.BBUPress(true);
		Assert.InRange(body.velocity.z, 14.9f, 15.1f);
		Control.ArrowSteeringClick(1);
		Engine.Run(0.5f);
		Control.ArrowSteeringClick(0);
		Assert.InRange(Bus.transform.eulerAngles.y, 1, 90);
		Assert.True(body.velocity.x > 0);
		Control.RaceClick(0);
		Control.BreaknReverseClick(1);
		Assert.True(Bus.ReverseLights.activeSelf);
		Engine.Run(5);
		Control.BreaknReverseClick(0);
		// A negative dot product with the bus's forward axis means it is rolling backwards after 5
		// s of reverse.
		Assert.True(Vector3.Dot(body.velocity, Bus.transform.rotation * Vector3.forward) < 0);
		Control.ArrowVerticalClick(1);
		Engine.Run(0.5f);
		Control.ArrowVerticalClick(0);
		Assert.InRange(Bus.transform.eulerAngles.x, 10, 20);
		float heading = Bus.transform.eulerAngles.y;
		// Reset levels the pitch to 0 but keeps the heading measured just before, and zeroes the
		// velocity.
		Control.ReSETClick();
		Assert.Equal(0, Bus.transform.eulerAngles.x, 3);
		Assert.Equal(heading, Bus.transform.eulerAngles.y, 3);
		Assert.Equal(Vector3.zero, body.velocity);
		Control.BreaknReverseClick(1);
		Engine.Run(1);
		Control.BreaknReverseClick(0);
		// While the handbrake is down, the bus stops within 0.1 s and the on-screen arrow sits at
		// 0 degrees. Releasing it puts the arrow back at 75.
		Control.HandBreakDownEI(1);
		Engine.Run(0.1f);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(0, Control.Arrow.eulerAngles.z, 3);
		Control.HandBreakDownEI(0);
		Assert.Equal(75, Control.Arrow.eulerAngles.z, 3);
	}

	[Fact]
	public void HornPoliceLightsAndCamerasToggle() {
		GameController game = Play(0, 1);
		game.HornClick();
		Assert.True(game.GameSounds.HornAudioSource.isPlaying);
		game.PoliceLightClick();
		Assert.True(game.GameSounds.policeSirenAudioSource.isPlaying && Bus.PoliceLight1.activeSelf && Bus.PoliceLight2.activeSelf);
		Assert.True(game.policeOffLight.activeSelf && !game.policeOnLight.activeSelf);
		game.PoliceLightClick();
		Assert.False(game.GameSounds.policeSirenAudioSource.isPlaying || Bus.PoliceLight1.activeSelf || game.policeOffLight.activeSelf);
		// Starting from both cameras off, each click steps the pair through 10, 01 and 00, and the
		// fourth click returns to 10, so the cycle has three states.
		foreach (string cameras in new[] { "10", "01", "00", "10" }) {
			game.CameraClick();
			Assert.Equal(cameras, (Bus.Camera1.activeSelf ? "1" : "0") + (Bus.Camera2.activeSelf ? "1" : "0"));
		}
	}

	[Fact]
	public void StationsBoardAndDropTheirOfficersAndTheArrowMovesOn() {
		GameController game = Play(0, 9);
		ArrowController arrow = Find<ArrowController>();
		GameObject[] stations = game.LevelDetails.stations;
		Assert.Same(stations[0].transform, arrow.Target);
		Control.RaceClick(1);
		// Four seconds of throttle from the level-0 spawn, then the handbrake, stops the bus at
		// the first station, where officers begin walking to it.
		Engine.Run(4);
		Control.RaceClick(0);
		Control.HandBreakDownEI(1);
		Engine.Run(3);
		MoveToBus[] pick = ((StationController)stations[0].GetComponent(typeof(StationController))).Officers;
		GameObject walker = pick[1].People;
		Assert.True(((Animation)walker.GetComponent(typeof(Animation))).IsPlaying("walk"));
		Engine.Run(15);
		Assert.False(walker.activeSelf);
		// A boarded officer is hidden and left at the bus's first gate, and each boarding raises
		// CurrentPickPeople. After two, the station turns off and the arrow moves to the next one.
		Assert.True(Vector3.Distance(Bus.Gate1.transform.position, walker.transform.position) < 0.01f);
		Assert.Equal(2, game.CurrentPickPeople);
		Assert.Contains("Pick Officers   :  2 / 2", game.ObjectiveText.text);
		Assert.False(stations[0].activeSelf);
		Assert.Same(stations[1].transform, arrow.Target);
		Control.HandBreakDownEI(0);
		Control.RaceClick(1);
		Engine.Run(4);
		Control.RaceClick(0);
		Engine.Run(2);
		Control.HandBreakDownEI(1);
		Engine.Run(17);
		MoveToBus dropped = ((StationController)stations[1].GetComponent(typeof(StationController))).Officers[0];
		Assert.True(dropped.People.activeSelf);
		Assert.True(Vector3.Distance(dropped.StationPoint.transform.position, dropped.People.transform.position) < 0.01f);
		Assert.True(((Animation)dropped.People.GetComponent(typeof(Animation))).IsPlaying("idle"));
		Assert.Equal(2, game.CurrentDropPeople);
		Assert.False(stations[1].activeSelf);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelAndNextLoadsIt() {
		GameController game = Play(2, 9);
		PlayerPrefs.SetInt("levelLockFrom", 3);
		// Setting both counters by hand skips the driving. Completion shows after between 1.9 s
		// and 2.1 s, freezes time, and raises levelLockFrom from 3 to 4.
		game.CurrentPickPeople = game.CurrentDropPeople = 2;
		Engine.Run(1.9f);
		Assert.False(game.GameCompletedController.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.GameCompletedController.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(4, PlayerPrefs.GetInt("levelLockFrom"));
		Assert.Equal("game complete", AdInitializer.lastScreen);
		game.NextClick();
		Engine.Run(1);
		Assert.Equal(3, PlayerPrefs.GetInt("levelNo"));
		Assert.Equal(Control.spawnTransform[3].position, Bus.transform.position);
	}

	[Fact]
	public void CountdownEndsInTheFailPanel() {
		GameController game = Play(0, 9);
		// After 9 s, level 0's clock shows 01:51. Another 111 s is not yet enough for the fail
		// panel, but 1.1 s more brings the clock to 00:00, shows the panel and stops time.
		Assert.Equal("01:51", game.timeText.text);
		Engine.Run(111);
		Assert.False(game.gameTimerController.TimeController.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal("00:00", game.timeText.text);
		Assert.True(game.gameTimerController.TimeController.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("game fail", AdInitializer.lastScreen);
	}

	[Fact]
	public void PauseResumeRestartAndHome() {
		GameController game = Play(1, 9);
		game.PauseClick();
		float paused = Time.time;
		Engine.Run(1);
		// With timeScale at 0 after PauseClick, Time.time does not advance across a whole second
		// of engine steps.
		Assert.Equal(paused, Time.time);
		Assert.True(game.PauseController.activeSelf);
		game.ResumeClick();
		Engine.Run(1);
		Assert.True(Time.time > paused && !game.PauseController.activeSelf);
		game.RestartClick();
		Engine.Run(0.02f);
		Assert.NotSame(game, Find<GameController>());
		Assert.True(Find<GameController>().Levels[1].activeSelf);
		Find<GameController>().HomeClick();
		Engine.Run(0.02f);
		Assert.Equal("SelectionScene", Application.loadedLevelName);
		Assert.Equal("back to main menu", AdInitializer.lastScreen);
	}

	[Fact]
	public void RestartKeyReloadsWithTimeRunningAndAFallenBusRespawns() {
		GameController game = Play(1, 1);
		// A bus dropped to y = -400 is put back at its spawn point with zero velocity within one
		// 0.02 s step.
		Bus.transform.position = new Vector3(0, -400, 0);
		Bus.gameObject.rigidbody.velocity = new Vector3(0, -5, 0);
		Engine.Run(0.02f);
		Assert.Equal(Control.spawnTransform[1].position, Bus.transform.position);
		Assert.Equal(Vector3.zero, Bus.gameObject.rigidbody.velocity);
		game.PauseClick();
		// The key is pressed while paused, and the reloaded scene must have timeScale back at 1.
		// The key is released afterwards so later frames and tests do not see it held.
		Input.Set("Restart", 1);
		Engine.Run(0.02f);
		Input.Set("Restart", 0);
		Assert.NotSame(game, Find<GameController>());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void WaterDragsPushesAndLiftsByDensity() {
		Play(0, 1);
		Rigidbody body = Bus.gameObject.rigidbody;
		WaterScript water = Find<WaterScript>();
		float[] lift = new float[3];
		// Three passes: density 1, density 2, then density 1 with wheel colliders ignored. Each
		// pass runs two frames, and every frame resets the bus to the water's position at 5
		// forward, so only the water's effect changes the velocity.
		for (int i = 0; i < 3; i++) {
			Bus.density = i == 1 ? 2 : 1;
			water.ignoreWheelColliders = i == 2;
			for (int frame = 0; frame < 2; frame++) {
				Bus.transform.position = water.transform.position;
				body.velocity = new Vector3(0, 0, 5);
				Engine.Run(0.02f);
			}
			Assert.True(body.velocity.z < 5);
			lift[i] = body.velocity.y;
		}
		Assert.True(lift[0] > 0);
		Assert.Equal(0, lift[1], 2);
		// Density 2 gives about zero vertical change. Ignoring wheel colliders leaves 30 to 37
		// percent of the lift that the first pass had.
		Assert.InRange(lift[2] / lift[0], 0.3f, 0.37f);
	}

	[Fact]
	public void WheelFrictionFollowsHandbrakeManualBrakeOrNone() {
		Play(0, 1);
		WheelEnhance front = (WheelEnhance)Bus.steeringWheels[0].transform.GetChild(0).GetComponent(typeof(WheelEnhance));
		WheelEnhance other = (WheelEnhance)Bus.steeringWheels[1].transform.GetChild(0).GetComponent(typeof(WheelEnhance));
		CarWheelColScript settings = (CarWheelColScript)Bus.steeringWheels[0].GetComponent(typeof(CarWheelColScript));
		// Each wheel must own its own friction material, and that material must be the one on its
		// capsule collider, or one wheel's braking would change the other.
		Assert.NotSame(front.mat, other.mat);
		Assert.Same(front.mat, ((Collider)front.GetComponent(typeof(CapsuleCollider))).material);
		settings.camber = 5;
		Control.ArrowSteeringClick(1);
		Engine.Run(0.02f);
		// Full right steering turns the front wheel's mesh to 30 degrees, and camber 5 tilts it by
		// 5. With no brake held, friction is 0 with Minimum combine.
		Assert.Equal(30, front.transform.localEulerAngles.y, 2);
		Assert.Equal(5, front.transform.localEulerAngles.z, 2);
		Assert.Equal(0, front.mat.dynamicFriction);
		Assert.Equal(PhysicMaterialCombine.Minimum, front.mat.frictionCombine);
		settings.ebrake = true;
		Input.Set("EBrake", 1);
		Engine.Run(0.02f);
		Assert.Equal(0.5f, front.mat.staticFriction);
		settings.ebrake = false;
		// With the handbrake setting off and automatic shifting off, half manual brake gives
		// dynamic friction 0.15 with Average combine.
		Bus.autoShift = false;
		Input.Set("Brake", 0.5f);
		Engine.Run(0.02f);
		Input.Set("EBrake", 0);
		Input.Set("Brake", 0);
		Assert.Equal(0.15f, front.mat.dynamicFriction, 4);
		Assert.Equal(PhysicMaterialCombine.Average, front.mat.frictionCombine);
	}

	[Fact]
	public void NormalViewPosTurnsScreenFractionsIntoPixels() {
		Screen.width = 1920;
		Screen.height = 1080;
		// Each fraction is scaled by the screen size: 0.5 × 1920 = 960 and 0.25 × 1080 = 270.
		Vector2 pixels = F.NormalViewPos(new Vector2(0.5f, 0.25f));
		Assert.Equal(960, pixels.x);
		Assert.Equal(270, pixels.y);
	}

	[Fact]
	public void DriveReverseAndIndicatorLightsToggle() {
		Play(0, 1);
		Control.RaceClick(1);
		Control.BreaknReverseClick(1);
		Assert.True(Bus.DriveLights.activeSelf && Bus.ReverseLights.activeSelf);
		// A second throttle click turns the drive lights off, and a half reverse press turns the
		// reverse lights off. Two opposite steering clicks light both indicators, and a repeated
		// right click clears both.
		Control.RaceClick(1);
		Control.BreaknReverseClick(0.5f);
		Assert.False(Bus.DriveLights.activeSelf || Bus.ReverseLights.activeSelf);
		Control.ArrowSteeringClick(-1);
		Control.ArrowSteeringClick(1);
		Assert.True(Bus.leftLight.activeSelf && Bus.rightLight.activeSelf);
		Control.ArrowSteeringClick(1);
		Assert.False(Bus.leftLight.activeSelf || Bus.rightLight.activeSelf);
	}

	[Fact]
	public void ArrowTurnsToTheFirstActiveStationOnlyWhenItsOwnIsOff() {
		GameController game = Play(0, 1.1f);
		ArrowController arrow = Find<ArrowController>();
		GameObject[] stations = game.LevelDetails.stations;
		stations[0].SetActive(false);
		stations[1].SetActive(false);
		// With both stations off the arrow keeps station 0. Turning station 1 on moves it there.
		// Station 0 coming back does not pull it back, because its current station is on.
		arrow.gameObject.SendMessage("ResetArrow");
		Assert.Same(stations[0].transform, arrow.Target);
		stations[1].SetActive(true);
		arrow.gameObject.SendMessage("ResetArrow");
		Assert.Same(stations[1].transform, arrow.Target);
		stations[0].SetActive(true);
		arrow.gameObject.SendMessage("ResetArrow");
		Assert.Same(stations[1].transform, arrow.Target);
	}

	[Fact]
	public void UnlockStopsAtTotalLevelAndNextReplaysTheLastLevel() {
		// On the last level, the unlock value stays at TotalLevel rather than going past it, and
		// Next reloads the same level at its own spawn point.
		int last = GameConstants.TotalLevel - 1;
		GameController game = Play(last, 9);
		PlayerPrefs.SetInt("levelLockFrom", GameConstants.TotalLevel);
		game.CurrentPickPeople = game.CurrentDropPeople = 2;
		Engine.Run(2.1f);
		Assert.Equal(GameConstants.TotalLevel, PlayerPrefs.GetInt("levelLockFrom"));
		game.NextClick();
		Engine.Run(1);
		Assert.Equal(last, PlayerPrefs.GetInt("levelNo"));
		Assert.Equal(Control.spawnTransform[last].position, Bus.transform.position);
	}

	[Fact]
	public void CountdownStaysAtZeroWithoutFailBeforeTheLevelStarts() {
		// At 3 s, before the level has started, the clock shows 00:00, yet there is no fail panel
		// and time keeps running.
		GameController game = Play(0, 3);
		Assert.Equal("00:00", game.timeText.text);
		Assert.False(game.gameTimerController.TimeController.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}
}
