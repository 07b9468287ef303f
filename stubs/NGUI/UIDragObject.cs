// Stand-in for NGUI: UIDragObject, which would move a target while its object is dragged (no drag input comes).
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
}
