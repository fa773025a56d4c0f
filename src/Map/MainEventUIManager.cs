/*
 * Shows a map event as a dialog whose pages carry a background, story text, a letter note and a
 * row of choice buttons. A caller opens it with SetWindowActive, which builds the MainEvent model
 * through one of two SetInfo overloads, stores a completion callback, enables the pack and
 * role-info buttons and switches the day-time control with EnterOther. GoToPage then renders one
 * page at a time and wires each button, and FormatQuestion works out each choice's label and
 * whether the player can pay for it. A click either moves to the next page or calls CloseAnim,
 * which records how the dialog ended. SetWindowNative then hides the window and, depending on that
 * record, runs the stored callback or passes the chosen question's parameters to the EventManager.
 */
using System;
using System.Collections.Generic;
using DigitalRubyShared;
using I2.Loc;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Data.Story;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.Data.Event;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using RensaNix.SyreTia.Map.Battle.Item;

namespace RensaNix.SyreTia.Map
{
    public class MainEventUIManager : GameManagerComponent
    {
        [SerializeField]
        public Sprite GainBg;
        /// <summary>
        /// World-space offset added to the picture's position when the letter panel is shown, so
        /// the letter appears beside the image and not on top of it.
        /// </summary>
        public Vector3 Pos;

        private Image _bg;
        private TextMeshProUGUI _storyText;
        private Transform _chooseCt;
        private Animator _anim;
        private Transform _image;
        private Transform _letterBg;
        private Transform _imageBg;
        private Transform _textBg;
        private TextMeshProUGUI _letter;
        private TextMeshProUGUI _letterFrom;

        /// <summary>
        /// Completion callback from SetWindowActive; SetWindowNative either calls it directly or
        /// hands it to the EventManager once the chosen event finishes.
        /// </summary>
        protected event Action _cb;
        /// <summary>
        /// Raised while labelling an AvoidNegativeEvents choice; a true Result from the handler
        /// blocks that choice. With several subscribers, only the last handler's return value
        /// counts.
        /// </summary>
        public event Func<CurseResult> OnAvoidNegativeEvents;

        private DataManager dataM;
        private PackListUIManager packUIM;
        private Player playerM;
        private ChristinaManager christinaM;
        private EventManager eventM;
        private ControlDayTime controlM;
        private MovingUIManager movingUIM;

        private MainEvent _evt;
        /// <summary>
        /// Id of the event on screen, or -1 for a dialog built from an EventData list; GoToPage
        /// passes it to IfFromDice to pick the letter prefix.
        /// </summary>
        private int _currentId;
        private int _currentPage;
        /// <summary>
        /// Question picked with a button that carries event parameters; SetWindowNative consumes it
        /// and then clears it.
        /// </summary>
        private Question _questionUse;
        /// <summary>
        /// True when the dialog closed without a parameterised choice (no event, or past the last
        /// page); only then does SetWindowNative call _cb itself.
        /// </summary>
        private bool _bEnd;

        protected override void Awake()
        {
            base.Awake();
            // Every UI element is looked up by a fixed child path, so renaming or moving any of
            // these objects in the prefab breaks Awake.
            _bg = transform.Find("Panel/BgText/Bg").GetComponent<Image>();
            _storyText = transform.Find("Panel/BgText/Mask/Text").GetComponent<TextMeshProUGUI>();
            _chooseCt = transform.Find("Panel/ChooseContainer");
            _anim = transform.Find("Panel").GetComponent<Animator>();
            _imageBg = transform.Find("Panel/BgText/Mask/ImageBg");
            _textBg = transform.Find("Panel/BgText/Mask/TextBg");
            _image = transform.Find("Panel/BgText/Mask/ImageBg/Image");
            _letterBg = transform.Find("LetterBg");
            _letter = transform.Find("LetterBg/Mask/Text").GetComponent<TextMeshProUGUI>();
            _letterFrom = transform.Find("Panel/BgText/Mask/TextBg/Text").GetComponent<TextMeshProUGUI>();
        }

