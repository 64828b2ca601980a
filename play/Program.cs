// The start: does the engine's part, and no more. It builds the scenes (Scenes.cs), runs frames and
// passes on the player's taps and keys, read one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	public static void Main() {
		Scenes.Register();
		Engine.Load("MainMenu");
		Console.WriteLine("Commands: wait SECONDS | click Type.Method [ARG] | input NAME VALUE | pref KEY VALUE | scene NAME");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try {
				Command(words);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine(words[1] + ": " + e.InnerException.Message);
			}
			catch (Exception) {
				Console.WriteLine("Can't read: " + line);
			}
		}
	}

	static void Command(string[] words) {
		CultureInfo c = CultureInfo.InvariantCulture;
		switch (words[0]) {
		case "wait":
			// wait 1 runs 1 / 0.02 = 50 frames, then prints one status line.
			Engine.Run(float.Parse(words[1], c));
			Console.WriteLine(Status());
			break;
		case "click":
			string[] names = words[1].Split('.');
			// The type is looked up by its full name in the game's assembly. Only an active object
			// can be the target.
			Type type = typeof(GameController).Assembly.GetType(names[0], true);
			Object target = Object.FindObjectOfType(type);
			if (!target) {
				Console.WriteLine("No " + names[0] + " in this scene");
				break;
			}
			MethodInfo method = type.GetMethod(names[1]);
			// Each parameter is converted from the same third word, which a method without
			// parameters never reads: click Type.Method 3 passes 3 to an int parameter.
			method.Invoke(target, method.GetParameters().Select(p => Convert.ChangeType(words[2], p.ParameterType, c)).ToArray());
			break;
		case "input":
			// The value stays set until it is changed, so GetButtonDown sees it only on the next
			// frame.
			Input.Set(words[1], float.Parse(words[2], c));
			break;
		case "pref":
			PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
			break;
		case "scene":
			// The scene switches at once rather than at the end of a frame.
			Engine.Load(words[1]);
			break;
		default:
			throw new FormatException();
		}
	}

	/// <summary>
	/// Gives the time and scene. Only while a GameController is active does it add the level, the
	/// timer, the objective text with runs of whitespace collapsed to single spaces, the bus state,
	/// the active objects and the two arrows.
	/// </summary>
	static string Status() {
		string status = string.Format("[{0:F2} s] scene {1}", Time.time, Application.loadedLevelName);
		var controller = (GameController)Object.FindObjectOfType(typeof(GameController));
		if (!controller)
			return status;
		var control = (ControlScript)controller.GetComponent(typeof(ControlScript));
		// When this is null, the bus parts are left out.
		VehicleParent bus = control.newVehicleScript;
		var hud = (HUDScript)Object.FindObjectOfType(typeof(HUDScript));
		var arrow = (ArrowController)Object.FindObjectOfType(typeof(ArrowController));
		status += string.Format(" | level {0} | timer {1} | {2}", GameConstants.LevelNo, controller.timeText.text,
			string.Join(" ", controller.ObjectiveText.text.Split(new[] { ' ', '\t', '\n' }, StringSplitOptions.RemoveEmptyEntries)));
		if (bus)
			status += string.Format(" | bus at {0} heading {1:F0} speed {2:F1} | HUD {3}", bus.transform.position, bus.transform.eulerAngles.y,
				bus.gameObject.rigidbody.velocity.magnitude, hud.speedText.text);
		GameObject[] shown = { controller.ObjectiveDia, controller.PauseController, controller.GameCompletedController,
			controller.gameTimerController.TimeController, controller.blackOut, controller.policeOnLight, controller.policeOffLight };
		if (bus)
			shown = shown.Concat(new[] { bus.DriveLights, bus.ReverseLights, bus.leftLight, bus.rightLight,
				bus.PoliceLight1, bus.PoliceLight2, bus.Camera1, bus.Camera2 }).ToArray();
		// activeSelf is checked, so a light counts as on even while its parent is hidden.
		status += " | on: " + string.Join(", ", shown.Where(g => g.activeSelf).Select(g => g.name));
		status += string.Format(" | handbrake arrow {0:F0} | station arrow to {1}", control.Arrow.eulerAngles.z, arrow.Target ? arrow.Target.name : "-");
		return status;
	}
}
