/*
 * Passive ability that shifts a role's total dice point by a fixed amount. ParseParameters reads
 * that amount, OnActivate attaches it as a persistent equipment modifier on the
 * TotalPointPlusMinus attribute and mirrors it in Evaluation.Point, and OnDeactivate detaches the
 * same modifier instance and clears the evaluation.
 */
using System;
using RensaNix.SyreTia.Role;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Ability.Passive
{
    //骰子总点数加成
    public class TotalPointModifier : BasePassiveAbility
    {
        //修改的总点数值
        private int _modifiedValue;
        //属性修改
        private AttributeModifier _attributeModifier;

        public override PassiveAbilityType Type => PassiveAbilityType.TotalPointModifier;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            // The cast truncates toward zero, so 2.7 becomes 2 and -1.5 becomes -1.
            _modifiedValue = (int) parameters[0];
        }

        protected override void OnActivate()
        {
            RoleAttribute totalAttr = _roleState.GetAttribute(AttributeName.TotalPointPlusMinus);
            _attributeModifier = new AttributeModifier(_modifiedValue, 0f, Modifier.Persistent);
            totalAttr.AddModifier(ModifierType.Equipment, _attributeModifier); //添加Modifier

            Evaluation.Point = _modifiedValue;
        }

        protected override void OnActivateInBattle()
        {
            PlayPersistAnimation();
        }

        protected override void OnDeactivate()
        {
            // The null check makes a second deactivation, or one without activation, do nothing;
            // the stored instance is what RemoveModifier needs.
            if (_attributeModifier != null)
            {
                RoleAttribute totalAttr = _roleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                totalAttr.RemoveModifier(ModifierType.Equipment, _attributeModifier); //移除Modifier
                _attributeModifier = null;

                Evaluation.Point = 0;
            }
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        /// <summary>
        /// Descriptions show the absolute value, so +3 and -3 read the same.
        /// </summary>
        public override string Description =>
            ConstructDesc(ToAbsInt(_modifiedValue));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            // The cast throws if other is not a TotalPointModifier.
            TotalPointModifier lastAbility = (TotalPointModifier) other;

            return ConstructDesc(CompareAbsInt(type, _modifiedValue, lastAbility._modifiedValue));
        }
    }
}
