// Stand-in for the iTween tween library, which NuGet does not serve: only moveTo, with the keys
// MoveToBus passes. It moves the object in a straight line over that time (scaled time), then
// sends the oncomplete message to oncompletetarget.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from;
	Vector3 to;
	float start;
	float time;
	string oncomplete;
	GameObject oncompletetarget;
	bool isMoving;

	public static void moveTo(GameObject target, Hashtable args) {
		iTween tween = (iTween)target.GetComponent(typeof(iTween));
		if (!tween)
			tween = (iTween)target.AddComponent(typeof(iTween));
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = (float)args["time"];
		tween.start = Time.time;
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"];
		tween.isMoving = true;
	}

	void Update() {
		if (!isMoving)
			return;
		float done = Mathf.Min(1, (Time.time - start) / time);
		transform.position = from + (to - from) * done;
		if (done >= 1) {
			isMoving = false;
			oncompletetarget.SendMessage(oncomplete);
		}
	}
}
