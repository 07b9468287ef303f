// Stand-in for NGUI: UIRoot, the top of a UI tree with the screen size the UI was laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;
}
