// Stand-in for Unity's engine (UnityEngine.UI): the three uGUI components named by aliases in the scripts; the game's own UI is NGUI.
namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
	}

	public class ToggleGroup : MonoBehaviour
	{
	}

	public class Dropdown : MonoBehaviour
	{
	}
}
