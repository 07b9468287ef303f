// Stand-in for Unity's engine (UnityEngine): physics components and queries; nothing is simulated and a query hits nothing, values set are kept.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public enum CollisionDetectionMode
	{
		Discrete,
		Continuous,
		ContinuousDynamic
	}

	public enum RigidbodyInterpolation
	{
		None,
		Interpolate,
		Extrapolate
	}

	/// <summary>
	/// Forces change velocity at once, and nothing ever moves the body; Unity applies them in the
	/// next physics step, which then moves it.
	/// </summary>
	public class Rigidbody : Component
	{
		float m_Mass = 1f;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = value > 1e-7f ? value : 1e-7f; }
		}

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		bool m_Sleeping;

		public void Sleep()
		{
			m_Sleeping = true;
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		public void WakeUp()
		{
			m_Sleeping = false;
		}

		Vector3 VelocityChangeOf(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force:
					return force * (Time.fixedDeltaTime / m_Mass);
				case ForceMode.Acceleration:
					return force * Time.fixedDeltaTime;
				case ForceMode.Impulse:
					return force / m_Mass;
				default:
					return force;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			m_Sleeping = false;
			velocity += VelocityChangeOf(force, mode);
		}

		/// <summary>
		/// Torque is divided by mass instead of by the inertia tensor Unity uses.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			m_Sleeping = false;
			angularVelocity += VelocityChangeOf(torque, mode);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - this.position, force), mode);
		}

		/// <summary>
		/// Distance is taken from the body's position, not from the surface of its colliders as in
		/// Unity.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
		{
			Vector3 center = position;
			Vector3 origin = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 direction = center - origin;
			float distance = direction.magnitude;
			if (explosionRadius > 0f && (center - explosionPosition).magnitude > explosionRadius)
			{
				return;
			}
			float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			if (scale < 0f)
			{
				scale = 0f;
			}
			AddForce((distance > 0f ? direction / distance : Vector3.up) * (explosionForce * scale), mode);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class MeshCollider : Collider
	{
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point;
		internal Collider m_ThisCollider;
		internal Collider m_OtherCollider;

		public Vector3 point { get { return m_Point; } }
		public Collider thisCollider { get { return m_ThisCollider; } }
		public Collider otherCollider { get { return m_OtherCollider; } }
	}

	public class Collision
	{
		internal ContactPoint[] m_Contacts = new ContactPoint[0];
		internal Collider m_Collider;

		public ContactPoint[] contacts { get { return m_Contacts; } }
		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
	}

	/// <summary>
	/// Holds no fields, unlike Unity's, which has limit, bounciness and contactDistance.
	/// </summary>
	public struct SoftJointLimit
	{
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public Vector3 connectedAnchor { get; set; }
		public bool enableCollision { get; set; }
	}

	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis { get; set; } = Vector3.up;
		public SoftJointLimit lowTwistLimit { get; set; }
		public SoftJointLimit highTwistLimit { get; set; }
		public SoftJointLimit swing1Limit { get; set; }
		public SoftJointLimit swing2Limit { get; set; }
		public bool enableProjection { get; set; }
		public float projectionDistance { get; set; } = 0.1f;
	}

	public static class Physics
	{
		/// <summary>
		/// Never hits anything; Unity tests the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return new Collider[0];
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;

		public Collider2D collider { get { return m_Collider; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.m_Collider != null;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction)
		{
			return new RaycastHit2D();
		}
	}
}