        void Start()
        {
            // Manager references are fetched here and not in Awake; FormatQuestion, GoToPage and
            // the open and close methods depend on them.
            dataM = GameManagerEntry.GetManager<DataManager>();
            packUIM = GameManagerEntry.GetManager<PackListUIManager>();
            playerM = GameDef.Get.Player;
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            eventM = GameManagerEntry.GetManager<EventManager>();
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
            movingUIM = GameManagerEntry.GetManager<MovingUIManager>();
            // Both starve and HP changes redraw the open page, so choice labels and the enough
            // checks follow the player's current stats; the lambda ignores both arguments.
            playerM.OnStarveChange += (float update, float ignore) => { UpdateUI(); };
            playerM.OnUpdateHp += UpdateUI;
        }

        /// <summary>
        /// Loads one event by id: bMain selects the main-event table, otherwise the random-event
        /// table, and it also decides whether the picture and caption backgrounds show.
        /// </summary>
        void SetInfo(int id, bool bMain)
        {
            Debug.Log("#MainEvent# Id: " + id);
            _currentId = id;

            if (!bMain)
            {
                _evt = dataM.GetRandomEventData(id);
            }
            else
            {
                _evt = dataM.GetMainEventData(id);
            }
            if (bMain)
            {
                _imageBg.gameObject.SetActive(true);
                _textBg.gameObject.SetActive(true);
            }
            else
            {
                _imageBg.gameObject.SetActive(false);
                _textBg.gameObject.SetActive(false);
            }

            // The caption above the picture uses one of two localized phrases, depending on
            // whether the event came from a dice roll.
            if (dataM.IfFromDice(id))
            {
                _letterFrom.text = ScriptLocalization.Data_MapInScript_StoryCollectTitle.GetALetter;
            }
            else
            {
                _letterFrom.text = ScriptLocalization.Data_MapInScript_StoryCollectTitle.WriteALetter;
            }

            // justUpdate is false, so the story text is written fresh and any drop-award roll
            // happens now.
            GoToPage(0, false);
        }

        /// <summary>
        /// Builds a one-page event on the fly with one choice per EventData: the page text comes
        /// from a fixed localization term and the GainBg sprite, and each choice's parameters are
        /// that entry's otherParams.
        /// </summary>
        void SetInfo(List<EventData> evts)
        {
            // No real event id exists for this dialog, so -1 goes to IfFromDice in GoToPage.
            _currentId = -1;
            _imageBg.gameObject.SetActive(false);
            _textBg.gameObject.SetActive(false);

            MainEvent mainEvt = new MainEvent();

            SinglePage singlePage = new SinglePage
            {
                Bg = GainBg,
                Content = default
            };
            // Content starts as default and only its term is set here; the page text is resolved
            // from that term when GoToPage reads Content as a string.
            singlePage.Content.mTerm = "Data/EventDesc/Event_3_0";

            singlePage.Questions = new List<Question>();

            foreach (var evt in evts)
            {
                Question question = new Question();
                question.Event = evt.otherParams;
                // IfShowDetail makes GoToPage show FormatQuestion's full description and not just
                // the bare EventContent.
                question.IfShowDetail = true;
                // Starts empty; GoToPage fills EventContent and ContentAfterAnswer from the '&'
                // parts of the page text.
                question.EventContent = string.Empty;
                singlePage.Questions.Add(question);
            }

            mainEvt.Pages = new List<SinglePage>()
            {
                singlePage
            };
            _evt = mainEvt;

            GoToPage(0, false);
        }

        /// <summary>
        /// Press-and-hold on the picture: the letter opens when the gesture begins and closes when
        /// it ends; other gesture states are ignored.
        /// </summary>
        public void ToggleLetter(GestureRecognizer gesture)
        {
            if (gesture.State == GestureRecognizerState.Began)
            {
                OpenLetter();
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                CloseLetter();
            }
        }

        public void OpenLetter()
        {
            // Positions in world space each time it opens, so the letter follows the image even if
            // the layout has moved.
            _letterBg.position = _image.position + Pos;
            _letterBg.gameObject.SetActive(true);
        }

