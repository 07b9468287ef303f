// Stand-in for Unity's engine (UnityEngine): Rect, computing for real.
namespace UnityEngine
{
	/// <summary>
	/// Contains orders the edges first, so a negative width or height still holds points, whereas
	/// Unity's Contains(Vector3) needs allowInverse for that.
	/// </summary>
	public struct Rect
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public bool Contains(Vector3 point)
		{
			return Contains(point.x, point.y);
		}

		bool Contains(float px, float py)
		{
			float x0 = System.Math.Min(m_XMin, m_XMin + m_Width), x1 = System.Math.Max(m_XMin, m_XMin + m_Width);
			float y0 = System.Math.Min(m_YMin, m_YMin + m_Height), y1 = System.Math.Max(m_YMin, m_YMin + m_Height);
			return px >= x0 && px < x1 && py >= y0 && py < y1;
		}

		public override string ToString()
		{
			return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
