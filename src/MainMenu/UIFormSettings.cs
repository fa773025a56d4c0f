/*
 * A settings form that finds its child controls by path in Init and wires each one directly to
 * where its value is kept: Screen for display mode, LocalizationManager for language, PlayerPrefs
 * for learn tips and game speed, and AudioManager through the nested VolumePanel. OnEnter copies
 * the current values back into the controls before playing the show animation, so Init must have
 * run first. Assigning a value to a control raises its change event, so every refresh also runs
 * the matching setter. The setters are written so that writing back an unchanged value has no
 * visible effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormSettings : MainMenuUIForm
    {
        private Toggle _toggleFullScreen;
        private TMP_Dropdown _dropdownResolution;
        private Animator _animator;
        private Button _buttonBack;
        private TMP_Dropdown _dropdownLanguage;
        private Toggle _toggleLearnTips;
        private Slider _sliderGameSpeed;
        private TextMeshProUGUI _textGameSpeed;
        /// <summary>
        /// This is a plain nested object, not a component, so it exists from construction but holds
        /// no sliders until Init is called.
        /// </summary>
        VolumePanel _volumePanel = new VolumePanel();

        public override string FormName
        {
            get
            {
                return MainMenuConsts.UIFormName.Settings;
            }
        }

        public override void Init()
        {
            _animator = GetComponent<Animator>();
            _buttonBack = transform.RecursiveFind("ButtonBack").GetComponent<Button>();
            _buttonBack.onClick.AddListener(Close);
            _toggleFullScreen = transform.RecursiveFind("ToggleFullScreen").GetComponent<Toggle>();
            _toggleFullScreen.onValueChanged.AddListener((value) => { Screen.fullScreen = value; });
            _dropdownResolution = transform.RecursiveFind("DropdownResolution").GetComponent<TMP_Dropdown>();
            _dropdownResolution.onValueChanged.AddListener(SetResolution);
            _dropdownLanguage = transform.RecursiveFind("DropdownLanguage").GetComponent<TMP_Dropdown>();
            _dropdownLanguage.onValueChanged.AddListener(SetLanguage);

            _volumePanel.Init(transform);
            _toggleLearnTips = transform.RecursiveFind("LearnTipsPanel/Toggle").GetComponent<Toggle>();
            _toggleLearnTips.onValueChanged.AddListener((value) => { PlayerPrefs.SetInt("ShowLearnTips", value ? 1 : 0); });

            _sliderGameSpeed = transform.RecursiveFind("GameSpeedPanel/Slider").GetComponent<Slider>();
            _textGameSpeed = transform.RecursiveFind("GameSpeedPanel/TextValue").GetComponent<TextMeshProUGUI>();
            _sliderGameSpeed.onValueChanged.AddListener(SetGameSpeed);
        }

        /// <summary>
        /// The dropdown index is mapped back through GetAllLanguages(true), the same list
        /// RefreshLanguage used to build the options, so both must keep the same order. The main
        /// menu refresh is skipped when that form is missing or of another type.
        /// </summary>
        private void SetLanguage(int index)
        {
            List<string> languages = LocalizationManager.GetAllLanguages(true);
            LocalizationManager.CurrentLanguage = languages[index];

            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            if (mainMenu == null) return;
            mainMenu.Refresh();
        }

        private void SetResolution(int index)
        {
            // Only the width is checked before resizing, and the current full-screen mode is kept.
            // For example, index 1 while the screen is 1920 wide calls SetResolution(1280, 720).
            // Indices outside 0 to 2 do nothing, and the width check makes the callback raised by
            // RefreshResolution harmless.
            switch (index)
            {
                case 0:
                    if (Screen.width != 1920)
                    {
                        Screen.SetResolution(1920, 1080, Screen.fullScreen);
                    }
                    break;
                case 1:
                    if (Screen.width != 1280)
                    {
                        Screen.SetResolution(1280, 720, Screen.fullScreen);
                    }
                    break;
                case 2:
                    if (Screen.width != 1024)
                    {
                        Screen.SetResolution(1024, 576, Screen.fullScreen);
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            RefreshResolution();
            RefreshLearnTips();
            RefreshLanguage();
            RefreshVolume();
            RefreshGameSpeed();

            // Layer -1 with normalized time 0 restarts the Show state from its beginning each time
            // the form opens.
            _animator.Play("Show", -1, 0);
            MainMenuUIFormManager.ShowDarkEffect();

            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(false, true);
        }

        protected override void OnExit()
        {
            base.OnExit();
            MainMenuUIFormManager.HideDrakEffect();
            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(true, true);
        }
        private void RefreshLearnTips()
        {
            // GetInt returns 0 for a missing key, so the toggle starts unchecked until a value is
            // saved.
            _toggleLearnTips.isOn = PlayerPrefs.GetInt("ShowLearnTips") == 1;
        }

        private void RefreshResolution()
        {
            _toggleFullScreen.isOn = Screen.fullScreen;
            // Only the 1920 and 1280 widths select an entry; any other width, 1024 included,
            // leaves the dropdown on its previous value. RefreshShownValue then redraws the
            // caption.
            switch (Screen.width)
            {
                case 1920:
                    _dropdownResolution.value = 0;
                    break;
                case 1280:
                    _dropdownResolution.value = 1;
                    break;
                default:
                    break;
            }
            _dropdownResolution.RefreshShownValue();
        }

        private void RefreshLanguage()
        {
            List<TMP_Dropdown.OptionData> optionDatas = new List<TMP_Dropdown.OptionData>();
            List<string> languages = LocalizationManager.GetAllLanguages(true);
            languages.ForEach((language) =>
            {
                optionDatas.Add(new TMP_Dropdown.OptionData(language));
            });
            _dropdownLanguage.options = optionDatas;

            // IndexOf yields -1 when the current language is not in the list. Assigning the value
            // fires SetLanguage, which sets the same language again and refreshes the main menu.
            int index = languages.IndexOf(LocalizationManager.CurrentLanguage);

            _dropdownLanguage.value = index;
        }
        private void RefreshVolume()
        {
            _volumePanel.RefreshVolume();
        }
        private void RefreshGameSpeed()
        {
            float gameSpeed = PlayerPrefs.GetFloat("GameSpeed", 1f);
            // This is the inverse of SetGameSpeed: a stored speed of 1.5 gives (1.5 - 1) * 10 = 5
            // on the slider, and the default of 1 gives 0.
            int value = Mathf.RoundToInt((gameSpeed - 1f) * 10f);
            _sliderGameSpeed.value = value;
            _textGameSpeed.text = gameSpeed.ToString();
        }
        void SetGameSpeed(float value)
        {
            // Each slider step adds a tenth to a base speed of 1, so slider value 5 is saved as
            // 1.5. RefreshGameSpeed then sets the slider to the rounded step. For a whole-number
            // value that assignment changes nothing and raises no further event.
            float gameSpeed = (value / 10f) + 1f;
            PlayerPrefs.SetFloat("GameSpeed", gameSpeed);

            RefreshGameSpeed();
        }
        class VolumePanel
        {
            public Slider SliderMasterVolume;
            public Slider SliderMusicVolume;
            public Slider SliderEffectsVolume;

            public void Init(Transform root)
            {
                SliderMasterVolume = root.RecursiveFind("MasterVolume/Slider").GetComponent<Slider>();
                SliderMusicVolume = root.RecursiveFind("MusicVolume/Slider").GetComponent<Slider>();
                SliderEffectsVolume = root.RecursiveFind("EffectsVolume/Slider").GetComponent<Slider>();
                // All three sliders are capped at 1, whatever maximum the prefab sets.
                SliderMasterVolume.maxValue = 1f;
                SliderMusicVolume.maxValue = 1f;
                SliderEffectsVolume.maxValue = 1f;
                SliderMasterVolume.onValueChanged.AddListener((value) =>
                {
                    // The AudioManager is looked up on every change instead of being cached.
                    AudioManager audioManager = GameManagerEntry.GetManager<AudioManager>();
                    audioManager.MasterVolume = value;
                });
                SliderMusicVolume.onValueChanged.AddListener((value) =>
                {
                    AudioManager audioManager = GameManagerEntry.GetManager<AudioManager>();
                    audioManager.MusicVolume = value;
                });
                SliderEffectsVolume.onValueChanged.AddListener((value) =>
                {
                    AudioManager audioManager = GameManagerEntry.GetManager<AudioManager>();
                    audioManager.EffectsVolume = value;
                });
            }

            public void RefreshVolume()
            {
                AudioManager audioManager = GameManagerEntry.GetManager<AudioManager>();
                // These assignments raise the listeners above, which write the same values back to
                // the AudioManager.
                SliderMasterVolume.value = audioManager.MasterVolume;
                SliderMusicVolume.value = audioManager.MusicVolume;
                SliderEffectsVolume.value = audioManager.EffectsVolume;
            }
        }
    }
}
