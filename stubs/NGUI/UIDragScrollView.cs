// Stand-in for NGUI: UIDragScrollView, which would pass drags on its object to a scroll view (no drag input comes).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
