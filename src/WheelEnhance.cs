/*
 * Keeps a wheel's capsule collider turned to its WheelCollider's steer angle and camber, and gives
 * it a physics material whose friction depends on braking. Sideways friction along local right is
 * fixed from grip and wideFric. The main friction is zero unless the e-brake or the manual brake
 * is applied. Awake builds the material from the parent's wheel components.
 */
using UnityEngine;
[System.Serializable]
public class WheelEnhance : MonoBehaviour {
[System.NonSerialized]
public VehicleParent carScript;
 CarWheelColScript wheelColScript;
 WheelCollider wheelCol;
[System.NonSerialized]
public PhysicMaterial mat;
[System.NonSerialized]
public float poppedRadius;
[System.NonSerialized]
public float poppedHeight;
	
	 /// <summary>
	 /// Needs mat and wheelColScript already assigned. Only Awake assigns them.
	 /// </summary>
	 void Start () {
		mat.dynamicFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
		mat.staticFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
	}

	void FixedUpdate () {
		// The vehicle script is looked up on the root each step because its autoShift is read
		// below.
		carScript = (VehicleParent)transform.root.GetComponent(typeof(VehicleParent));
		Vector3 angles = transform.localEulerAngles;
		angles.y = wheelCol.steerAngle;
		transform.localEulerAngles = angles;
		angles = transform.localEulerAngles;
		angles.z = wheelColScript.camber;
		transform.localEulerAngles = angles;

		//set materials
		if(wheelColScript.ebrake && Input.GetButton(ControlScript.ebrakeButtonStatic)){
			mat.dynamicFriction = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
			mat.staticFriction = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
			mat.frictionCombine = PhysicMaterialCombine.Average;
		}
		else if(!carScript.autoShift && Input.GetAxis(ControlScript.brakeAxisStatic) > 0){
			mat.dynamicFriction = wheelColScript.grip * wheelColScript.wideFric * 0.3f * Input.GetAxis(ControlScript.brakeAxisStatic);
			mat.staticFriction = wheelColScript.grip * wheelColScript.wideFric * 0.3f * Input.GetAxis(ControlScript.brakeAxisStatic);
			mat.frictionCombine = PhysicMaterialCombine.Average;
		}
		else{
			mat.dynamicFriction = 0f;
			mat.staticFriction = 0f;
			// Minimum combine with zero friction gives zero contact friction whatever the other
			// surface uses.
			mat.frictionCombine = PhysicMaterialCombine.Minimum;
		}
	}
	
	 void Awake(){
		wheelColScript = (CarWheelColScript)transform.parent.GetComponent(typeof(CarWheelColScript));
		wheelCol = (WheelCollider)transform.parent.GetComponent(typeof(WheelCollider));
		mat = new PhysicMaterial();
		mat.frictionDirection2 = Vector3.right;
		mat.dynamicFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
		mat.staticFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
		mat.bounciness = 0.5f;
		mat.bounceCombine = PhysicMaterialCombine.Average;
		((CapsuleCollider)GetComponent(typeof(CapsuleCollider))).material = mat;
	}
}
