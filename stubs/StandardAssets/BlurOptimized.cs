// Stands in for Unity Standard Assets' BlurOptimized: a camera effect component (nothing is drawn).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