        public void CloseLetter()
        {
            _letterBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Refreshes the current page, with justUpdate true: the story text and drop roll stay
        /// fixed, and only the buttons and letter are redone.
        /// </summary>
        public void UpdateUI()
        {
            // Redraws only while the dialog is visible; starve and HP events can fire at any time,
            // including when no event is open.
            if (gameObject.activeSelf)
            {
                GoToPage(_currentPage, true);
            }
        }

        /// <summary>
        /// Renders page pageId of _evt. With justUpdate true (a stat refresh), the story text and
        /// the drop-award roll are left as they are, while the letter, the buttons and their labels
        /// and states are rebuilt.
        /// </summary>
        void GoToPage(int pageId, bool justUpdate)
        {
            if (_evt == null)
            {
                return;
            }

            // Moving past the last page ends the dialog as a plain finish: CloseAnim(true), so
            // SetWindowNative calls _cb directly.
            if (pageId >= _evt.Pages.Count)
            {
                CloseAnim(true);
                return;
            }

            _currentPage = pageId;
            _bg.sprite = _evt.Pages[pageId].Bg;

            string[] contents = null;
            string content = _evt.Pages[pageId].Content;

            // Page text layout is 'title#story&choice1&after1&choice2&after2...'. For example,
            // 'T#Hello&Pay&You paid&Leave&Bye' gives the title 'T', the story 'Hello', question 0
            // the texts 'Pay'/'You paid' and question 1 'Leave'/'Bye'.
            contents = content.Split('&');
            string[] titleAndContent = contents[0].Split('#');

            if (!justUpdate)
            {
                // With a '#' the story is the part after it; without one the whole first part is
                // used as the story.
                if (titleAndContent.Length > 1)
                {
                    _storyText.text = titleAndContent[1];
                }
                else if (titleAndContent.Length > 0)
                {
                    _storyText.text = titleAndContent[0];
                }
            }

            // The letter always shows the title part (or the whole first part when there is no
            // '#') after a prefix chosen by IfFromDice.
            if (titleAndContent.Length > 0)
            {
                if (dataM.IfFromDice(_currentId))
                {
                    _letter.text = ScriptLocalization.Data_MapInScript_StoryCollectTitle.Orange + titleAndContent[0];
                }
                else
                {
                    _letter.text = ScriptLocalization.Data_MapInScript_StoryCollectTitle.Rice + titleAndContent[0];
                }
            }

            // Every choice button is reset first: old listeners are removed, a listener that
            // disables all buttons is added so the first click locks the row, and the button is
            // re-enabled and hidden. Only buttons with a matching question are shown again below.
            for (int i = 0; i < _chooseCt.childCount; i++)
            {
                _chooseCt.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
                _chooseCt.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
                {
                    for (int n = 0; n < _chooseCt.childCount; n++)
                    {
                        SetInteractable(_chooseCt.GetChild(n).GetComponent<Button>(), false);
                    }
                });
                SetInteractable(_chooseCt.GetChild(i).GetComponent<Button>(), true);
                _chooseCt.GetChild(i).gameObject.SetActive(false);
            }

            // 打开选择器
            for (int i = 0; i < _evt.Pages[pageId].Questions.Count; i++)
            {
                // The page can have no more questions than _chooseCt has children, because
                // question i is drawn on child i.
                Question question = _evt.Pages[pageId].Questions[i];

                // The drop is rolled only on a full render; a stat refresh (justUpdate) must not
                // roll again or append the drop text to the story a second time.
                if(question.Event != null && question.Event.Length > 0 && question.Event[0] == (int)RoleEventEnum.DropAward && !justUpdate)
                {
                    List<int> dropReward = christinaM.Player.PreRandomRemoveReward();
                    if (dropReward != null)
                    {
                        // Entries of the pre-rolled list: index 0 is a seed, index 1 is the key
                        // into RewardDataCache, and index 2 is passed on to ToEntity.
                        RewardEntity removeReward = RewardEntity.ToEntity(dataM.RewardDataCache[dropReward[1]], dropReward[2]);
                        removeReward.SetOwner(christinaM.Player);
                        _storyText.text = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.DropAnReward, _storyText.text, removeReward.GetRemoveDesc());
                        Debug.Log($"#DropAward# seedPre: {dropReward[0]}");
                        // The seed is written into the question's own parameter array, so the
                        // event triggered later uses this same roll; -1 below records that nothing
                        // can be dropped.
                        question.Event[1] = dropReward[0];
                    }
                    else
                    {
                        question.Event[1] = -1;
                    }
                }

                // Question i reads text part 2i+1 as its label and part 2i+2 as its after-answer
                // text. Question 1, for example, uses parts 3 and 4; a missing part keeps the
                // earlier value.
                if (contents.Length > (i + 1) * 2 - 1)
                {
                    question.EventContent = contents[(i + 1) * 2 - 1];
                }
                if (contents.Length > (i + 1) * 2)
                {
                    question.ContentAfterAnswer = contents[(i + 1) * 2];
                }

                Transform trans = _chooseCt.GetChild(i);
                trans.gameObject.SetActive(true);

                // No parameters: the choice just ends the dialog as a plain finish.
                if (question.Event == null || question.Event.Length == 0)
                {
                    trans.Find("Text").GetComponent<TextMeshProUGUI>().text = question.EventContent;
                    trans.GetComponent<Button>().onClick.AddListener(() => { CloseAnim(true); });
                }
                else if (question.Event.Length < 2)
                {
                    trans.Find("Text").GetComponent<TextMeshProUGUI>().text = question.EventContent;
                    trans.GetComponent<Button>().onClick.AddListener(() => { GoToPage(pageId + 1, false); });
                }
                else
                {
                    // Two or more parameters: a real event choice, labelled and checked by
                    // FormatQuestion and greyed out when the player cannot pay its cost.
                    bool enough = true;
                    string displayText = FormatQuestion(question.EventContent, out enough, question.Event);
                    if (question.IfShowDetail)
                    {
                        trans.Find("Text").GetComponent<TextMeshProUGUI>().text = displayText;
                    }
                    else
                    {
                        trans.Find("Text").GetComponent<TextMeshProUGUI>().text = question.EventContent;
                    }

                    if (!enough)
                    {
                        SetInteractable(trans.GetComponent<Button>(), false);
                    }

                    // Whatever FormatQuestion decided, this choice is re-enabled and then disabled
                    // again if any of the page's first Count - 1 buttons is interactable. It is
                    // therefore offered only when all those other choices are blocked.
                    if (question.Event[0] == (int)RoleEventEnum.AvoidNegativeEvents)
                    {
                        SetInteractable(trans.GetComponent<Button>(), true);
                        for (int n = 0; n < _evt.Pages[pageId].Questions.Count - 1; n++)
                        {
                            if (_chooseCt.GetChild(n).GetComponent<Button>().interactable)
                            {
                                SetInteractable(trans.GetComponent<Button>(), false);
                            }
                        }
                    }

                    // This listener runs after the disable-all listener added above. The dialog
                    // closes with bEnd false, and SetWindowNative later triggers the stored
                    // question.
                    trans.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        CloseAnim(false);
                        _questionUse = question;
                    });
                }
            }
        }

        /// <summary>
        /// Sets the button's interactable state and matches its look: the Image material's
        /// '_desaturate' float goes to 0 when enabled and 1 when disabled.
        /// </summary>
        public void SetInteractable(Button button, bool on)
        {
            button.interactable = on;
            button.GetComponent<Image>().material.SetFloat("_desaturate", on ? 0 : 1);
        }

        string GetMonsterName(int id)
        {
            return dataM.GetMonsterData(id).Name;
        }

        /// <summary>
        /// type true looks the id up as equipment (with 0 as the second argument), false as an
        /// item.
        /// </summary>
        string GetName(bool type, int id)
        {
            if (type)
            {
                return dataM.GetEquipmentData(id, 0).Name;
            }
            else
            {
                return dataM.GetItemData(id).Name;
            }
        }

        /// <summary>
        /// Builds a list of names in which every value before the first -1 is an equipment id and
        /// every value after it an item id; later -1s change nothing. For example, [5, 7, -1, 3]
        /// gives 'equipment 5,equipment 7,item 3,' with a comma after each name. No ids give an
        /// empty string.
        /// </summary>
        string FormatItemEquipName(params float[] param)
        {
            bool bEquip = true;
            string itemEquName = string.Empty;
            foreach (float p in param)
            {
                if (p != -1)
                {
                    if (bEquip)
                    {
                        itemEquName = $"{itemEquName}{dataM.GetEquipmentData((int)p, 0).Name},";
                    }
                    else
                    {
                        itemEquName = $"{itemEquName}{dataM.GetItemData((int)p).Name},";
                    }
                }
                else
                {
                    bEquip = false;
                    continue;
                }
            }

            return itemEquName;
        }

        /// <summary>
        /// param[0] selects the event kind and the remaining entries fill the localized template.
        /// The return value is content followed by that description, and enough reports whether the
        /// player can meet the cost. Kinds without a case add nothing and stay enough.
        /// </summary>
        string FormatQuestion(string content, out bool enough, float[] param)
        {
            string result = string.Empty;
            enough = true;

            RoleEventEnum func = (RoleEventEnum)(int)param[0];
            switch (func)
            {
                case RoleEventEnum.Hp:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.Hp, (int)param[1], (int)param[2]);
                    break;
                case RoleEventEnum.HpPercent:
                    // Percent kinds store fractions, so 0.25 is shown as 25.
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpPercent, param[1] * 100, param[2] * 100);
                    break;
                case RoleEventEnum.MaxHp:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpMax, (int)param[1], (int)param[2]);
                    break;
                case RoleEventEnum.MaxHpPercent:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpMaxPercent, param[1] * 100, param[2] * 100);
                    break;
                case RoleEventEnum.Starve:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.Starve, (int)param[1], (int)param[2]);
                    break;
                case RoleEventEnum.Money:
                    // Costs are negative amounts. With Money 30 and param[1] = -50 the sum is -20
                    // < 0, so the choice is blocked, while a cost of exactly 30 is allowed.
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.Money, (int)param[1], (int)param[2]);
                    break;
                case RoleEventEnum.Armor:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.Armor, (int)param[1], (int)param[2]);
                    break;
                case RoleEventEnum.AttackOnce:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.AttackOnce, (int)param[1], (int)param[2]);
                    break;
                case RoleEventEnum.CritOnce:
                    // Crit values are fractions shown as rounded percents: 0.155 becomes 16.
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CritOnce, Mathf.Round(param[1] * 100), Mathf.Round(param[2] * 100));
                    break;
                case RoleEventEnum.ArmorPercent:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.ArmorPercent, param[1] * 100, param[2] * 100);
                    break;
                case RoleEventEnum.AttackPercent:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.AttackPercent, param[1] * 100, param[2] * 100);
                    break;
                case RoleEventEnum.ArmorToItem:
                    // The armor cost is checked against the player's starting armor (InitArmor),
                    // not any current value.
                    if (christinaM.Player.InitArmor + (int)param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.ArmorToItem, param[1]);
                    break;
                case RoleEventEnum.ItemToItemOrEquip:
                    // param[1] is the item id and param[2] the count that HasItems requires the
                    // pack to hold.
                    if (!packUIM.HasItems((int)param[1], (int)param[2]))
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.ItemToItemOrEquip, param[2], GetName(false, (int)param[1]));
                    break;
                case RoleEventEnum.ItemToCoin:
                    if (!packUIM.HasItems((int)param[1], (int)param[2]))
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.ItemToCoin, param[2], GetName(false, (int)param[1]));
                    break;
                case RoleEventEnum.ItemToHp:
                    if (!packUIM.HasItems((int)param[1], (int)param[2]))
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.ItemToHp, param[2], GetName(false, (int)param[1]));
                    break;
                case RoleEventEnum.StarveToItemOrEquip:
                    // Starve costs work like money costs: blocked only when the result would drop
                    // below zero, so spending all of it is allowed.
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToItemOrEquip, param[1]);
                    // For this kind, param[1] and param[2] precede the reward ids; the first three
                    // entries are removed so FormatItemEquipName sees only the id list, and a
                    // closing parenthesis is added after it.
                    List<float> itemOrEquipIds1 = new List<float>(param);
                    itemOrEquipIds1.RemoveRange(0, 3);
                    result = string.Format("{0}{1})", result, FormatItemEquipName(itemOrEquipIds1.ToArray()));
                    break;
                case RoleEventEnum.StarveToItemOrEquipOrMonster:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    // This variant keeps a monster id at param[3], so the reward id list starts
                    // one entry later, at index 4.
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToItemOrEquipOrMonster, param[1], GetMonsterName((int)param[3]));
                    List<float> itemOrEquipIds2 = new List<float>(param);
                    itemOrEquipIds2.RemoveRange(0, 4);
                    result = string.Format("{0}{1})", result, FormatItemEquipName(itemOrEquipIds2.ToArray()));
                    break;
                case RoleEventEnum.StarveToMonsterOrNoEvent:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToMonsterOrNoEvent, param[1], GetMonsterName((int)param[3]));
                    break;
                case RoleEventEnum.StarveToMonsters:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToMonsters, param[1]);
                    break;
                case RoleEventEnum.StarveProb:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveProb, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.StarveToHp:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToHp, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.StarveToAttackR:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToAttackR, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.StarveToCritR:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    // The second and third values are fractions shown as percents here.
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToCritR, param[1], param[2] * 100, param[3] * 100);
                    break;
                case RoleEventEnum.StarveToItem:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToItem, param[1]);
                    break;
                case RoleEventEnum.StarveToChoose:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToChoose, param[1]);
                    break;
                case RoleEventEnum.StarveToArmor:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToArmor, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.StarveToCoin:
                    if (playerM.Starve + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.StarveToCoin, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.HpToChoose:
                    // HP costs use <= 0, unlike money and starve: a choice that would leave
                    // exactly 0 HP is blocked. With Hp 10 and param[1] = -10 the choice is greyed
                    // out.
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToChoose, param[1]);
                    break;
                case RoleEventEnum.HpProb:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpProb, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.HpToStarve:
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToStarve, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.HpToArmor:
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToArmor, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.HpToCritR:
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToCritR, param[1], param[2] * 100, param[3] * 100);
                    break;
                case RoleEventEnum.HpToAttackR:
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToAttackR, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.HpToCoin:
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToCoin, param[1], param[2], param[3]);
                    break;
                case RoleEventEnum.HpToItem:
                    if (christinaM.Player.Hp + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.HpToItem, param[1]);
                    break;
                case RoleEventEnum.CoinToChoose:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToChoose, param[1]);
                    break;
                case RoleEventEnum.CoinToItemOrEquip:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToItemOrEquip, param[1]);
                    break;
                case RoleEventEnum.CoinToHp:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToHp, param[1]);
                    break;
                case RoleEventEnum.CoinToStarve:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToStarve, param[1]);
                    break;
                case RoleEventEnum.CoinToCyanCard:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToCyanCard, param[1], param[2]);
                    break;
                case RoleEventEnum.CoinToPurpleCard:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToPurpleCard, param[1], param[2]);
                    break;
                case RoleEventEnum.CoinToRedCard:
                    if (playerM.Money + param[1] < 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.CoinToRedCard, param[1], param[2]);
                    break;
                case RoleEventEnum.GetItemOrEquip:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.GetItemOrEquip);
                    break;
                case RoleEventEnum.GetCyanCard:
                    // Card kinds check the matching NormalCardPointDatas entry (index 0, 1 or 2)
                    // and block when the amount plus param[1] would reach zero or less.
                    if (christinaM.Player.NormalCardPointDatas[0].Amount + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.GetCyanCard);
                    break;
                case RoleEventEnum.GetPurpleCard:
                    if (christinaM.Player.NormalCardPointDatas[1].Amount + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.GetPurpleCard);
                    break;
                case RoleEventEnum.GetRedCard:
                    if (christinaM.Player.NormalCardPointDatas[2].Amount + param[1] <= 0)
                    {
                        enough = false;
                    }
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.GetRedCard);
                    break;
                case RoleEventEnum.GetEachCard:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.GetEachCard);
                    break;
                case RoleEventEnum.LoseAnItem:
                    // Shows the same template as GetItemOrEquip.
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.GetItemOrEquip);
                    break;
                case RoleEventEnum.StartElitesBattle:
                    result = string.Empty;
                    break;
                case RoleEventEnum.AvoidNegativeEvents:
                    // This kind shows only the content text, since result stays empty. It is
                    // blocked when the pack has no item with id 13, or when the
                    // OnAvoidNegativeEvents handler reports true; with no subscriber the second
                    // check never blocks.
                    ItemData acReward = packUIM.FindItem(13);
                    if (acReward == null)
                    {
                        enough = false;
                    }
                    if (OnAvoidNegativeEvents?.Invoke().Result == true)
                    {
                        enough = false;
                    }
                    break;
                case RoleEventEnum.Attack:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.Attack, param[1]);
                    break;
                case RoleEventEnum.AvoidBattle:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.AvoidBattle, param[1]);
                    break;
                case RoleEventEnum.Crit:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.Crit, param[1]);
                    break;
                case RoleEventEnum.ArmorContinue:
                    result = string.Format(ScriptLocalization.Data_MapInScript_EventDescriptInMainEvent.ArmorContinue, param[1]);
                    break;
            }

            return content + result;
        }

        /// <summary>
        /// Passes the chosen question's after-answer text and parameters to the EventManager and
        /// plays them, giving it _cb so the caller's callback runs after the event and not when the
        /// dialog closes.
        /// </summary>
        void EventTrigger(float[] eventParam, string contentAfterAnswer)
        {
            eventM.SetEvents(contentAfterAnswer, eventParam);
            eventM.PlayEvent(_cb);
        }

        /// <summary>
        /// Opens the dialog for a list of events, and only if it is not already open; a second
        /// request while it is visible is ignored and its callback dropped.
        /// </summary>
        public void SetWindowActive(Action cb, List<EventData> evtIds)
        {
            if (!gameObject.activeSelf)
            {
                SetInfo(evtIds);
                // SetInfo runs first, so the first page is drawn while the object is still
                // inactive and UpdateUI calls made before activation do nothing.
                _cb = cb;
                packUIM.EnableButtons();
                movingUIM.EnableRoleInfoButton();
                controlM.EnterOther();
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Opens the dialog for a single event id; bMain chooses the main-event table and the
        /// picture layout. As with the list overload, a request while the dialog is open is
        /// ignored.
        /// </summary>
        public void SetWindowActive(Action cb, int id, bool bMain = false)
        {
            if (!gameObject.activeSelf)
            {
                SetInfo(id, bMain);
                _cb = cb;
                packUIM.EnableButtons();
                movingUIM.EnableRoleInfoButton();
                controlM.EnterOther();
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Starts closing: turns off the pack and role-info buttons, leaves the other-mode state
        /// entered on open, and restarts the 'Close' state on layer 0 from its beginning. It hides
        /// nothing itself; SetWindowNative does that and reads the _bEnd value recorded here.
        /// </summary>
        public void CloseAnim(bool bEnd)
        {
            packUIM.DisableButtons();
            movingUIM.DisableRoleInfoButton();
            _bEnd = bEnd;
            controlM.LeaveOther();
            _anim.Play("Close", 0, 0);
        }

        /// <summary>
        /// Finishes closing when the window is visible. A plain finish (_bEnd) calls _cb once and
        /// clears it. A stored question is then triggered with its parameters, and because _bEnd is
        /// false in that case, _cb goes on to the EventManager instead.
        /// </summary>
        public void SetWindowNative()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                if (_cb != null && _bEnd)
                {
                    _cb();
                    _cb = null;
                }
                if (_questionUse != null)
                {
                    EventTrigger(_questionUse.Event, _questionUse.ContentAfterAnswer);
                    _questionUse = null;
                }
            }
        }
    }

}
