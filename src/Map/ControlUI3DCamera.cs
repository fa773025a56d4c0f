/*
 * Caches the HueSaturationValue and BrightnessContrastGamma components in Awake. Both Start
 * methods call cb at once and ignore value.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    public class ControlUI3DCamera : GameManagerComponent
    {
        EndAction _cb;
        Colorful.HueSaturationValue _hsv;
        Colorful.BrightnessContrastGamma _bcg;

        protected override void Awake()
        {
            base.Awake();
            _hsv = GetComponent<Colorful.HueSaturationValue>();
            _bcg = GetComponent<Colorful.BrightnessContrastGamma>();
        }

        public void StartLerpBrightNess(EndAction cb, float value = 0f)
        {
            cb();
        }

        /// <summary>
        /// Unlike StartLerpBrightNess, which throws when cb is null, this returns without calling
        /// it.
        /// </summary>
        public void StartLerpSaturation(EndAction cb, float value = 0f)
        {
            if (cb == null)
            {
                return;
            }
            cb();
        }

        public void SetSaturation(float value)
        {
        }
    }
}
