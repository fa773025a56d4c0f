/*
 * Gives a build-screen entry a highlight that only one entry holds at a time. The Light child
 * starts hidden, and a click first asks BuildUpUIManager to switch off all lights, then turns this
 * entry's Light on.
 */
using UnityEngine;
using UnityEngine.UI;
using DigitalRubyShared;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    public class BuildUpNormalTip : MonoBehaviour
    {
        private Transform _light;        
        private Button _button;
        // Use this for initialization
        void Awake()
        {
            _light = transform.Find("Light");
            _light.gameObject.SetActive(false);
            _button = transform.GetComponentInChildren<Button>();
            // The shared reset is added first, so it runs before this light is lit.
            _button.onClick.AddListener(CloseAllLight);
            _button.onClick.AddListener(() =>
            {
                _light.gameObject.SetActive(true);
            });

        }

        private void CloseAllLight()
        {
            GameManagerEntry.GetManager<BuildUpUIManager>().CloseAllLights();
        }
    }
}
