// The engine's scenes are not written as files: the start builds MainMenu, SelectionScene and
// GamePlay here in code, plainly, and hands them to the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The list order gives the indices that LoadLevel(int) uses: MainMenu 0, SelectionScene 1,
	/// GamePlay 2. Clearing first keeps a second call from adding duplicates.
	/// </summary>
	public static void Register() {
		Engine.scenes.Clear();
		Engine.scenes.Add(Tuple.Create("MainMenu", (Action)MainMenu));
		Engine.scenes.Add(Tuple.Create("SelectionScene", (Action)(() => Debug.Log("SelectionScene loaded: no script of the game belongs to it; pref levelNo N, then scene GamePlay"))));
		Engine.scenes.Add(Tuple.Create("GamePlay", (Action)GamePlay));
	}

	/// <summary>
	/// Only the scene builders call this, and Engine.Switch holds Awake back while they run. So
	/// fields set right after Add, such as the clips in Sounds, are in place when Awake comes.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component {
		return (T)g.AddComponent(typeof(T));
	}

	/// <summary>
	/// position is a world position and stays so once the object is parented, since the parent
	/// setter keeps world placement. parent must not be null.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 position, bool active = true) {
		var g = new GameObject(name);
		g.transform.position = position;
		g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static SoundController Sounds(GameObject g) {
		SoundController sounds = Add<SoundController>(g);
		sounds.ButtonClip = new AudioClip();
		sounds.HornClip = new AudioClip();
		sounds.policeSirenClip = new AudioClip();
		return sounds;
	}

	static void MainMenu() {
		var menu = new GameObject("MainMenu");
		Add<MMController>(menu).GameSounds = Sounds(menu);
		Add<AdInitializer>(new GameObject("AdInitializer"));
	}

	/// <summary>
	/// ControlScript is added before GameController on the same object, so each frame phase reaches
	/// it first, because Phase takes components in order.
	/// </summary>
	static void GamePlay() {
		var game = new GameObject("GameController");
		ControlScript control = Add<ControlScript>(game);
		GameController controller = Add<GameController>(game);
		controller.GameSounds = Sounds(game);
		controller.gameTimerController = Add<GameTimer>(new GameObject("GameTimer"));
		controller.gameTimerController.TimeController = new GameObject("Fail panel");
		controller.timeText = Add<Text>(new GameObject("Timer text"));
		controller.ObjectiveText = Add<Text>(new GameObject("Objective text"));
		controller.ObjectiveDia = new GameObject("Objective dialog");
		controller.PauseController = new GameObject("Pause panel");
		controller.GameCompletedController = new GameObject("Complete panel");
		controller.blackOut = new GameObject("Black-out");
		controller.policeOnLight = new GameObject("Police on button");
		controller.policeOffLight = new GameObject("Police off button");
		control.mainCam = Add<CameraScript>(new GameObject("Main Camera")).transform;
		var hud = new GameObject("HUD");
		Add<HUDScript>(hud).speedText = Add<Text>(hud);
		control.hud = hud.transform;
		control.Arrow = Add<RectTransform>(new GameObject("Handbrake arrow"));
		ArrowController arrow = Add<ArrowController>(new GameObject("Station arrow"));
		arrow.gameController = controller;
		Add<AdInitializer>(new GameObject("AdInitializer"));
		// Index 0 picks the only prefab, the bus, which is kept outside the scene until it is
		// spawned.
		control.SelectedVehicle = 0;
		control.vehicles = new GameObject[] { Bus() };

		int levels = GameConstants.TotalLevel;
		control.spawnTransform = new Transform[levels];
		controller.Levels = new GameObject[levels];
		ObjectiveController objectives = Add<ObjectiveController>(new GameObject("Objectives"));
		objectives.Objectives = new GameObject[levels];
		for (int i = 0; i < levels; i++) {
			// Levels sit 200 apart on x. Level 2 starts at (400, 0, 0), with its stations at z 40
			// and z 120 and its water at (440, 0, 80).
			var start = new Vector3(200 * i, 0, 0);
			control.spawnTransform[i] = Make("Spawn " + i, game, start).transform;
			objectives.Objectives[i] = Make("Objective " + i, objectives.gameObject, start);
			GameObject level = controller.Levels[i] = Make("Level " + i, game, start);
			LevelInfo info = Add<LevelInfo>(level);
			// Level 0 gets 120, and level 3 gets 120 + 90 = 210.
			info.time = 120 + 30 * i;
			info.PickPeople = info.DropPeople = 2;
			info.stations = new GameObject[] {
				Station("Pick station", level, start + new Vector3(0, 0, 40), true, controller, arrow),
				Station("Drop station", level, start + new Vector3(0, 0, 120), false, controller, arrow)
			};
			GameObject water = Make("Water", level, start + new Vector3(40, 0, 80));
			Add<WaterScript>(water).flow = new Vector3(0, 0, -2);
			// The trigger box is 40 by 10 by 60 about its centre, so for level 0 it spans x 20 to
			// 60 and z 50 to 110.
			BoxCollider waterTrigger = Add<BoxCollider>(water);
			waterTrigger.isTrigger = true;
			waterTrigger.size = new Vector3(40, 10, 60);
		}
	}

	// A station on the road, its officers standing beside it; at a drop station they are aboard.
	static GameObject Station(string name, GameObject level, Vector3 position, bool isPick, GameController controller, ArrowController arrow) {
		GameObject station = Make(name, level, position);
		// StationController hears OnTriggerStay in each physics step in which another collider's
		// box overlaps this 10 by 4 by 12 one.
		BoxCollider trigger = Add<BoxCollider>(station);
		trigger.isTrigger = true;
		trigger.size = new Vector3(10, 4, 12);
		StationController stationController = Add<StationController>(station);
		stationController.isPickStation = isPick;
		stationController.gameController = controller;
		stationController.arrowController = arrow;
		stationController.Officers = new MoveToBus[2];
		for (int k = 0; k < 2; k++) {
			// Officers are children of the level, not of the station, so hiding a finished station
			// leaves them in the scene. They stand 8 to the side and 3 apart.
			GameObject officer = Make("Officer " + k, level, position + new Vector3(8, 0, 3 * k));
			MoveToBus walk = stationController.Officers[k] = Add<MoveToBus>(officer);
			walk.StationPoint = officer;
			walk.BusPoint = station;
			walk.Controller = controller.gameObject;
			// The person starts active only at a pick station. Animation goes on before Actions,
			// which looks it up.
			walk.People = Make("Person", officer, officer.transform.position, isPick);
			Add<Animation>(walk.People);
			Add<Actions>(walk.People);
		}
		return station;
	}

	// The vehicle prefab: outside the scene until ControlScript spawns it.
	static GameObject Bus() {
		var bus = new GameObject("Police bus");
		// The constructor put the bus among the roots. Taking it out keeps it and its children out
		// of every frame, so its scripts wake only in a copy made by Instantiate.
		Engine.roots.Remove(bus);
		// The body sits on the root, so attachedRigidbody, walking up from any of the bus's
		// colliders, finds this one.
		Add<Rigidbody>(bus).mass = 1000;
		Add<BoxCollider>(bus).size = new Vector3(3, 3, 10);
		VehicleParent vehicle = Add<VehicleParent>(bus);
		vehicle.DriveLights = Make("Drive lights", bus, new Vector3(0, 0, 5), false);
		vehicle.ReverseLights = Make("Reverse lights", bus, new Vector3(0, 0, -5), false);
		vehicle.leftLight = Make("Left indicator", bus, new Vector3(-1.5f, 0, 5), false);
		vehicle.rightLight = Make("Right indicator", bus, new Vector3(1.5f, 0, 5), false);
		vehicle.Camera1 = Make("Camera 1", bus, new Vector3(0, 2, 4));
		vehicle.Camera2 = Make("Camera 2", bus, new Vector3(0, 3, -8));
		vehicle.PoliceLight1 = Make("Police light 1", bus, new Vector3(-1, 1.6f, 0));
		vehicle.PoliceLight2 = Make("Police light 2", bus, new Vector3(1, 1.6f, 0));
		vehicle.Gate1 = Make("Front door", bus, new Vector3(1.6f, 0, 3));
		vehicle.Gate2 = Make("Back door", bus, new Vector3(1.6f, 0, -3));
		vehicle.steeringWheels = new WheelCollider[2];
		// Wheels 0 and 1, at z 3.5, steer. Wheels 2 and 3, at z -3.5, hold the handbrake. Even
		// indices are at x -1.2.
		for (int i = 0; i < 4; i++) {
			GameObject wheel = Make("Wheel " + i, bus, new Vector3(i % 2 == 0 ? -1.2f : 1.2f, -1, i < 2 ? 3.5f : -3.5f));
			WheelCollider wheelCollider = Add<WheelCollider>(wheel);
			if (i < 2)
				vehicle.steeringWheels[i] = wheelCollider;
			Add<CarWheelColScript>(wheel).ebrake = i >= 2;
			GameObject capsule = Make("Capsule", wheel, wheel.transform.position);
			Add<CapsuleCollider>(capsule);
			Add<WheelEnhance>(capsule);
		}
		return bus;
	}
}
