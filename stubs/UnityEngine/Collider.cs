// Stands in for Unity's Collider (always a box: center, size, scaled by the transform) and Rigidbody; not the real engine.
using System;

namespace UnityEngine {
	public class Collider : Behaviour {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public bool isTrigger;
		[NonSerialized] int idValue;
		static int nextId;
		internal int id => idValue != 0 ? idValue : (idValue = ++nextId);
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component {
		public float mass = 1f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		[NonSerialized] Vector3 v, force, torque;
		[NonSerialized] public Vector3 angularVelocity;
		[NonSerialized] bool sleeping;
		const float FixedStep = 0.02f;

		public Vector3 velocity => v;
		public void Sleep() { sleeping = true; v = angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			sleeping = false;
			if (mode == ForceMode.Force) force += f;
			else v += f;
		}
		public void AddTorque(Vector3 t) {
			if (isKinematic) return;
			sleeping = false;
			torque += t;
		}

		internal void Integrate(float dt) {
			if (isKinematic || sleeping) { force = torque = Vector3.zero; return; }
			v += force / mass * FixedStep;
			if (useGravity) v += Physics.gravity * dt;
			angularVelocity += torque / mass * FixedStep;
			force = torque = Vector3.zero;
			transform.position += v * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.RotateAround(transform.position, angularVelocity / w, w * dt * 57.29578f);
		}
	}
}
