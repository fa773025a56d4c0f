/*
 * Gives a one-time rescue when the owner's HP falls below a threshold in battle. InitOnBattleStart
 * resets the use counter. OnActivateInBattle subscribes HandleHpChange to the Hp attribute, and
 * OnDeactivateInBattle unsubscribes it. When the handler fires, it uses up the charge, passes
 * MaxHp to TakeTrueEffect, adds a persistent Attack bonus worth a fraction of the current attack,
 * and marks the ability unusable once no charges remain.
 */
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    /// <summary>
    /// 101 亡靈 【被動能力】 ・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・ 序號 disk
    /// 生命小於 X ％時，　 X1 回合攻過１００％（掛點外）
    /// </summary>
    public class Passive101 : BasePassiveAbility
    {
        /// <summary>
        /// Number of times the ability can trigger in each battle.
        /// </summary>
        private const int Usage = 1;

        /// <summary>
        /// HP threshold, compared with RoleState.HpPercent using a strict less-than.
        /// </summary>
        private float _hpPercent;
        private float _attackPercent;

        private int _usageCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive101;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _hpPercent     = parameters[0];
            _attackPercent = parameters[1];
        }

        protected override void InitOnBattleStart()
        {
            // Init _usageCounter to prevent duplicate load.
            _usageCounter = Usage;
            SetUsable(true);
        }

        protected override void OnActivateInBattle()
        {
            var attribute = Owner.RoleState.GetAttribute(AttributeName.Hp);
            attribute.AddListener(HandleHpChange, true);
        }

        private void HandleHpChange(object sender, AttributeChangeEventArgs e)
        {
            // All three checks must hold: a charge remains, the owner is not dead, and HP is under
            // the threshold. A dead owner never triggers it.
            if (_usageCounter > 0 && !Owner.IsDead() && Owner.RoleState.HpPercent < _hpPercent)
            {
                Debug.Log("Passive 101 Trigger");

                // The counter drops before TakeTrueEffect runs, so an HP change caused by that
                // call finds no charge left and does not trigger again.
                _usageCounter--;
                Owner.TakeTrueEffect(Owner.RoleState.MaxHp);

                var roleAttribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // The bonus is a flat value worked out from Attack at trigger time and truncated.
                // Attack 80 with percent 1.0 gives +80, and percent 0.25 on Attack 50 gives 12.
                var modifier      = new AttributeModifier((int) (Owner.RoleState.Attack * _attackPercent), 0, Modifier.Persistent);

                roleAttribute.AddModifier(ModifierType.Round, modifier);

                PlayCastAnimation();
                CastParseEffect().ToYieldInstruction();

                if (_usageCounter <= 0)
                {
                    SetUsable(false);
                }
            }
        }

        protected override void OnDeactivateInBattle()
        {
            var attribute = Owner.RoleState.GetAttribute(AttributeName.Hp);
            attribute.RemoveListener(HandleHpChange);
        }

        public override string Description => ConstructDesc(ToAbsPercent(_hpPercent), ToAbsPercent(_attackPercent));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as Passive101;
            return ConstructDesc(
                CompareAbsPercent(type, _hpPercent, ability._hpPercent),
                CompareAbsPercent(type, _attackPercent, ability._attackPercent));
        }
    }
}
