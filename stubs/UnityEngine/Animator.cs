// Stand-in for Unity's engine (UnityEngine): Animator and its types; no controller plays, parameters and IK values are stored and read back.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AvatarIKGoal
	{
		LeftFoot,
		RightFoot,
		LeftHand,
		RightHand
	}

	public enum AnimatorUpdateMode
	{
		Normal,
		AnimatePhysics,
		UnscaledTime
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate,
		CullUpdateTransforms,
		CullCompletely
	}

	public struct AnimatorStateInfo
	{
		internal int m_FullPath;
		internal int m_Name;
		internal float m_Length;
		internal float m_NormalizedTime;

		public int shortNameHash { get { return m_Name; } }
		public float length { get { return m_Length; } }
		public float normalizedTime { get { return m_NormalizedTime; } }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return (m_FullPath != 0 || m_Name != 0) && (hash == m_FullPath || hash == m_Name);
		}
	}

	public struct AnimatorTransitionInfo
	{
	}

	public class Animator : Behaviour
	{
		static readonly uint[] s_CrcTable = MakeCrcTable();

		readonly Dictionary<int, int> m_Integers = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
		readonly Vector3[] m_IKPositions = new Vector3[4];
		readonly Quaternion[] m_IKRotations = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
		readonly float[] m_IKPositionWeights = new float[4];
		readonly float[] m_IKRotationWeights = new float[4];

		public bool applyRootMotion { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }

		static uint[] MakeCrcTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				table[n] = c;
			}
			return table;
		}

		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			return (int)(crc ^ 0xFFFFFFFFu);
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		/// <summary>
		/// Drops the value, unlike Unity, which stores the float for the controller; no GetFloat
		/// exists here to read it back.
		/// </summary>
		public void SetFloat(int id, float value)
		{
		}

		public void SetInteger(string name, int value)
		{
			SetInteger(StringToHash(name), value);
		}

		public void SetInteger(int id, int value)
		{
			m_Integers[id] = value;
		}

		public int GetInteger(int id)
		{
			int value;
			return m_Integers.TryGetValue(id, out value) ? value : 0;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			m_Bools[id] = value;
		}

		public bool GetBool(int id)
		{
			bool value;
			return m_Bools.TryGetValue(id, out value) && value;
		}

		public void SetTrigger(string name)
		{
			// Stored as a bool that stays true until ResetTrigger, whereas Unity clears a trigger
			// once a transition consumes it.
			SetBool(StringToHash(name), true);
		}

		public void SetTrigger(int id)
		{
			SetBool(id, true);
		}

		public void ResetTrigger(int id)
		{
			SetBool(id, false);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Always all-zero here, so IsName is false for every name, unlike Unity, which
			// describes the layer's current state.
			return new AnimatorStateInfo();
		}

		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
		{
			return new AnimatorTransitionInfo();
		}

		public int GetLayerIndex(string layerName)
		{
			// Gives -1 for every name, which Unity returns only when no layer has that name.
			return -1;
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			m_LayerWeights[layerIndex] = weight;
		}

		public Vector3 GetIKPosition(AvatarIKGoal goal)
		{
			return m_IKPositions[(int)goal];
		}

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
		{
			m_IKPositions[(int)goal] = goalPosition;
		}

		public Quaternion GetIKRotation(AvatarIKGoal goal)
		{
			return m_IKRotations[(int)goal];
		}

		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
		{
			m_IKRotations[(int)goal] = goalRotation;
		}

		public void SetIKPositionWeight(AvatarIKGoal goal, float value)
		{
			m_IKPositionWeights[(int)goal] = value;
		}

		public void SetIKRotationWeight(AvatarIKGoal goal, float value)
		{
			m_IKRotationWeights[(int)goal] = value;
		}

		public void ApplyBuiltinRootMotion()
		{
		}
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}
}
