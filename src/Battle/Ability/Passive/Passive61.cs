/*
 * At every round end, this raises or lowers the max point of each hand die of the owner or the
 * enemy, using the same half-cycle rule as the attack variant. The first half of each _round-round
 * cycle adds _pointModify and the second half subtracts it. Each die's effect starts as that die
 * is changed. The hand UI refresh is awaited first, then the last effect, and finally the cast
 * animation.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive61 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private int _round;
        private int _pointModify;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive61;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _target = (AbilityTarget)(int)parameters[0];
            _round = (int)parameters[1];
            _pointModify = (int)parameters[2];

            if (_round % 2 != 0)
                Debug.LogError($"Passive {Id} parse Effect, Round({_round}) %2 != 0");
        }

        protected override IEnumerator OnRoundEnd()
        {
            var castAnimation = PlayCastAnimation();

            switch (_target)
            {
                case AbilityTarget.Owner:
                    yield return ChangeMaxPoint(Owner);
                    break;
                case AbilityTarget.Enemy:
                    yield return ChangeMaxPoint(Owner.Enemy);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            yield return castAnimation;
        }

        private IEnumerator ChangeMaxPoint(RoleEntity role)
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // With _round 6, a RoundCountUseful % 6 of 0 to 2 adds the modifier and 3 to 5
            // subtracts it. The description shows 3 as the half-cycle length.
            var forepart = battleManager.RoundCountUseful % _round < _round / 2;

            ObservableYieldInstruction<Unit> yieldInstruction = null;

            foreach (var dice in role.HandDices)
            {
                dice.MaxPoint += forepart ? _pointModify : -_pointModify;
                yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();
            }
            yield return role.UpdateHandDicesUI(true, true);
            // Only the last die's effect is awaited. With no hand dice this is null, which a Unity
            // coroutine treats as waiting one frame.
            yield return yieldInstruction;
        }

        public override string Description => ConstructDesc(_round / 2, ToAbsInt(_pointModify));
    }
}
