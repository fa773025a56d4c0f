/*
 * Drives the story collection window. The first Init finds the text fields and button container
 * and hooks every button's click. Every Init refreshes the unlock-count tip, shows only buttons
 * whose story range holds an unlocked main event, and displays the first button's entry. A
 * button's child Localize term ends in a segment whose characters after the first five parse to an
 * index. Utils.ToRange turns that index into the key range [range[0], range[1]) searched in
 * DataManager.MainEventCache. FormatLocalize writes a title, then one entry or a locked marker per
 * event in range.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Story;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;

namespace RensaNix.SyreTia.Map
{
    public class StoryCollectUIManager : GameManagerComponent
    {
        public GameObject ButtonPrefab;
        TMPro.TextMeshProUGUI _content;
        private TMPro.TextMeshProUGUI _unlockTip;
        Transform _buttonContainer;
        /// <summary>
        /// Guards the one-time lookups and listener wiring, so repeated Init calls add no duplicate
        /// OnClick listeners.
        /// </summary>
        bool _bInit = false;

        DataManager dataM;

        protected override void Awake()
        {
            base.Awake();
        }

        public void Init()
        {
            if(!_bInit)
            {
                _content = transform.Find("Content/Mask/Text").GetComponent<TMPro.TextMeshProUGUI>();
                _buttonContainer = transform.Find("Panel/Scroll View/Viewport/Content");
                _unlockTip = transform.Find("Panel").GetChild(0).GetChild(0).GetComponentInChildren<TMPro.TextMeshProUGUI>();

                dataM = GameManagerEntry.GetManager<DataManager>();

                for (int i = 0; i<_buttonContainer.childCount; i++)
                {
                    Button b = _buttonContainer.GetChild(i).GetComponent<Button>();
                    b.onClick.AddListener(OnClick);
                }
                _bInit = true;
            }

            // Fills the tip with the number of unlocked stories and the total number of cached
            // main events.
            _unlockTip.text = string.Format(ScriptLocalization.Data_MapInScript_StoryCollectUI.StoryUnlockTip,
            SingletonBehaviour<SyreTia.GameFramework.LoadSave.LoadSave>.Instance.Unlock.GetStoryCollect().Count,
            dataM.MainEventCache.Count);

            for (int i = 0; i < _buttonContainer.childCount; i++)
            {
                Localize localize = _buttonContainer.GetChild(i).GetChild(0).GetComponent<Localize>();
                string[] strings = localize.Term.Split('/');
                // Drops the first five characters of the term's last segment and parses the rest;
                // int.Parse throws if the remainder is not an integer.
                int index = int.Parse(strings[strings.Length - 1].Remove(0, 5));
                int[] range = Utils.ToRange(index);

                //如果范围内的故事是解锁的
                bool bHave = false;
                // A button is shown as soon as any key in its range is unlocked; the break skips
                // the remaining keys.
                foreach(KeyValuePair<int ,MainEvent> ee in dataM.MainEventCache)
                {
                    int t = ee.Key;
                    if(t >= range[0] && t < range[1])
                    {
                        if (SingletonBehaviour<SyreTia.GameFramework.LoadSave.LoadSave>.Instance.Unlock.StoryCollectExist(t))
                        {
                            _buttonContainer.GetChild(i).gameObject.SetActive(true);
                            bHave = true;
                            break;
                        }
                    }
                }
                // Buttons are hidden when no key falls in range or none of the keys is unlocked.
                if(!bHave)
                {
                    _buttonContainer.GetChild(i).gameObject.SetActive(false);
                }
            }

            // The first button's entry is shown by default, read from its Localize even when that
            // button was hidden above.
            OnClickWithLocalize(_buttonContainer.GetChild(0).GetChild(0).GetComponent<Localize>());
        }

        void OnClickWithLocalize(Localize localize)
        {
            FormatLocalize(localize);
        }

        void OnClick()
        {
            // The listener gets no arguments, so the clicked button is found through the
            // EventSystem's current selection; its first child must carry the Localize.
            GameObject obj = EventSystem.current.currentSelectedGameObject;
            Localize localize = obj.transform.GetChild(0).GetComponent<Localize>();

            FormatLocalize(localize);
        }

        void FormatLocalize(Localize localize)
        {
            string[] strings = localize.Term.Split('/');
            int index = int.Parse(strings[strings.Length - 1].Remove(0, 5));

            // Index 7 and every index from 12 up use one title; all others use the other. This
            // assignment also clears the previous entries before the appends below.
            if(index == 7 || index >= 12)
            {
                _content.text = ScriptLocalization.Data_MapInScript_StoryCollectTitle.Orange;
            }
            else
            {
                _content.text = ScriptLocalization.Data_MapInScript_StoryCollectTitle.Rice;
            }

            int[] range = Utils.ToRange(index);

            // Entries appear in the dictionary's enumeration order.
            foreach(KeyValuePair<int, MainEvent> ee in dataM.MainEventCache)
            {
                int t = ee.Key;
                if (t >= range[0] && t < range[1])
                {
                    if (SingletonBehaviour<SyreTia.GameFramework.LoadSave.LoadSave>.Instance.Unlock.StoryCollectExist(t))
                    {
                        // Keeps the first page's text before the first '&', then shows the part
                        // before '#' with the trimmed part after it in parentheses. For example,
                        // "Name#Sub&more" becomes "Name(Sub)". The kept text must contain a '#'.
                        string text = ee.Value.Pages[0].Content;
                        text = text.Split('&')[0];
                        var splitText = text.Split('#');
                        _content.text += splitText[0] + "(" + splitText[1].Trim() + ")\n\n";
                    }
                    else
                    {
                        _content.text += "\n<color=red>(LOCKED)</color>\n";
                    }
                }
            }
        }

        /// <summary>
        /// Activates the window if needed and always calls Init, so the content is refreshed on
        /// every open.
        /// </summary>
        public void SetWindowActive()
        {
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            Init();
        }

        /// <summary>
        /// Only hides the window and leaves its content unchanged.
        /// </summary>
        public void SetWindowNative()
        {
            if(gameObject.activeSelf)
            {
                gameObject.SetActive(false);                
            }
        }
    }
}
