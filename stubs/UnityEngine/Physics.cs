// Stand-in for the Unity engine (the host program): a rigid body that integrates forces, torques (by its inertia) and drag; contacts come from the host.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		Vector3 _force;
		Vector3 _torque;

		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 inertiaTensor = Vector3.one;		// Unity works it out from the colliders; the scene sets it here
		public bool useGravity;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange)
				velocity += mode == ForceMode.Impulse ? force / mass : force;
			else
				_force += mode == ForceMode.Force ? force / mass : force;
		}

		// Divided by the inertia about the body's own axes, as Unity does.
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * torque;
			_torque += transform.rotation * new Vector3(local.x / inertiaTensor.x, local.y / inertiaTensor.y, local.z / inertiaTensor.z);
		}

		// One fixed step: forces to velocity, drag as Unity applies it, velocity to the transform.
		internal void Step(float dt)
		{
			velocity += (_force + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
			angularVelocity += _torque * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			_force = Vector3.zero;
			_torque = Vector3.zero;
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f)
				transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}
}
