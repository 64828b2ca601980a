/*
 * Each physics step, pushes rigidbodies inside this trigger: drag against their motion, a push
 * along flow, and lift for vehicles. With ignoreWheelColliders set, wheel colliders and
 * WheelEnhance objects are skipped and every force is tripled.
 */
using UnityEngine;
[System.Serializable]
public class WaterScript : MonoBehaviour {
	public Vector3 flow;
	public bool ignoreWheelColliders;
	
	float forceFactor = 1f;
	
	 void OnTriggerStay(Collider trig){
		if(ignoreWheelColliders)
			forceFactor = 3f;
		else
			forceFactor = 1f;
		if(trig.attachedRigidbody)
			if( !ignoreWheelColliders || (ignoreWheelColliders && (trig.GetType() != typeof(WheelCollider)) && (!trig.GetComponent(typeof(WheelEnhance))) )){
			// The drag factor is 0.1 minus 0.1 times the alignment with flow: 0.2 when moving
			// against it, 0 when moving with it.
			trig.attachedRigidbody.AddForceAtPosition(-trig.attachedRigidbody.GetPointVelocity(trig.bounds.center) * (0.1f - 0.1f * Vector3.Dot(flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized)) * forceFactor, trig.bounds.center, ForceMode.Acceleration);
			if(trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).sqrMagnitude < flow.sqrMagnitude || !(Vector3.Dot(flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized) >= 0.9f))
				trig.attachedRigidbody.AddForceAtPosition(flow * 100f * forceFactor, trig.bounds.center);
			// Lift scales with 2 minus density, clamped to 0 to 2: density 1.5 gives 0.1 of
			// gravity, and density 2 or more gives none.
			if(trig.attachedRigidbody.GetComponent(typeof(VehicleParent)) && flow.y>=0f)
				trig.attachedRigidbody.AddForceAtPosition(-Physics.gravity * 0.2f * Mathf.Clamp(2f - ((VehicleParent)trig.attachedRigidbody.GetComponent(typeof(VehicleParent))).density, 0, 2) * forceFactor, trig.bounds.center, ForceMode.Acceleration);
			
		}
		
	}
}
