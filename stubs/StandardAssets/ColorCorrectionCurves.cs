// Stands in for Unity Standard Assets' ColorCorrectionCurves: a camera effect component holding its saturation (nothing is drawn).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
        public float saturation = 1f;
    }
}
