/*
 * Gives the owner a multiple-attack count and, on rounds it wins, an attack bonus. OnActivate adds
 * the count as a persistent Equipment modifier on the MultipleAttack attribute, and OnDeactivate
 * removes it. After points are compared, a win adds a one-round percentage modifier to Attack. The
 * evaluation hooks estimate total self attack for a win and set it to zero for a loss.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 敌D / 自D 的倍攻能力，  必須比點贏對方。 首項)倍攻回數， 公差)成長值初項=1倍
    /// </summary>
    public class MultipleAttack : BasePassiveAbility
    {
        private AttributeModifier _multipleAttackModifier;

        /// <summary>
        /// First parameter, truncated to an int. It becomes both the modifier value and a factor in
        /// the evaluation formula.
        /// </summary>
        private int   _attackCount;
        /// <summary>
        /// Second parameter, used as a fraction: the percent part of the win-round Attack modifier
        /// and the per-hit factor in the evaluation.
        /// </summary>
        private float _attackPercent;

        public override PassiveAbilityType Type => PassiveAbilityType.DoubleAttack;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);

            _attackCount   = (int) parameters[0];
            _attackPercent = parameters[1];
        }

        protected override void OnActivate()
        {
            _multipleAttackModifier = new AttributeModifier(_attackCount, 0, Modifier.Persistent);

            var attribute = _roleState.GetAttribute(AttributeName.MultipleAttack);
            attribute.AddModifier(ModifierType.Equipment, _multipleAttackModifier);
        }

        protected override void OnActivateInBattle()
        {
        }

        protected override void OnDeactivate()
        {
            if (_multipleAttackModifier != null)
            {
                var attribute = _roleState.GetAttribute(AttributeName.MultipleAttack);
                attribute.RemoveModifier(ModifierType.Equipment, _multipleAttackModifier);
                _multipleAttackModifier = null;
            }
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        protected override IEnumerator AfterComparePoint()
        {
            if (Owner.IsSettleWin())
            {
                // The modifier uses value 0 and percent _attackPercent, so it only scales Attack.
                // Modifier.CurrentRound limits it to the current round.
                var modifier  = new AttributeModifier(0, _attackPercent, Modifier.CurrentRound);
                var attribute = _roleState.GetAttribute(AttributeName.Attack);
                attribute.AddModifier(ModifierType.Round, modifier);
            }

            yield break;
        }

        protected override void OnTakeDiceBattleAttack()
        {
            // The cast animation plays only when the owner's compare point is positive.
            if (Owner.GetComparePoint() > 0)
            {
                PlayCastAnimation();
            }
        }

        protected override void OnEvaluateWin()
        {
            // The estimate is Attack × (count + (count + 1) × percent), truncated to an int. For
            // Attack 100, count 2 and percent 0.5, that is 100 × (2 + 3 × 0.5) = 350.
            Evaluation.SelfAttack = (int) (_roleState.Attack * (_attackCount + (_attackCount + 1) * _attackPercent));
            UnityEngine.Debug.Log("Multiple Attack:" + Evaluation.SelfAttack);
        }

        protected override void OnEvaluateFail()
        {
            Evaluation.SelfAttack = 0;
        }

        public override string Description =>
            ConstructDesc(ToAbsInt(_attackCount), ToAbsPercent(_attackPercent));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as MultipleAttack;

            return ConstructDesc(
                CompareInt(type, _attackCount, ability._attackCount),
                CompareAbsPercent(type, _attackPercent, ability._attackPercent));
        }
    }
}
