/*
 * Always castable. On cast it destroys the owner's lowest-point site dice, taking every die tied
 * at that point. It then adds a Round-type attack modifier of _attack and refreshes the owner's
 * site UI. The modifier is added even when no dice were destroyed.
 */
using System.Collections;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility75 : BaseDiceAbility
    {
        private int _attack;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility75; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _attack = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {

            // With no site dice this is empty and the loops below do nothing.
            var minDices = Owner.SiteDices.GroupBy(dice => dice.Point).OrderBy(grp => grp.Key).Take(1).SelectMany(grp => grp).ToList();

            // The whole cast animation is awaited before any die effect starts.
            yield return AnimateCast();
            UniRx.ObservableYieldInstruction<UniRx.Unit> yieldInstruction = null;
            // Only the last effect is kept and awaited. With no dice, yieldInstruction stays null,
            // and yielding null in a Unity coroutine just resumes on the next frame.
            foreach (var dice in minDices)
                yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();

            yield return yieldInstruction;

            // Dice are removed only after the effects finish, so the effects play on dice that are
            // still in place.
            foreach (var dice in minDices)
            {
                Owner.RemoveSiteDice(dice,DiceEntity.DiceConsumeType.Destroy);
            }

            var attackAttr = Owner.RoleState.GetAttribute(Role.AttributeName.Attack);
            // The modifier is registered under ModifierType.Round on the Attack attribute.
            var modifier = new Role.AttributeModifier(_attack, 0, -1);
            attackAttr.AddModifier(Role.ModifierType.Round, modifier);
            // Refreshes the site UI after removal so the destroyed dice disappear from it.
            yield return Owner.UIForm.UpdateSiteUI();
        }


        public override string Desc => ConstructDesc(ToAbsInt(_attack));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var o = other as DiceAbility75;
            return ConstructDesc(CompareAbsInt(type, _attack, o._attack));
        }
    }

}
