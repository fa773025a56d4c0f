/*
 * Drives the battle screen's UI: the stage and round labels, the remaining-monster count, the
 * next-round prompt and three tooltip panels (normal, dice, passive). Awake wraps each tooltip
 * root in a UITipsStruct, and all three share one background. Awake also stores the battle
 * camera's blur and hue/saturation settings so that OnClose can restore them. Showing a tooltip
 * writes its text into the chosen panel's rows first, then, if asked, reveals the panel and places
 * it next to a target. The placement runs one Update frame later. Hiding a panel turns off the
 * shared background and all of that panel's rows.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Colorful;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIFormBattle : MonoBehaviour
    {
        public enum PopupDir
        {
            Up,
            Down,
            Right,
            Left,
            Auto,
            SceneCenter
        }

        public enum TipsType
        {
            Normal,
            Dice,
            Passive
        }

        /// <summary>
        /// One tooltip row: its root object, whose active state is its visibility, and the first
        /// TextMeshProUGUI found under that root, which receives the row's text.
        /// </summary>
        public class UITipText
        {
            public Transform Root;
            public TextMeshProUGUI Text;

            public UITipText(Transform root)
            {
                Root = root;
                Text = Root.GetComponentInChildren<TextMeshProUGUI>();
            }

            public void SetVisible(bool visible)
            {
                Root.gameObject.SetActive(visible);
            }
        }

        /// <summary>
        /// Wraps one tooltip panel: its Animator, its rows and the shared background. Tips lists
        /// the children in the sibling order they had at construction and skips any child named
        /// "ignore" (case and surrounding spaces ignored). The list order never changes after that,
        /// so infos[i] always goes to the same row even after ShowTipsInfo reorders the siblings.
        /// </summary>
        private class UITipsStruct
        {
            public readonly Transform Root;
            public readonly Animator Animator;
            public readonly List<UITipText> Tips;
            public readonly Transform TipsBg;

            public UITipsStruct(Transform root, Transform tipsBg)
            {
                Root = root;
                TipsBg = tipsBg;
                Animator = Root.GetComponent<Animator>();
                Tips = new List<UITipText>();
                for (var i = 0; i < Root.childCount; i++)
                {
                    var child = Root.GetChild(i);
                    if (child.name.Trim().ToLower() != "ignore")
                    {
                        Tips.Add(new UITipText(child));
                    }
                }
            }

            /// <summary>
            /// Toggles only the shared background, not the rows. Because all three panels share it,
            /// hiding any one panel also removes the background from the others.
            /// </summary>
            public void Show(bool visible)
            {
                TipsBg.gameObject.SetActive(visible);
            }

            /// <summary>
            /// Returns the vertical pivot (0 bottom, 1 top) that puts the centre of the active
            /// child named "Main" at the pivot point, so side popups line up with the target on
            /// that row. It walks the active children from the last sibling up, treating the last
            /// sibling as the lowest. It adds full heights until it reaches Main, adds half of
            /// Main's height, and then stops adding. Children above Main count only toward
            /// totalHeight. If no child named Main is active, the pivot lands at the top of the
            /// content.
            /// </summary>
            public float CalculatePivotY()
            {
                float height = 0f;
                float totalHeight = 0f;
                var mainCenterCalculated = true;
                for (var i = Root.childCount - 1; i >= 0; i--)
                {
                    var child = Root.GetChild(i);
                    if (child.gameObject.activeSelf)
                    {
                        //获取孩子的高
                        var childHeight = ((RectTransform) child).rect.height;
                        //计算在主内容上方的有效高度
                        if (child.name.Equals("Main"))
                        {
                            height += childHeight / 2f;
                            mainCenterCalculated = false;
                        }

                        if (mainCenterCalculated)
                        {
                            height += childHeight;
                        }

                        //计算总高度
                        totalHeight += childHeight;
                    }
                }
                var rootHeight = ((RectTransform)Root).rect.height;
                // Free space in the root is assumed to split evenly above and below the children.
                // Example: root 300, active children from top to bottom header 40, Main 100,
                // footer 60: height = 60 + 50 = 110, total = 200, pivot = (110 + 50) / 300 ≈
                // 0.533.
                return (height + (rootHeight - totalHeight) / 2f) / rootHeight;
            }
        }

        [SerializeField]
        private UIFormRole _uiFormPlayer;

        [SerializeField]
        private UIFormRole _uiFormEnemy;

        [SerializeField]
        private UIFormPlayerController _uiFormPlayerController;

        [SerializeField]
        private UIFormHud _playerHud;

        [SerializeField]
        private UIFormHud _enemyHud;

        [SerializeField]
        private Transform _normalTipsRoot;

        [SerializeField]
        private Transform _diceTipsRoot;

        [SerializeField]
        private Transform _passiveTipsRoot;

        [SerializeField]
        private Transform _tipsBg;

        [SerializeField]
        private UIRewardPage _uiRewardPage;

        [SerializeField]
        private UIBattleIllustration _uiBattleIllustration;

        [SerializeField]
        private UIBattleIllustration _uiBattleIllustration2;

        [SerializeField]
        private TextMeshProUGUI _textRoundInfo;

        [SerializeField]
        private TextMeshProUGUI _textBattleStage;

        [SerializeField]
        private Camera _battleCamera;

        [SerializeField]
        private Transform _effectRoot;

        [SerializeField]
        private TextMeshProUGUI _textMobCount;

        [SerializeField]
        private Transform _tipsNextRoundRoot;

        [SerializeField]
        private Transform _centerPoint;

        /// <summary>
        /// Created in Awake; every show and hide path goes through these three panels.
        /// </summary>
        private UITipsStruct _normalTips;
        private UITipsStruct _diceTips;
        private UITipsStruct _passiveTips;

        /// <summary>
        /// Values read from the camera effects in Awake and written back by ResetBattleCamera when
        /// the form closes.
        /// </summary>
        private float _gaussianBlurAmount;

        private float _hueSaturationValueSaturation;

        private float _hueSaturationValueValue;

        private GaussianBlur _gaussianBlur;
        private HueSaturationValue _hueSaturationValue;

        public Camera BattleCamera
        {
            get { return _battleCamera; }
        }

        public UIRewardPage UIRewardPage
        {
            get { return _uiRewardPage; }
        }

        public UIFormRole UIFormPlayer
        {
            get { return _uiFormPlayer; }
        }

        public UIFormRole UIFormEnemy
        {
            get { return _uiFormEnemy; }
        }

        public UIFormPlayerController UIFormPlayerController
        {
            get { return _uiFormPlayerController; }
        }

        public UIFormHud PlayerHud
        {
            get { return _playerHud; }
        }

        public UIFormHud EnemyHud
        {
            get { return _enemyHud; }
        }

        public UIBattleIllustration UIBattleIllustration
        {
            get { return _uiBattleIllustration; }
        }

        public UIBattleIllustration UIBattleIllustration2
        {
            get { return _uiBattleIllustration2; }
        }

        public Transform EffectRoot
        {
            get { return _effectRoot; }
        }

        private void Awake()
        {
            _normalTips = new UITipsStruct(_normalTipsRoot, _tipsBg);
            _diceTips = new UITipsStruct(_diceTipsRoot, _tipsBg);
            _passiveTips = new UITipsStruct(_passiveTipsRoot, _tipsBg);

            // Both effects must be on the battle camera; if either is missing, the reads just
            // below throw and Awake stops.
            _gaussianBlur = _battleCamera.GetComponent<GaussianBlur>();
            _hueSaturationValue = _battleCamera.GetComponent<HueSaturationValue>();

            _gaussianBlurAmount = _gaussianBlur.Amount;
            _hueSaturationValueSaturation = _hueSaturationValue.MasterSaturation;
            _hueSaturationValueValue = _hueSaturationValue.MasterValue;
        }

        public void OnOpen()
        {
        }

        public void OnClose()
        {
            ResetBattleCamera();
        }

        private void ResetBattleCamera()
        {
            _gaussianBlur.Amount = _gaussianBlurAmount;
            _hueSaturationValue.MasterSaturation = _hueSaturationValueSaturation;
            _hueSaturationValue.MasterValue = _hueSaturationValueValue;
        }

        /// <summary>
        /// Maps each handled BattleStage to its localized label. Any other value throws
        /// ArgumentOutOfRangeException before the label is written, so the old text stays.
        /// </summary>
        public void RefreshStageUI(BattleStage stage)
        {
            string stageName = null;
            switch (stage)
            {
                case BattleStage.MonsterTurn:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_MonsterTurn;
                    break;
                case BattleStage.TakeAction:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_TakeAction;
                    break;
                case BattleStage.TurnEnd:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_TurnEnd;
                    break;
                case BattleStage.BeforeComparePoint:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_BeforeComparePoint;
                    break;
                case BattleStage.ComparePoint:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_ComparePoint;
                    break;
                case BattleStage.AfterComparePoint:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_AfterComparePoint;
                    break;
                case BattleStage.Duel:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_Duel;
                    break;
                case BattleStage.AfterDuel:
                    stageName = ScriptLocalization.CodeText_BattleStage.BattleStage_AfterDuel;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(stage), stage, null);
            }
            _textBattleStage.text = stageName;
        }

        /// <summary>
        /// The vector from the target to this form's position. The implicit Vector3-to-Vector2
        /// conversion drops z. ShowTipsInfo uses the sign of x for Auto placement and the sign of y
        /// for row order.
        /// </summary>
        public Vector2 GetTipsDirection(Vector3 targetPosition)
        {
            return transform.position - targetPosition;
        }

        /// <summary>
        /// infos[0] holds two values separated by '|', written into the first two text components
        /// under row 0. Without a '|', extraInfo[1] throws. The other entries fill rows 1 to n-1 in
        /// order. These writes run before the count check in ShowTipsInfo, so more entries than
        /// rows throws here instead of logging.
        /// </summary>
        private void ShowDiceTipsInfo(string[] infos, Vector3 targetPosition, Vector2 size, PopupDir dir,
            bool updatePosition)
        {
            var extraInfo = infos[0].Split('|');
            var diceExtraTips = _diceTips.Tips[0].Root.GetComponentsInChildren<TextMeshProUGUI>();
            diceExtraTips[0].text = extraInfo[0];
            diceExtraTips[1].text = extraInfo[1];

            for (var i = 1; i < infos.Length; i++)
            {
                _diceTips.Tips[i].Text.text = infos[i];
            }

            // With updatePosition false, only the text changes. The panel's placement, visibility
            // and Appear animation stay as they were.
            if (updatePosition)
            {
                ShowTipsInfo(_diceTips, infos, targetPosition, size, dir);
            }
        }

        /// <summary>
        /// One entry per row, in order. Rows past infos.Length keep their old text until
        /// ShowTipsInfo hides them.
        /// </summary>
        private void ShowNormalTipsInfo(string[] infos, Vector3 targetPosition, Vector2 size, PopupDir dir,
            bool updatePosition)
        {
            for (var i = 0; i < infos.Length; i++)
            {
                _normalTips.Tips[i].Text.text = infos[i];
            }

            if (updatePosition)
            {
                ShowTipsInfo(_normalTips, infos, targetPosition, size, dir);
            }
        }

        private void ShowPassiveTipsInfo(string[] infos, Vector3 targetPosition, Vector2 size, PopupDir dir,
            bool updatePosition)
        {
            for (var i = 0; i < infos.Length; i++)
            {
                _passiveTips.Tips[i].Text.text = infos[i];
            }

            if (updatePosition)
            {
                ShowTipsInfo(_passiveTips, infos, targetPosition, size, dir);
            }
        }

        /// <summary>
        /// Picks the panel for tipsType. An undefined enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void ShowTipsInfo(TipsType tipsType, string[] infos, Vector3 targetPosition, Vector2 size,
            PopupDir dir, bool updatePosition)
        {
            switch (tipsType)
            {
                case TipsType.Normal:
                    ShowNormalTipsInfo(infos, targetPosition, size, dir, updatePosition);
                    break;
                case TipsType.Dice:
                    ShowDiceTipsInfo(infos, targetPosition, size, dir, updatePosition);
                    break;
                case TipsType.Passive:
                    ShowPassiveTipsInfo(infos, targetPosition, size, dir, updatePosition);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(tipsType), tipsType, null);
            }
        }

        /// <summary>
        /// Null or empty infos leaves the panel untouched. More infos than rows logs an error and
        /// returns without showing anything.
        /// </summary>
        private void ShowTipsInfo(UITipsStruct uiTips, string[] infos, Vector3 targetPosition, Vector2 size,
            PopupDir dir)
        {
            if (infos == null || infos.Length == 0)
            {
                return;
            }

            if (infos.Length > uiTips.Tips.Count)
            {
                Debug.LogError($"UI Tips count {uiTips.Tips.Count} < Infos count {infos.Length}");
                return;
            }

            var tipsRoot = uiTips.Root as RectTransform;
            // Half the target's width, so left, right and Auto popups start at the target's edge;
            // Up and Down use half its height in the same way.
            var deltaX = size.x / 2;
            var direction = GetTipsDirection(targetPosition);
            // Pivot and position are set in the next Update frame, but the sibling order,
            // visibility and animation below run now. Until the callback, the panel keeps its
            // previous pivot and position. The closure holds this call's target, size, dir and
            // direction.
            Observable.NextFrame(FrameCountType.Update).Subscribe(_ =>
            {
                // Read inside the callback, after the SetVisible(true) calls below have run.
                // CalculatePivotY only counts active children, so the rows just shown are
                // included.
                var pivotY = uiTips.CalculatePivotY();
                // Offsets the tooltip 2 units along negative z from the target.
                var deltaZ = -2f;
                switch (dir)
                {
                    case PopupDir.Up: //上
                        tipsRoot.pivot = new Vector2(0.5f, 0f);
                        tipsRoot.position = targetPosition + new Vector3(0, size.y / 2, deltaZ);
                        break;
                    case PopupDir.Down: //下
                        tipsRoot.pivot = new Vector2(0.5f, 1f);
                        tipsRoot.position = targetPosition + new Vector3(0, -size.y / 2, deltaZ);
                        break;
                    case PopupDir.Right: //右
                        tipsRoot.pivot = new Vector2(0f, pivotY);
                        tipsRoot.position = targetPosition + new Vector3(deltaX, 0, deltaZ);
                        break;
                    case PopupDir.Left: //左
                        tipsRoot.pivot = new Vector2(1f, pivotY);
                        tipsRoot.position = targetPosition + new Vector3(-deltaX, 0, deltaZ);
                        break;
                    case PopupDir.Auto: //自动
                        // direction.x < 0 means the target is to the right of this form's
                        // position, so the popup opens to the left with its pivot on its right
                        // edge. Mathf.Sign(0) is 1, so a target at exactly the same x opens to the
                        // right, which matches pivot 0.
                        tipsRoot.pivot = new Vector2(direction.x < 0 ? 1 : 0, pivotY);
                        tipsRoot.position = targetPosition + new Vector3(Mathf.Sign(direction.x) * deltaX, 0, deltaZ);
                        break;
                    case PopupDir.SceneCenter:
                        tipsRoot.pivot = new Vector2(0.5f, 0.5f);
                        // Ignores the target and size; the panel is centred on _centerPoint.
                        tipsRoot.position = _centerPoint.position;
                        break;
                }
            });

            //确保显示在上下层
            if (direction.y < 0)
            {
                // When the target is above this form's position, each row in turn becomes the last
                // sibling, so the rows end up after any ignored children in list order. The else
                // branch moves each row to the front in turn, which leaves them before the ignored
                // children in reverse list order.
                foreach (var text in uiTips.Tips)
                {
                    text.Root.SetAsLastSibling();
                }
            }
            else
            {
                foreach (var text in uiTips.Tips)
                {
                    text.Root.SetAsFirstSibling();
                }
            }

            // The shared background is shown even when another panel was the one that last hid it.
            uiTips.Show(true);

            for (var i = 0; i < infos.Length; i++)
            {
                uiTips.Tips[i].SetVisible(true);
            }

            // Hides rows left over from an earlier, longer tooltip.
            for (var i = infos.Length; i < uiTips.Tips.Count; i++)
            {
                uiTips.Tips[i].SetVisible(false);
            }

            // Layer -1 and normalized time 0 restart "Appear" from its start, even if it is
            // already playing.
            uiTips.Animator.Play("Appear", -1, 0);
        }

        private void HideNormalTipsInfo()
        {
            HideTipsInfo(_normalTips);
        }

        private void HideDiceTipsInfo()
        {
            HideTipsInfo(_diceTips);
        }

        private void HidePassiveTipsInfo()
        {
            HideTipsInfo(_passiveTips);
        }

        public void HideTipsInfo(TipsType tipsType)
        {
            switch (tipsType)
            {
                case TipsType.Normal:
                    HideNormalTipsInfo();
                    break;
                case TipsType.Dice:
                    HideDiceTipsInfo();
                    break;
                case TipsType.Passive:
                    HidePassiveTipsInfo();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(tipsType), tipsType, null);
            }
        }

        /// <summary>
        /// Hides the background three times; the end state is the same as a single hide.
        /// </summary>
        public void HideAllTips()
        {
            HideDiceTipsInfo();
            HideNormalTipsInfo();
            HidePassiveTipsInfo();
        }

        /// <summary>
        /// Round 0 is shown as 1, and any other value as is, placed into the localized format
        /// string as {0}.
        /// </summary>
        public void UpdateRoundInfo(int round)
        {
            var roundInfo = I2.Loc.ScriptLocalization.UI_Battle.Battle_RoundInfo;
            var currentRoundNumber = round == 0 ? 1 : round;
            _textRoundInfo.text = string.Format(roundInfo, currentRoundNumber);
        }

        /// <summary>
        /// Hides the shared background as well, even if another panel is still showing rows.
        /// </summary>
        private void HideTipsInfo(UITipsStruct uiTips)
        {
            uiTips.Show(false);
            foreach (var text in uiTips.Tips)
            {
                text.SetVisible(false);
            }
        }

        /// <summary>
        /// 刷新剩余XXX的显示
        /// </summary>
        public void UpdateMobCount()
        {
            // The label is hidden when no monsters remain, but the count (0) is still written.
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            ShowMobCount(battleManager.BattleMonsters.Count > 0);
            SetMobCount(battleManager.BattleMonsters.Count);
        }

        private void ShowMobCount(bool visible)
        {
            _textMobCount.gameObject.SetActive(visible);
        }

        private void SetMobCount(int count)
        {
            _textMobCount.text = count.ToString();
        }

        public void ShowNextRoundTips()
        {
            _tipsNextRoundRoot.gameObject.SetActive(true);
        }

        public void HideNextRoundTips()
        {
            _tipsNextRoundRoot.gameObject.SetActive(false);
        }
    }
}
