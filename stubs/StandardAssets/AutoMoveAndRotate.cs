// Stands in for Unity Standard Assets' AutoMoveAndRotate: a component switched on and off; its speeds are scene data, so it moves nothing.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
    }
}
