// Stand-in for Unity's engine (UnityEngine): Camera; nothing is rendered, its projections are computed for a perspective view of the screen or its target texture.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		float[] m_LayerCullDistances = new float[32];

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }

		public float[] layerCullDistances
		{
			get { return (float[])m_LayerCullDistances.Clone(); }
			set
			{
				if (value == null || value.Length != 32)
				{
					throw new System.ArgumentException("Array needs to contain exactly 32 floats for layerCullDistances.");
				}
				m_LayerCullDistances = (float[])value.Clone();
			}
		}

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

		public static Camera main
		{
			get
			{
				foreach (Camera camera in allCameras)
				{
					if (camera.gameObject.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.isActiveAndEnabled)
					{
						cameras.Add(camera);
					}
				}
				cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
				return cameras.ToArray();
			}
		}

		float TanHalfFov
		{
			get { return (float)System.Math.Tan(fieldOfView * 0.5f * System.Math.PI / 180.0); }
		}

		Vector3 ViewToWorld(Vector3 viewport)
		{
			float tan = TanHalfFov;
			Vector3 local = new Vector3((viewport.x * 2f - 1f) * tan * aspect * viewport.z, (viewport.y * 2f - 1f) * tan * viewport.z, viewport.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = TanHalfFov;
			if (local.z == 0f)
			{
				return new Vector3(0.5f, 0.5f, 0f);
			}
			return new Vector3(local.x / (local.z * tan * aspect) * 0.5f + 0.5f, local.y / (local.z * tan) * 0.5f + 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ViewToWorld(position);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewToWorld(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ViewToWorld(new Vector3(position.x / pixelWidth, position.y / pixelHeight, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}
}
