// Stand-in for the Unity engine's NavMeshAgent (UnityEngine namespace, as in Unity 5.x): walks straight to
// its destination on a flat ground plane (no obstacles) at its speed each frame, turning to face the
// motion, and stops within stoppingDistance.
using System;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 target, simulated;
		bool pathSet, simulatedSet;

		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8f;
		public float angularSpeed { get; set; } = 120f;
		public float stoppingDistance { get; set; }
		public bool autoBraking { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool updatePosition { get; set; } = true;
		public bool isStopped { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float baseOffset { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 desiredVelocity { get; private set; }
		/// <summary>
		/// Always false here, since no path is ever computed; Unity's agent reports true while a
		/// requested path is still being calculated.
		/// </summary>
		public bool pathPending { get { return false; } }
		public bool hasPath { get { return pathSet; } }
		public bool isOnNavMesh { get { return true; } }
		public Vector3 destination { get { return pathSet ? target : Position; } set { SetDestination(value); } }
		public Vector3 steeringTarget { get { return pathSet ? target : Position; } }
		public Vector3 nextPosition { get { return Position; } set { simulated = value; simulatedSet = true; if (updatePosition) transform.position = value; } }
		// Distance left on the ground plane (0 without a path).
		public float remainingDistance { get { return pathSet ? Flat(target - Position).magnitude : 0f; } }

		Vector3 Position { get { return updatePosition || !simulatedSet ? transform.position : simulated; } }
		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

		public bool SetDestination(Vector3 target) { this.target = target; pathSet = true; return true; }
		public void ResetPath() { pathSet = false; velocity = desiredVelocity = Vector3.zero; }
		public void Stop() { isStopped = true; }
		public void Stop(bool stopUpdates) { isStopped = true; }
		public void Resume() { isStopped = false; }
		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition; simulated = newPosition; simulatedSet = true;
			ResetPath();
			return true;
		}

		internal override void EngineFrame(float dt)
		{
			Vector3 pos = Position;
			if (!updatePosition && !simulatedSet) { simulated = pos; simulatedSet = true; }
			if (!enabled || !pathSet || isStopped || dt <= 0f) { velocity = desiredVelocity = Vector3.zero; return; }
			Vector3 to = Flat(target - pos);
			float dist = to.magnitude;
			if (dist < 1e-5f || dist <= stoppingDistance) { velocity = desiredVelocity = Vector3.zero; return; }
			Vector3 dir = to / dist;
			desiredVelocity = dir * speed;
			// Moves straight at full speed from the first frame and leaves acceleration,
			// autoBraking, radius and obstacles unused, whereas Unity's agent accelerates, brakes
			// and follows a computed path over the NavMesh.
			Vector3 next = pos + dir * Math.Min(speed * dt, dist);
			velocity = (next - pos) / dt;
			if (updatePosition) { transform.position = next; simulatedSet = false; }
			else simulated = next;
			if (updateRotation)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * dt);
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var a = (NavMeshAgent)clone;
			a.speed = speed; a.acceleration = acceleration; a.angularSpeed = angularSpeed; a.stoppingDistance = stoppingDistance;
			a.autoBraking = autoBraking; a.updateRotation = updateRotation; a.updatePosition = updatePosition; a.isStopped = isStopped;
			a.radius = radius; a.height = height; a.baseOffset = baseOffset;
		}
	}
}
