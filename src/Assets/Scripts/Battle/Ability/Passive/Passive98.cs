/*
 * Round-end passive that, while the owner's armor is above a threshold, passes a configured amount
 * to GainArmor and adds an attack modifier. It does this on every round that meets the condition,
 * so repeated rounds stack further modifiers.
 */
using System.Collections;using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive98 : BasePassiveAbility
    {
        private int _armorThreshold;
        private int _armorReduce;
        private int _attack;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.Passive98;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(3);
            _armorThreshold = (int)parameters[0];
            _armorReduce = (int)parameters[1];
            _attack = (int)parameters[2];
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (Owner.RoleState.Armor > _armorThreshold)
            {
                // _armorReduce goes to GainArmor unchanged. Whether armor goes down depends on the
                // sign of the configured value. Description shows its absolute value.
                Owner.GainArmor(_armorReduce);

                RoleAttribute attribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // The modifier is marked Modifier.Persistent but is still added under the Round
                // modifier type.
                AttributeModifier modifier = new AttributeModifier(_attack, 0, Modifier.Persistent);
                attribute.AddModifier(ModifierType.Round, modifier);

                // The stat changes above are already applied when the animation and effect start.
                // The awaits only hold up the round end for the visuals.
                var castAnimation = PlayCastAnimation();

                yield return CastParseEffect();

                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_armorThreshold, ToAbsInt(_armorReduce), _attack);
    }
}
