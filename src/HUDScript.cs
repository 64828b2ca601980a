/*
 * Each frame, writes the speed of the target's body, found once in Start, to speedText in units
 * set by ControlScript.metricUnits: 10 per second shows 36 KM/H or 22 MPH.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class HUDScript : MonoBehaviour {
	
	public Transform target;
	public Text speedText;
	Rigidbody targetBody;
	
	public void Start () {
		if(target)
			targetBody = (Rigidbody)target.GetComponent(typeof(Rigidbody));
	}
	
	void Update () {
		if(!targetBody)
			return;
		if(ControlScript.metricUnits)
			speedText.text = (int)(targetBody.velocity.magnitude * 3.6f) + " KM/H";
		else
			speedText.text = (int)(targetBody.velocity.magnitude * 2.237f) + " MPH";
	}
}
