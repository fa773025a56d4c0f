/*
 * Shows a role's armor value as text and plays effects when it changes. BindRole subscribes
 * HandleArmorChange to the role's armor attribute. Each change schedules a 0.2 second timer that
 * plays Reduce and a down effect on a decrease, or an up effect on an increase, and then writes
 * the new value. Timers are gathered in a CompositeDisposable, so UnbindRole removes the listener
 * and cancels pending timers together. The tip text is the full description of the Armor
 * vocabulary entry.
 */
using System;
using UnityEngine;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using TMPro;
using UniRx;

namespace RensaNix.SyreTia.UI
{
    public class UITipsArmor : UIBaseTips
    {
        private TextMeshProUGUI _text;
        private RoleEntity _role;
        private Animator _animator;
        private Transform _effectRoot;
        private PoolManager _poolManager;
        private readonly CompositeDisposable _armorTimers = new CompositeDisposable();

        public Transform EffectRoot => _effectRoot;

        private void Awake()
        {
            _text = transform.RecursiveFind("Armor").GetComponent<TextMeshProUGUI>();
            _animator = GetComponent<Animator>();
            _effectRoot = transform.RecursiveFind("Effect");
        }

        protected override void Start()
        {
            base.Start();
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
        }

        protected override string[] GetTipsInfos()
        {
            var data = _dataManager.VocabularyCache[Vocabulary.Armor];
            return new[] { data.GetFullDescription() };
        }

        public void BindRole(RoleEntity roleEntity)
        {
            _role = roleEntity;
            var armor = _role.RoleState.GetAttribute(AttributeName.Armor);
            armor.AddListener(HandleArmorChange, true);
        }

        private void HandleArmorChange(object sender, AttributeChangeEventArgs attribute)
        {
            // Effects and text change 0.2 seconds after the change. The subscription is kept and
            // disposed on UnbindRole.
            Observable.Timer(TimeSpan.FromSeconds(0.2))
                .Subscribe(_ =>
                {
                    // Equal values spawn no effect but still rewrite the text.
                    if (attribute.CurrentValue < attribute.LastValue)
                    {
                        // Layer -1 with time 0 restarts Reduce from the beginning, even if it is
                        // already playing.
                        _animator.Play("Reduce", -1, 0);
                        _poolManager.Spawn("ArmorEffectDown", _effectRoot);
                    }
                    else if (attribute.CurrentValue > attribute.LastValue)
                    {
                        _poolManager.Spawn("ArmorEffectUp", _effectRoot);
                    }

                    // The cast truncates a fractional armor value toward zero.
                    UpdateArmor((int)attribute.CurrentValue);
                })
                .AddTo(_armorTimers);
        }

        private void UpdateArmor(int armor)
        {
            _text.text = armor.ToString();
        }

        public void UnbindRole()
        {
            var armor = _role.RoleState.GetAttribute(AttributeName.Armor);
            armor.RemoveListener(HandleArmorChange);
            // Clear disposes the pending timers so no update lands after unbinding, and it leaves
            // the container usable for a later BindRole.
            _armorTimers.Clear();
            _role = null;
        }
    }
}
