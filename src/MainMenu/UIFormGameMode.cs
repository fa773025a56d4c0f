/*
 * Lets the player pick one of three game modes (Simple, Hard, Endless) and saves the choice, along
 * with a difficulty level for Hard or a starting round for Endless. Init wires the three mode
 * buttons to SelectMode, which shows the matching sub-panel, description and highlight and decides
 * whether Confirm is shown. Confirm calls SetMode, which writes through the LoadSave singleton,
 * refreshes the main menu form and closes. Until Confirm, the chosen Hard level lives in
 * _tmpModeLevel and the Endless round inside the nested UIEndlessRound. OnEnter preselects the
 * saved mode and hides the main menu buttons, and OnExit restores them.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormGameMode : MainMenuUIForm
    {
        private Button _buttonNormal;
        private Button _buttonHell;
        private Button _buttonInfinite;
        private Button _buttonConfirm;

        /// <summary>
        /// Mode being previewed; it can differ from the saved mode until SetMode writes it.
        /// </summary>
        private Mode _currentSelectMode;
        private List<Button> _modeButtons;

        private TextMeshProUGUI _textModeDesc;

        private Animator _animator;

        private Transform _modeLevelRoot;
        /// <summary>
        /// One entry per child of ModeLevel, in child order, so entry i is level i + 1.
        /// </summary>
        private List<UIModeLevel> _uiModeLevels;
        /// <summary>
        /// Hard level picked in the panel but not yet saved; it is reset from the saved HardLevel
        /// whenever the level panel is shown.
        /// </summary>
        private int _tmpModeLevel = 0;

        private UIEndlessRound _uiEndlessRound;

        private string _formName = MainMenuConsts.UIFormName.GameMode;

        public override string FormName => _formName;

        public override void Init()
        {
            _animator = transform.GetComponent<Animator>();

            _buttonNormal = transform.RecursiveFind("ButtonNormalMode").GetComponent<Button>();
            _buttonHell = transform.RecursiveFind("ButtonHellMode").GetComponent<Button>();
            _buttonInfinite = transform.RecursiveFind("ButtonInfiniteMode").GetComponent<Button>();
            _buttonConfirm = transform.RecursiveFind("Confirm/ButtonYes").GetComponent<Button>();

            _textModeDesc = transform.RecursiveFind("ModeDesc/Text").GetComponent<TextMeshProUGUI>();

            _modeLevelRoot = transform.RecursiveFind("ModeLevel");

            // Each listener only previews the mode; nothing is saved until Confirm.
            _buttonNormal.onClick.AddListener(() => SelectMode(Mode.Simple));
            _buttonHell.onClick.AddListener(() => SelectMode(Mode.Hard));
            _buttonInfinite.onClick.AddListener(() => SelectMode(Mode.Endless));

            _buttonConfirm.onClick.AddListener(SetMode);

            // Order matters: SelectMode and HighlightButton treat the position in this list (0
            // Normal, 1 Hell, 2 Infinite) as the button index.
            _modeButtons = new List<Button>();
            _modeButtons.Add(_buttonNormal);
            _modeButtons.Add(_buttonHell);
            _modeButtons.Add(_buttonInfinite);

            _uiModeLevels = new List<UIModeLevel>();
            for (var i = 0; i < _modeLevelRoot.childCount; i++)
            {
                // Copied into a per-iteration local so each click lambda captures its own level;
                // capturing the for-loop variable i, which all iterations share, would give every
                // button the value left after the loop ends.
                var level = i + 1;

                var uiModeLevel = new UIModeLevel();
                uiModeLevel.Level = level;
                uiModeLevel.Button = _modeLevelRoot.GetChild(i).GetComponent<Button>();
                uiModeLevel.ImageHighlight = _modeLevelRoot.GetChild(i).RecursiveFind("BG");
                uiModeLevel.Button.onClick.AddListener(() => { SetTmpModeLevel(level); });
                uiModeLevel.TextBan = _modeLevelRoot.GetChild(i).RecursiveFind("TextBan");

                _uiModeLevels.Add(uiModeLevel);
            }

            var modeRound = transform.RecursiveFind("ModeRound");
            _uiEndlessRound = new UIEndlessRound(modeRound);
        }

        /// <summary>
        /// View of one Hard level button: its level number, its highlight object and the banned
        /// label shown when the level is locked.
        /// </summary>
        private class UIModeLevel
        {
            public int Level;
            public Button Button;
            public Transform ImageHighlight;
            public Transform TextBan;

            public void Highlights(bool visible)
            {
                ImageHighlight.gameObject.SetActive(visible);
            }
        }

        /// <summary>
        /// Controls for choosing the Endless starting round, kept between 0 and the highest world
        /// round read from LoadSave; the up and down buttons change it by one and disable
        /// themselves at either end.
        /// </summary>
        private class UIEndlessRound
        {
            public Transform Root;
            public TextMeshProUGUI TextRoundNum;
            public TextMeshProUGUI TextMaxRound;
            public Button ButtonRoundUp;
            public Button ButtonRoundDown;

            private int _currentEndlessRound;
            private const int MinRound = 0;

            public UIEndlessRound(Transform root)
            {
                Root = root;
                TextRoundNum = Root.RecursiveFind("RoundNum/Text").GetComponent<TextMeshProUGUI>();
                TextMaxRound = Root.RecursiveFind("MaxRound").GetComponent<TextMeshProUGUI>();

                ButtonRoundUp = Root.RecursiveFind("RoundUp").GetComponent<Button>();
                ButtonRoundDown = Root.RecursiveFind("RoundDown").GetComponent<Button>();
                ButtonRoundUp.onClick.AddListener(RoundUp);
                ButtonRoundDown.onClick.AddListener(RoundDown);
            }

            /// <summary>
            /// The setter keeps the round label in sync, so every change goes through the property
            /// rather than the field.
            /// </summary>
            public int CurrentEndlessRound
            {
                get => _currentEndlessRound;
                set
                {
                    _currentEndlessRound = value;
                    TextRoundNum.text = _currentEndlessRound.ToString();
                }
            }

            /// <summary>
            /// Showing always resets the round to 0 and rereads the recorded maximum for the label
            /// and the button limits.
            /// </summary>
            public void SetVisible(bool visible)
            {
                Root.gameObject.SetActive(visible);

                if (visible)
                {
                    CurrentEndlessRound = 0;
                    TextMaxRound.text = string.Format(ScriptLocalization.UI_Faith.LongestLevel,
                        SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.ReadWorldRoundMax());

                    RefreshButton();
                }
            }

            /// <summary>
            /// Stops at the recorded maximum; with a maximum of 3, clicks from 0 go 1, 2, 3, and
            /// further clicks do nothing.
            /// </summary>
            private void RoundUp()
            {
                if (CurrentEndlessRound <
                    SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.ReadWorldRoundMax())
                {
                    CurrentEndlessRound += 1;
                    RefreshButton();
                }
            }

            private void RoundDown()
            {
                if (CurrentEndlessRound > MinRound)
                {
                    CurrentEndlessRound -= 1;
                    RefreshButton();
                }
            }

            /// <summary>
            /// Uses equality rather than range checks, so with a maximum of 0 both buttons are
            /// disabled at round 0. With a maximum of 3, round 3 disables Up and leaves Down
            /// enabled.
            /// </summary>
            private void RefreshButton()
            {
                ButtonRoundDown.interactable = CurrentEndlessRound != MinRound;
                ButtonRoundUp.interactable =
                    CurrentEndlessRound != SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance
                        .ReadWorldRoundMax();
            }
        }

        protected override void OnEnter()
        {
            // Layer -1 and time 0 restart the Show animation from its start even if it was already
            // playing.
            _animator.Play("Show", -1, 0f);
            // Preselects the saved mode so the preview starts from the current setting; a stored
            // number outside the three modes makes SelectMode throw.
            SelectMode((Mode)SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.ReadMode());

            MainMenuUIFormManager.ShowDarkEffect();

            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(false);
        }

        protected override void OnExit()
        {
            MainMenuUIFormManager.HideDrakEffect();

            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(true);
        }

        /// <summary>
        /// Switches the preview: Hard shows the level panel, Endless shows the round picker and
        /// Simple shows neither, and each case sets its own description text. Confirm visibility
        /// and the button highlight are updated afterwards.
        /// </summary>
        public void SelectMode(Mode mode)
        {
            _currentSelectMode = mode;

            switch (mode)
            {
                case Mode.Simple:
                    ShowModeLevel(false);
                    _uiEndlessRound.SetVisible(false);
                    _textModeDesc.text = ScriptLocalization.UI_Start_GameMode.Mode_Easy_Desc;
                    break;
                case Mode.Hard:
                    ShowModeLevel(true);
                    _uiEndlessRound.SetVisible(false);
                    _textModeDesc.text = ScriptLocalization.UI_Start_GameMode.Mode_Hard_Desc;
                    break;
                case Mode.Endless:
                    ShowModeLevel(false);
                    _uiEndlessRound.SetVisible(true);
                    _textModeDesc.text = ScriptLocalization.UI_Start_GameMode.Mode_Infinite_Desc;
                    break;
                default:
                    // Reached when a value outside the three known modes is passed, such as an
                    // unexpected saved mode number.
                    throw new IndexOutOfRangeException();
            }

            RefreshConfirmButton();

            // Simple and Hard use their enum value directly as the index into _modeButtons, while
            // Endless is forced to 2, the Infinite button.
            int index = (int)_currentSelectMode;
            if (_currentSelectMode == Mode.Endless)
            {
                index = 2;
            }

            HighlightButton(index);
        }

        /// <summary>
        /// Activates the Bg child of the button at index and deactivates it on the others; an index
        /// outside 0 to 2 leaves no button highlighted.
        /// </summary>
        private void HighlightButton(int index)
        {
            for (var i = 0; i < _modeButtons.Count; i++)
            {
                _modeButtons[i].transform.RecursiveFind("Bg").gameObject.SetActive(i == index);
            }
        }

        /// <summary>
        /// Confirm is always offered for Hard and Endless, since their level or round can change.
        /// Simple offers it only when it differs from the saved mode: if the saved mode is Simple,
        /// previewing Simple hides Confirm, and if it is Hard, previewing Simple shows it.
        /// </summary>
        private void RefreshConfirmButton()
        {
            var current = (Mode)SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.ReadMode();
            ShowConfirmButton(_currentSelectMode == Mode.Hard ||
                              _currentSelectMode == Mode.Endless ||
                              _currentSelectMode != current);
        }

        private void ShowConfirmButton(bool visible)
        {
            // Toggles the parent Confirm container, not only the button.
            _buttonConfirm.transform.parent.gameObject.SetActive(visible);
        }

        private void SetMode()
        {
            // Simple and Endless pass the already saved HardLevel, so the stored Hard level is
            // kept. Hard passes the level picked in the panel, and Endless also passes the chosen
            // starting round.
            switch (_currentSelectMode)
            {
                case Mode.Simple:
                    SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.SetMode((int)_currentSelectMode,
                        SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.LoadUnlock().HardLevel);
                    break;
                case Mode.Hard:
                    SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.SetMode((int)_currentSelectMode,
                        _tmpModeLevel);
                    break;
                case Mode.Endless:
                    SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.SetMode((int)_currentSelectMode,
                        SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.LoadUnlock().HardLevel,
                        _uiEndlessRound.CurrentEndlessRound);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The main menu builds its mode label from the saved mode, so it is refreshed after
            // saving.
            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.Refresh();

            // Recomputed against the newly saved mode before the form closes.
            RefreshConfirmButton();

            Close();
        }

        /// <summary>
        /// Endless is enabled when LoadSave allows it. Hard is enabled when IfCanHard returns more
        /// than zero, the same count RefreshModeLevelUI uses to unlock levels.
        /// </summary>
        protected override void OnRefresh()
        {
            _buttonInfinite.interactable =
                SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.IfCanEndless();
            _buttonHell.interactable =
                SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.IfCanHard() > 0;
        }

        private void SetTmpModeLevel(int level)
        {
            _tmpModeLevel = level;

            RefreshModeLevelUI();
        }

        private void ShowModeLevel(bool visible)
        {
            _modeLevelRoot.gameObject.SetActive(visible);

            if (visible)
            {
                // Starts from the saved Hard level each time the panel opens, discarding any
                // unsaved pick.
                _tmpModeLevel = SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.LoadUnlock().HardLevel;
                RefreshModeLevelUI();
            }
        }

        /// <summary>
        /// Highlights the button whose level equals _tmpModeLevel and unlocks the first IfCanHard()
        /// buttons. If IfCanHard returns 2 and there are three buttons, levels 1 and 2 are
        /// clickable and level 3 shows its banned label.
        /// </summary>
        private void RefreshModeLevelUI()
        {
            var level = _tmpModeLevel;

            for (var i = 0; i < _uiModeLevels.Count; i++)
            {
                var modeLevel = _uiModeLevels[i];
                modeLevel.Highlights(level == modeLevel.Level);

                if (i < SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.IfCanHard())
                {
                    modeLevel.Button.interactable = true;
                    modeLevel.TextBan.gameObject.SetActive(false);
                }
                else
                {
                    modeLevel.Button.interactable = false;
                    modeLevel.TextBan.gameObject.SetActive(true);
                }
            }
        }
    }
}
