/*
 * Cross-fades its object's Animation, which must be present, to the named walk or idle clip.
 */
using UnityEngine;
[System.Serializable]
public class Actions : MonoBehaviour {
	
	public string walkClip = "walk";
	public string idleClip = "idle";
	
	public void Walk(){
		((Animation)GetComponent(typeof(Animation))).CrossFade(walkClip);
	}
	
	public void Stay(){
		((Animation)GetComponent(typeof(Animation))).CrossFade(idleClip);
	}
}
