// Stand-in for Unity's engine (UnityEngine): Transform, position/rotation/scale in a parent-child tree.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public bool hasChanged { get; set; }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_parent)
				return;
			for (Transform t = parent; t != null; t = t.m_parent)
			{
				if (t == this)
				{
					Debug.LogError("Can't make a Transform a child of itself or of its children.");
					return;
				}
			}
			Vector3 position = this.position;
			Quaternion rotation = this.rotation;
			Vector3 scale = lossyScale;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null)
				parent.m_children.Add(this);
			Engine.ParentChanged(m_gameObject);
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
				Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
			}
			hasChanged = true;
			if (m_gameObject != null)
				Engine.SyncActivation(m_gameObject, true);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public void DetachChildren()
		{
			foreach (Transform child in m_children.ToArray())
				child.SetParent(null, true);
		}

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set
			{
				m_localPosition = value;
				hasChanged = true;
			}
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set
			{
				m_localRotation = value;
				hasChanged = true;
			}
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set
			{
				m_localScale = value;
				hasChanged = true;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition; }
			set { localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation; }
			set { localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_localScale;
				for (Transform t = m_parent; t != null; t = t.m_parent)
					s = new Vector3(s.x * t.m_localScale.x, s.y * t.m_localScale.y, s.z * t.m_localScale.z);
				return s;
			}
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			for (Transform t = this; t != null; t = t.m_parent)
				position = t.m_localPosition + t.m_localRotation * Scale(t.m_localScale, position);
			return position;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			if (m_parent != null)
				position = m_parent.InverseTransformPoint(position);
			return InverseScale(m_localScale, Quaternion.Inverse(m_localRotation) * (position - m_localPosition));
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 o = InverseTransformPoint(Vector3.zero);
				Vector3 x = InverseTransformPoint(Vector3.right) - o;
				Vector3 y = InverseTransformPoint(Vector3.up) - o;
				Vector3 z = InverseTransformPoint(Vector3.forward) - o;
				// Only the top three rows are set here. Unity's matrix also has a bottom row of
				// (0, 0, 0, 1).
				Matrix4x4 m = new Matrix4x4();
				m.m00 = x.x; m.m01 = y.x; m.m02 = z.x; m.m03 = o.x;
				m.m10 = x.y; m.m11 = y.y; m.m12 = z.y; m.m13 = o.y;
				m.m20 = x.z; m.m21 = y.z; m.m22 = z.z; m.m23 = o.z;
				return m;
			}
		}

		public Vector3 TransformVector(Vector3 vector)
		{
			for (Transform t = this; t != null; t = t.m_parent)
				vector = t.m_localRotation * Scale(t.m_localScale, vector);
			return vector;
		}

		public Vector3 InverseTransformVector(Vector3 vector)
		{
			if (m_parent != null)
				vector = m_parent.InverseTransformVector(vector);
			return InverseScale(m_localScale, Quaternion.Inverse(m_localRotation) * vector);
		}

		static Vector3 Scale(Vector3 s, Vector3 v)
		{
			return new Vector3(s.x * v.x, s.y * v.y, s.z * v.z);
		}

		static Vector3 InverseScale(Vector3 s, Vector3 v)
		{
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
			else
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(direction, worldUp);
		}
	}
}
