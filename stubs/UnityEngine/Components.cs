// Stand-in for the Unity engine (not rebuilt): bodies, colliders, sound, animation and UI text.
// No renderer, no real physics (see Engine.Step), nothing sounds.

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration }
	public enum PhysicMaterialCombine { Average, Minimum }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		internal Vector3 acceleration;

		public void MovePosition(Vector3 position) { transform.position = position; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			acceleration += mode == ForceMode.Force ? force / mass : force;
		}

		/// <summary>
		/// The point is ignored here, so no turn results. Unity also adds torque when the point is
		/// off the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }

		/// <summary>
		/// Gives the body's velocity for any point, unlike Unity, which adds the part due to spin.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }
	}

	// Its bounds are a box of this size around its object's position.
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		public PhysicMaterial material;

		public Bounds bounds { get { return new Bounds(transform.position, size); } }

		public Rigidbody attachedRigidbody {
			get {
				Transform t = transform;
				while (t != null && !t.GetComponent(typeof(Rigidbody)))
					t = t.parent;
				return t == null ? null : (Rigidbody)t.GetComponent(typeof(Rigidbody));
			}
		}
	}

	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class WheelCollider : Collider {
		public float steerAngle;
	}

	public class PhysicMaterial {
		public float dynamicFriction, staticFriction, dynamicFriction2, staticFriction2, bounciness;
		public Vector3 frictionDirection2;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
	}

	public class Material : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool playOnAwake = true, loop, isPlaying;
		public AudioRolloffMode rolloffMode;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Component {
		string playing;

		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
