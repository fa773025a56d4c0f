/*
 * Represents one battle item slot. EnterBattle fills it from the battle item list at Index, and a
 * completed tap while Interactive consumes the item. Using an item spawns an effect, then creates
 * and runs a prop through BattlePropsManager that is bound back to this slot. It then clears the
 * slot and refreshes the icon after the Click animation. Long-press tips and the highlight show
 * only when the slot holds an item, and the tip text is built from the item's description and
 * parameters.
 */
using System.Collections.Generic;
using System.Linq;
using DigitalRubyShared;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIBattleInteractiveItem : UIBaseTips
    {
        /// <summary>
        /// Position in the list returned by PackListUIManager.GetAllBattleItems.
        /// </summary>
        public int Index;
        [System.NonSerialized]
        public bool Interactive;

        private SpriteRenderer _spriteItemIcon;
        private SpriteRenderer _spriteHighlight;
        private DragItem _itemCache;
        private Animator _animator;

        public Transform EffectRoot { get { return transform; } }

        void Awake()
        {
            _spriteItemIcon = transform.RecursiveFind("ItemIcon").GetComponent<SpriteRenderer>();
            _spriteHighlight = transform.RecursiveFind("Highlight").GetComponent<SpriteRenderer>();
            _animator = GetComponent<Animator>();
        }

        public void EnterBattle()
        {
            var packListUIManager = GameManagerEntry.GetManager<PackListUIManager>();
            List<DragItem> allBattleItems = packListUIManager.GetAllBattleItems();
            // An out-of-range Index leaves the slot empty and logs an error instead of throwing.
            if (Index < allBattleItems.Count)
            {
                _itemCache = allBattleItems[Index];
            }
            else
            {
                _itemCache = null;
                Debug.LogError(string.Format("Index:{0} >= Battle Item Count{1}", Index, allBattleItems.Count));
            }

            SetItemIcon();
            Highlight(false);
            // Slots start each battle non-interactive, and another caller must enable them.
            Interactive = false;
        }

        private bool HasItem()
        {
            // A slot counts as filled only when both the cached entry and its item info exist.
            return _itemCache != null && _itemCache.Info.ItemInfo != null;
        }

        private void SetItemIcon()
        {
            if (HasItem())
            {
                _spriteItemIcon.sprite = _itemCache.Info.Image;
                _spriteItemIcon.gameObject.SetActive(true);
            }
            else
            {
                _spriteItemIcon.sprite = null;
                _spriteItemIcon.gameObject.SetActive(false);
            }
        }

        public void LevelBattle()
        {
            // Clears the cache without touching the icon.
            _itemCache = null;
            Interactive = false;
        }

        protected override string[] GetTipsInfos()
        {
            var item = _itemCache.Info.ItemInfo;
            // Each parameter is passed as its absolute value; for example, otherParam {-3, 5}
            // fills the placeholders with 3 and 5. The template is the description's text after
            // the first '#' and before any next one.
            var arg = new object[item.otherParam.Length];
            item.otherParam.Select(Mathf.Abs).ToArray().CopyTo(arg, 0);
            var str = string.Format(item.Description.ToString().Split('#')[1], arg);

            string[] infos = new string[] { str };
            return infos;
        }

        public override void OnLongPressBegin()
        {
            if (!HasItem()) { return; }
            base.OnLongPressBegin();
            Highlight(true);
        }

        public override void OnLongPressEnd()
        {
            // Hides unconditionally, so releasing always turns the highlight off.
            base.OnLongPressEnd();
            Highlight(false);
        }

        private void Highlight(bool visible)
        {
            _spriteHighlight.gameObject.SetActive(visible);
        }

        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State != GestureRecognizerState.Ended)
            {
                return;
            }

            if (!HasItem() || !Interactive)
            {
                return;
            }
            // Proceeds only when this check on GameDef.Get.CurseIns reports false.
            if (!GameDef.Get.CurseIns.IsMeetOut(10).Result)
            {
                PoolManager poolManager = GameManagerEntry.GetManager<PoolManager>();
                poolManager.Spawn("Props_all_a", transform);

                var data = _itemCache.Info.ItemInfo;
                var propsManager = GameManagerEntry.GetManager<BattlePropsManager>();
                // The prop reads Id and otherParam here, before the slot is cleared below.
                var prop = propsManager.CreateProp(data.Id, data.otherParam);
                prop.BindUI(this);
                prop.Use();

                // 清空道具槽
                _itemCache.CleanInfo();
                _itemCache = null;

                // SetItemIcon runs after the animation; the cache is null by then, so the icon is
                // hidden.
                _animator.PlayAnimation("Click", SetItemIcon);
            }

        }
    }
}
