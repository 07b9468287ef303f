// Stand-in for Unity's engine (UnityEngine): textures, materials, shaders, renderers and meshes; nothing is drawn, values set are kept and read back.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Materials, meshes and textures keep whatever is set in dictionaries and arrays, and array
	/// properties hand out copies. Renderer.material and MeshFilter.mesh copy the shared asset
	/// once, flag it as instanced and return that copy until a shared value is assigned again.
	/// World bounds come from transforming the eight corners of a local box.
	/// </summary>
	public enum MeshTopology
	{
		Triangles = 0,
		Quads = 2,
		Lines = 3,
		LineStrip = 4,
		Points = 5
	}

	public class Texture : Object
	{
		protected Texture()
		{
			width = 1;
			height = 1;
		}

		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		Texture2D() : this(1, 1)
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length)
			{
				throw new System.ArgumentException("SetPixels called with invalid number of pixels in the array");
			}
			System.Array.Copy(colors, m_Pixels, m_Pixels.Length);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height)
			{
				m_Pixels[y * width + x] = color;
			}
		}

		/// <summary>
		/// Does nothing here: pixels that are set can be read at once, whereas Unity needs Apply to
		/// upload changes to the graphics card.
		/// </summary>
		public void Apply()
		{
		}
	}

	public class RenderTexture : Texture
	{
		RenderTexture() : this(1, 1, 0)
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public int depth { get; set; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		internal Shader()
		{
		}

		/// <summary>
		/// Any non-null name yields a shader, created and cached on first use, whereas Unity
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		internal Material() : this(new Shader())
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
			name = string.Empty;
			renderQueue = 2000;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			renderQueue = source.renderQueue;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}

		public Color GetColor(string name)
		{
			Color value;
			return m_Colors.TryGetValue(name, out value) ? value : new Color(0f, 0f, 0f, 0f);
		}

		public void SetTexture(string name, Texture value)
		{
			m_Textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			Texture value;
			return m_Textures.TryGetValue(name, out value) ? value : null;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			m_Offsets[name] = value;
		}

		public void SetTextureScale(string name, Vector2 value)
		{
			m_Scales[name] = value;
		}	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool m_Instanced;
		MaterialPropertyBlock m_PropertyBlock;

		public bool enabled { get; set; } = true;
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}
				m_Materials[0] = value;
				m_Instanced = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set
			{
				m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
				m_Instanced = false;
			}
		}

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}
				Instance();
				return m_Materials[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		void Instance()
		{
			if (m_Instanced)
			{
				return;
			}
			for (int i = 0; i < m_Materials.Length; i++)
			{
				Material source = m_Materials[i];
				Material copy = source != null ? new Material(source) : new Material();
				copy.name = (source != null ? source.name : string.Empty) + " (Instance)";
				m_Materials[i] = copy;
			}
			m_Instanced = true;
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			m_PropertyBlock = properties;
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		internal static Bounds WorldBounds(Transform transform, Bounds local)
		{
			Vector3 min = local.min, max = local.max;
			Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
			}
			return world;
		}
	}

	public class MeshRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null)
				{
					return base.bounds;
				}
				return WorldBounds(transform, filter.sharedMesh.bounds);
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Bounds localBounds { get; set; }

		public override Bounds bounds
		{
			get { return WorldBounds(transform, localBounds); }
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		public float velocityScale { get; set; }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { System.Array.Resize(ref m_Positions, value < 0 ? 0 : value); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		int[] m_Triangles = new int[0];
		BoneWeight[] m_BoneWeights = new BoneWeight[0];
		Matrix4x4[] m_Bindposes = new Matrix4x4[0];

		public Mesh()
		{
			name = string.Empty;
		}

		public Bounds bounds { get; set; }

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set
			{
				int[] indices = value != null ? value : new int[0];
				foreach (int index in indices)
				{
					if (index < 0 || index >= m_Vertices.Length)
					{
						throw new System.ArgumentException("Failed setting triangles. Some indices are referencing out of bounds vertices.");
					}
				}
				m_Triangles = (int[])indices.Clone();
			}
		}

		public BoneWeight[] boneWeights
		{
			get { return (BoneWeight[])m_BoneWeights.Clone(); }
			set { m_BoneWeights = value != null ? (BoneWeight[])value.Clone() : new BoneWeight[0]; }
		}

		public Matrix4x4[] bindposes
		{
			get { return (Matrix4x4[])m_Bindposes.Clone(); }
			set { m_Bindposes = value != null ? (Matrix4x4[])value.Clone() : new Matrix4x4[0]; }
		}

		internal Mesh Copy(string copyName)
		{
			Mesh copy = new Mesh();
			copy.name = copyName;
			copy.m_Vertices = m_Vertices;
			copy.m_Normals = m_Normals;
			copy.m_UV = m_UV;
			copy.m_Triangles = m_Triangles;
			copy.m_BoneWeights = m_BoneWeights;
			copy.m_Bindposes = m_Bindposes;
			copy.bounds = bounds;
			return copy;
		}

		/// <summary>
		/// Quads are split into two triangles each, and any other non-triangle topology drops all
		/// indices. The submesh argument is ignored, unlike Unity, which stores indices per submesh
		/// along with their topology.
		/// </summary>
		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			if (topology == MeshTopology.Triangles)
			{
				triangles = indices;
				return;
			}
			if (topology == MeshTopology.Quads)
			{
				List<int> tris = new List<int>();
				for (int i = 0; i + 3 < indices.Length; i += 4)
				{
					tris.Add(indices[i]);
					tris.Add(indices[i + 1]);
					tris.Add(indices[i + 2]);
					tris.Add(indices[i]);
					tris.Add(indices[i + 2]);
					tris.Add(indices[i + 3]);
				}
				triangles = tris.ToArray();
				return;
			}
			m_Triangles = new int[0];
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_UV = new Vector2[0];
			m_Triangles = new int[0];
			m_BoneWeights = new BoneWeight[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++)
			{
				b.Encapsulate(m_Vertices[i]);
			}
			bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] normals = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				normals[a] += face;
				normals[b] += face;
				normals[c] += face;
			}
			for (int i = 0; i < normals.Length; i++)
			{
				normals[i] = normals[i].normalized;
			}
			m_Normals = normals;
		}
	}

	public struct BoneWeight
	{
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_Instanced;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set
			{
				m_Mesh = value;
				m_Instanced = false;
			}
		}

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
				{
					m_Mesh = new Mesh();
					m_Instanced = true;
				}
				else if (!m_Instanced)
				{
					m_Mesh = m_Mesh.Copy(m_Mesh.name + " Instance");
					m_Instanced = true;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				m_Instanced = true;
			}
		}
	}
}
