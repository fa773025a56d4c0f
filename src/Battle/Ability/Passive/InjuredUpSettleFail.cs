/*
 * At round end, if the owner's compare point is negative, adds a modifier with a zero flat part
 * and the parsed percent to the owner's PhysicalDamageTaken attribute in the Round slot, then
 * plays the cast animation and effect. Each triggering round adds a new modifier instance. This
 * class keeps no reference to those instances.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 分配点数失败时，增加受到的物理伤害
    /// </summary>
    public class InjuredUpSettleFail : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.InjuredUpSettleFail;

        /// <summary>
        /// This is passed as the percent part of the modifier and shown through ToPercent in the
        /// description.
        /// </summary>
        private float _injuredUpPercent;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _injuredUpPercent = parameters[0];
        }

        protected override IEnumerator OnRoundEnd()
        {
            int pointCompare = Owner.GetComparePoint();

            if (pointCompare < 0)
            {
                RoleAttribute attribute = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                AttributeModifier modifier = new AttributeModifier(0, _injuredUpPercent, Modifier.Persistent);
                // The modifier is added before the animation starts, so the attribute changes
                // before the effect plays.
                attribute.AddModifier(ModifierType.Round, modifier);
                Coroutine castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(ToPercent(_injuredUpPercent));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = other as InjuredUpSettleFail;
            return ConstructDesc(
                ComparePercent(type, _injuredUpPercent, castedOther._injuredUpPercent));
        }
    }
}
