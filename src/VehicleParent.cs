/*
 * Drives a rigidbody vehicle from stored control values. The input methods only record throttle,
 * brake, steering, pitch, handbrake and boost state, and FixedUpdate applies them on each physics
 * step. Any handbrake signal stops the body. Otherwise the body turns, its velocity turns with it,
 * and it accelerates along the new heading.
 */
using UnityEngine;
[System.Serializable]
public class VehicleParent : MonoBehaviour {
	
	//The bus, on the root of the vehicle prefab beside its Rigidbody. Its parts are set by the scene.
	public GameObject DriveLights;
	public GameObject ReverseLights;
	public GameObject leftLight;
	public GameObject rightLight;
	public GameObject Camera1;
	public GameObject Camera2;
	public GameObject PoliceLight1;
	public GameObject PoliceLight2;
	public GameObject Gate1;
	public GameObject Gate2;
	public WheelCollider[] steeringWheels;
	
	public bool autoShift = true;
	public int boostType = 1;
	public float boostBurnRate = 1f;
	public float boostPower = 1f;
	public float boost = 10f;//The boost reserve, burnt at boostBurnRate per second
	public float density = 1f;
	public float accel = 5f;//The push of full throttle, in m/s per second
	public float steerRate = 2f;//Degrees a second, per unit of steering and m/s of speed
	public float maxSteerAngle = 30f;
	public float pitchRate = 30f;//Degrees a second of the vertical control
	
	float raceInput;
	float brakeInput;
	float steerInput;
	float verticalInput;
	float ebrakeInput;
	bool ebrakeButton;
	bool ebrakeButtonDown;
	bool isBoosting;
	
	public void RaceController(float input){
		raceInput = input;
	}
	
	public void BreaknReverseController(float input){
		brakeInput = input;
	}
	
	public void SteeringControl(float input){
		steerInput = input;
		// The wheel angle scales with the input, so an input of 0.5 with maxSteerAngle 30 gives 15
		// degrees.
		foreach(WheelCollider wheel in steeringWheels)
			wheel.steerAngle = input * maxSteerAngle;
	}
	
	public void VerticalInputControl(float input){
		verticalInput = input;
	}
	
	public void HandBreakEbrakeInput(float input){
		ebrakeInput = input;
	}
	
	public void HandBreakEbrakeButton(bool held){
		ebrakeButton = held;
	}
	
	public void HandBreakEbrakeButtonDown(bool pressed){
		ebrakeButtonDown = pressed;
	}
	
	public void boostButtonDownPress(bool pressed){
		// isBoosting stays set until boostButtonUpPress receives true; a false argument changes
		// nothing.
		if(pressed)
			isBoosting = true;
	}
	
	public void boostButtonPress(bool pressed){
		if(pressed)
			isBoosting = true;
	}
	
	public void boostButtonUpPress(bool released){
		if(released)
			isBoosting = false;
	}
	
	public void ResetBus(){
		// Keeps only the yaw to level pitch and roll, then clears both velocities so the body is
		// at rest.
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
	}
	
	void FixedUpdate(){
		Rigidbody body = gameObject.rigidbody;
		float step = Time.fixedDeltaTime;
		// Returns before steering and thrust, so no force is added while any handbrake signal
		// holds. Angular velocity is left as it is.
		if(ebrakeInput > 0 || ebrakeButton || ebrakeButtonDown){
			body.velocity = Vector3.zero;
			return;
		}
		// Steering turns more with speed; the wheels carry the velocity round with the heading.
		Quaternion before = transform.rotation;
		// Forward speed is negative when reversing, which flips the turn direction. With
		// steerInput 1, steerRate 2, speed 10 and a step of 0.02, the bus yaws 0.4 degrees.
		float speed = Vector3.Dot(body.velocity, before * Vector3.forward);
		transform.rotation = before * Quaternion.Euler(verticalInput * pitchRate * step, steerInput * steerRate * speed * step, 0);
		// Rotating the velocity by the same change keeps its angle to the heading.
		body.velocity = transform.rotation * Quaternion.Inverse(before) * body.velocity;
		
		float push = raceInput - brakeInput;
		if(isBoosting && boost > 0){
			push += boostPower;
			// The reserve can end slightly below zero on the last burning step.
			boost -= boostBurnRate * step;
		}
		// Acceleration mode ignores mass, so a push of 1 with accel 5 adds 5 m/s each second.
		body.AddForce(transform.rotation * Vector3.forward * push * accel, ForceMode.Acceleration);
	}
}
