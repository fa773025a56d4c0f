/*
 * Pools the site dice of both the owner and the enemy and groups them by Point. It keeps the
 * lowest-point group when _order is 0, or the highest-point group otherwise. An effect plays on
 * each chosen die, then each die is destroyed from whichever side holds it. Finally both sides'
 * site UIs are refreshed.
 */
using System.Collections;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility68 : BaseDiceAbility
    {

        private int _order;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility68; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // 0 selects the lowest point; any other value selects the highest.
            _order = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            // Grouping by Point means ties are all taken. With points 2, 2 and 5 and _order 0,
            // both 2s are chosen.
            var grpDices = Owner.SiteDices.Concat(Owner.Enemy.SiteDices).GroupBy(dice => dice.Point).ToList();

            System.Collections.Generic.List<DiceEntity> dices = null;
            if (_order == 0)
                dices = grpDices.OrderBy(grp => grp.Key).Take(1).SelectMany(grp => grp).ToList();
            else
                dices = grpDices.OrderByDescending(grp => grp.Key).Take(1).SelectMany(grp => grp).ToList();

            // The list is empty only when neither side has site dice, so nothing is cast.
            if (dices.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            yield return AnimateCast();

            UniRx.ObservableYieldInstruction<UniRx.Unit> yieldInstruction = null;
            // An effect is started on every die, but only the last one's instruction is kept and
            // awaited; the earlier ones are not waited on individually.
            foreach (var dice in dices)
                yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();

            yield return yieldInstruction;
            foreach (var dice in dices)
            {
                // Each chosen die came from one of the two concatenated lists, so a die missing
                // from the owner's site belongs to the enemy's.
                if(Owner.SiteDices.Contains(dice))
                    Owner.RemoveSiteDice(dice,DiceEntity.DiceConsumeType.Destroy);
                else
                    Owner.Enemy.RemoveSiteDice(dice, DiceEntity.DiceConsumeType.Destroy);
            }

            // The owner's refresh is started first and the enemy's is awaited, so the two
            // refreshes overlap before the owner's is awaited too.
            var task = Owner.UIForm.UpdateSiteUI();
            yield return Owner.Enemy.UIForm.UpdateSiteUI();
            yield return task;

        }

    }

}
