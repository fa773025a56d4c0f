// Stand-in for the Colorful image effects on the cameras, written from the game's use: plain components holding
// their settings (nothing is drawn), with Colorful's defaults.
using UnityEngine;

namespace Colorful
{
    public class GaussianBlur : MonoBehaviour
    {
        public int Passes = 1;
        public float Amount = 1f;
    }

    public class BrightnessContrastGamma : MonoBehaviour
    {
        public float Brightness;
        public float Contrast;
        public Vector3 ContrastCoeff = new Vector3(0.5f, 0.5f, 0.5f);
        public float Gamma = 1f;
    }

    public class HueSaturationValue : MonoBehaviour
    {
        public float MasterSaturation;
        public float MasterValue;
    }

    public class DynamicLookup : MonoBehaviour
    {
        public Color White = new Color(1f, 1f, 1f);
        public Color Red = new Color(1f, 0f, 0f);
        public Color Green = new Color(0f, 1f, 0f);
        public Color Blue = new Color(0f, 0f, 1f);
        public Color Yellow = new Color(1f, 1f, 0f);
        public Color Magenta = new Color(1f, 0f, 1f);
        public Color Cyan = new Color(0f, 1f, 1f);
    }
}
