// Stands in for Unity Standard Assets' ColorCorrectionLookup: a camera effect component that keeps the lookup texture it is given (nothing is drawn).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionLookup : MonoBehaviour
    {
        public Texture2D lookupTexture;
        public string basedOnTempTex = "";

        public void Convert(Texture2D temp2DTex, string path)
        {
            lookupTexture = temp2DTex;
            basedOnTempTex = path;
        }
    }
}
