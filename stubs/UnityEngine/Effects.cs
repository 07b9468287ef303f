// Stand-in for Unity's engine (UnityEngine): particles, flares, text meshes, GUI elements and render settings; nothing is drawn, play state and values are kept.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Started;
		bool m_Playing;
		float m_StopTime = float.PositiveInfinity;

		public float duration { get; internal set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startDelay { get; set; }

		bool AliveSelf
		{
			// Ignores duration and startDelay, so a started system stays alive until startLifetime
			// seconds after Stop, even when it does not loop; in Unity a non-looping system also
			// ends once its duration and particle lifetimes have passed.
			get { return m_Started && Time.time < m_StopTime + startLifetime; }
		}

		public void Play()
		{
			foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true))
			{
				system.m_Started = true;
				system.m_Playing = true;
				system.m_StopTime = float.PositiveInfinity;
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				if (system.m_Playing)
				{
					system.m_Playing = false;
					system.m_StopTime = Time.time;
				}
			}
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				if (system.AliveSelf)
				{
					return true;
				}
			}
			return false;
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	public class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
	}

	public enum TextAlignment
	{
		Left,
		Center,
		Right
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public sealed class Font : Object
	{
		Font()
		{
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float offsetZ { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public float tabSize { get; set; } = 4f;
		public bool richText { get; set; } = true;
	}

	public class GUIElement : Behaviour
	{
	}

	public sealed class GUITexture : GUIElement
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }

		public Rect GetScreenRect(Camera camera)
		{
			float width = camera != null ? camera.pixelWidth : Screen.width;
			float height = camera != null ? camera.pixelHeight : Screen.height;
			Vector3 position = transform.position;
			Vector3 scale = transform.localScale;
			Rect inset = pixelInset;
			return new Rect((position.x - scale.x * 0.5f) * width + inset.x, (position.y - scale.y * 0.5f) * height + inset.y,
				scale.x * width + inset.width, scale.y * height + inset.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		Material m_Material;

		public Color color { get; set; } = Color.white;

		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public sealed class RenderSettings : Object
	{
		public static bool fog { get; set; }
	}

	public sealed class QualitySettings : Object
	{
		public static void SetQualityLevel(int index)
		{
		}
	}

	public class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public class GUI
	{
		/// <summary>
		/// Always false, as no click is ever seen; Unity returns true on the frame the button is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	public class GUILayout
	{
		public static void Label(string text)
		{
		}
	}
}
