// Stands in for Unity Standard Assets' Antialiasing: a camera effect component (nothing is drawn).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Antialiasing : MonoBehaviour
    {
    }
}
