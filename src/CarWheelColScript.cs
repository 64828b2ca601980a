using UnityEngine;
[System.Serializable]
public class CarWheelColScript : MonoBehaviour {
	
	//A wheel's settings, on the object of its WheelCollider
	public float grip = 1f;
	public float wideFric = 1f;
	public float camber;
	public bool ebrake;//Whether the handbrake holds this wheel
}
