/*
 * Settings window. Init finds the volume sliders, full-screen toggle, back button and game-speed
 * slider, and wires each one to apply its change at once. OnEnter copies the current audio
 * volumes, saved game speed and screen mode back onto the controls. Game speed is stored in
 * PlayerPrefs and applied to Time.timeScale, while volumes go straight to AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.GameFramework.UI;

namespace RensaNix.SyreTia.OptionMenu.UI
{
    public class UIFormOptionSettings : OptionMenuUIForm
    {
        private string _formName = OptionMenuConsts.OptionMenuUIFormName.Settings;
        public override string FormName => _formName ;

        private OptionVolumePanel _volumePanel;
        private Toggle _toggleFullScreen;
        private Button _buttonBack;
        private Slider _sliderGameSpeed;

        /// <summary>
        /// Called by InitAllUIForm before the window is shown; OnEnter only refreshes values on the
        /// controls built here.
        /// </summary>
        public override void Init()
        {
            Debug.Log("Setting Init");
            _volumePanel = new OptionVolumePanel();
            _volumePanel.Init(transform);

            _toggleFullScreen = transform.RecursiveFind("ToggleFullScreen").GetComponent<Toggle>();
            _buttonBack = transform.RecursiveFind("ButtonBack").GetComponent<Button>();

            _toggleFullScreen.onValueChanged.AddListener(value => { Screen.fullScreen = value; });
            _buttonBack.onClick.AddListener(Close);

            _sliderGameSpeed = transform.RecursiveFind("GameSpeedSlider").GetComponent<Slider>();
            _sliderGameSpeed.onValueChanged.AddListener(SetGameSpeed);
        }

        protected override void OnEnter()
        {
            Debug.Log("Setting Enter");
            _volumePanel.RefreshVolume();
            RefreshGameSpeed();
            // Assigning values here can raise the controls' change listeners, which write the same
            // values back.
            _toggleFullScreen.isOn = Screen.fullScreen;
        }
        
        private void RefreshGameSpeed()
        {
            var timeScale = PlayerPrefs.GetFloat("GameSpeed", 1f);
            // Inverse of SetGameSpeed: slider = (timeScale - 1) * 10, rounded, so a saved 1.5
            // shows as 5 and the default 1 shows as 0.
            _sliderGameSpeed.value = Mathf.RoundToInt((timeScale - 1) * 10);
        }
        
        private void SetGameSpeed(float value)
        {
            // Slider value v maps to timeScale v/10 + 1, so 5 gives 1.5 and 0 gives 1.
            // RefreshGameSpeed then snaps the slider to a whole step. If that changes the value,
            // the slider's change event calls this once more with the rounded value, so 2.4
            // becomes 2 and timeScale 1.2.
            var timeScale = value / 10 + 1;
            PlayerPrefs.SetFloat("GameSpeed", timeScale);
            Time.timeScale = timeScale;
            RefreshGameSpeed();
        }

        private class OptionVolumePanel
        {
            public Slider SliderMasterVolume;
            public Slider SliderMusicVolume;
            public Slider SliderEffectsVolume;

            public void Init(Transform root)
            {
                SliderMasterVolume = root.RecursiveFind("MasterVolume").GetComponent<Slider>();
                SliderMusicVolume = root.RecursiveFind("MusicVolume").GetComponent<Slider>();
                SliderEffectsVolume = root.RecursiveFind("EffectVolume").GetComponent<Slider>();

                // Volumes are treated as 0 to 1; each slider writes its value straight to the
                // matching AudioManager property.
                SliderMasterVolume.maxValue = 1;
                SliderMusicVolume.maxValue = 1;
                SliderEffectsVolume.maxValue = 1;

                SliderMasterVolume.onValueChanged.AddListener(value =>
                {
                    AudioManager audio = GameManagerEntry.GetManager<AudioManager>();
                    audio.MasterVolume = value;
                });
                SliderMusicVolume.onValueChanged.AddListener(value =>
                {
                    AudioManager audio = GameManagerEntry.GetManager<AudioManager>();
                    audio.MusicVolume = value;
                });
                SliderEffectsVolume.onValueChanged.AddListener(value =>
                {
                    AudioManager audio = GameManagerEntry.GetManager<AudioManager>();
                    audio.EffectsVolume = value;
                });
            }

            public void RefreshVolume()
            {
                AudioManager audio = GameManagerEntry.GetManager<AudioManager>();
                SliderMasterVolume.value = audio.MasterVolume;
                SliderMusicVolume.value = audio.MusicVolume;
                SliderEffectsVolume.value = audio.EffectsVolume;
            }
        }
    }
}
