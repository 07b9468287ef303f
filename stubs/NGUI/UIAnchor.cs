// Stand-in for NGUI: UIAnchor, which would keep its object at a screen side plus a pixel offset (nothing is on a screen).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset = Vector2.zero;
}
