// Stand-in for the ad service, which is not rebuilt: it shows no ad, and only prints and keeps
// which ad screen the game asked for.
using UnityEngine;

public class AdInitializer : MonoBehaviour {
	public static string lastScreen;

	void Show(string screen) {
		lastScreen = screen;
		Debug.Log("Ad stand-in: " + screen + " screen");
	}

	void ShowGameCompleteScreenAddNonStatic() { Show("game complete"); }
	void ShowGameFaillScreenAddNonStatic() { Show("game fail"); }
	void ShowBackToMainMenuScreenAddNonStatic() { Show("back to main menu"); }
}
