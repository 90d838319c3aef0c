// Stand-in for the Unity engine's Rigidbody: velocity, gravity, drag, forces and torques, MovePosition,
// constraints and sleep, integrated at each fixed step (no collision response).
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		float bodyMass = 1f;
		Vector3 accel, angularAccel;
		Vector3? movePosition;
		Quaternion? moveRotation;
		bool sleeping;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float mass { get { return bodyMass; } set { bodyMass = Math.Max(value, 1e-7f); } }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float maxAngularVelocity { get; set; } = 7f;
		public bool detectCollisions { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: accel += force / bodyMass; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: velocity += force / bodyMass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
			sleeping = false;
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		// Torque over a unit inertia scaled by mass.
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: angularAccel += torque / bodyMass; break;
				case ForceMode.Acceleration: angularAccel += torque; break;
				case ForceMode.Impulse: angularVelocity += torque / bodyMass; break;
				case ForceMode.VelocityChange: angularVelocity += torque; break;
			}
			sleeping = false;
		}
		public void MovePosition(Vector3 position) { movePosition = position; sleeping = false; }
		public void MoveRotation(Quaternion rot) { moveRotation = rot; sleeping = false; }
		/// <summary>
		/// Only this call puts a body to sleep here. Unity also sends a body to sleep by itself
		/// once it comes to rest.
		/// </summary>
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		static Vector3 Freeze(Vector3 v, RigidbodyConstraints c, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
		{
			if ((c & x) != 0) v.x = 0f;
			if ((c & y) != 0) v.y = 0f;
			if ((c & z) != 0) v.z = 0f;
			return v;
		}

		// One fixed step: a pending MovePosition/MoveRotation, then gravity, forces and drag, then the move.
		internal void Simulate(float dt)
		{
			if (movePosition.HasValue) { transform.position = movePosition.Value; movePosition = null; }
			if (moveRotation.HasValue) { transform.rotation = moveRotation.Value; moveRotation = null; }
			Vector3 a = accel, aa = angularAccel;
			accel = angularAccel = Vector3.zero;
			if (isKinematic || sleeping || dt <= 0f) return;
			RigidbodyConstraints c = constraints;
			Vector3 v = velocity + a * dt + (useGravity ? Physics.gravity * dt : Vector3.zero);
			v *= Mathf.Clamp01(1f - drag * dt);
			velocity = v = Freeze(v, c, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			Vector3 w = (angularVelocity + aa * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			w = Vector3.ClampMagnitude(w, maxAngularVelocity);
			angularVelocity = w = Freeze(w, c, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			if (v.sqrMagnitude > 0f) transform.position += v * dt;
			float speed = w.magnitude;
			if (speed > 1e-7f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * transform.rotation;
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var r = (Rigidbody)clone;
			r.velocity = velocity; r.angularVelocity = angularVelocity; r.useGravity = useGravity; r.isKinematic = isKinematic;
			r.bodyMass = bodyMass; r.drag = drag; r.angularDrag = angularDrag; r.maxAngularVelocity = maxAngularVelocity;
			r.detectCollisions = detectCollisions; r.constraints = constraints; r.sleeping = sleeping;
		}
	}
}
