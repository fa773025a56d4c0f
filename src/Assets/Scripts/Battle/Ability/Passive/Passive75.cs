/*
 * Destroys enemy dice on the field before points are compared, taking low dice on odd rounds and
 * high dice on even rounds. For each die actually removed, it raises the owner's physical damage
 * taken for the round. DestroyDices plays the cast animation and effects, removes the dice,
 * refreshes the enemy field UI, and then updates the counter and the modifier. The Counter
 * property keeps a running total of destroyed dice for the whole battle and mirrors it to the
 * number tip.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive75 : BasePassiveAbility
    {
        private int _counter;
        /// <summary>
        /// Per-die amount passed as the modifier's second argument; the descriptions show it as a
        /// percentage.
        /// </summary>
        private float _damageTaken;
        private int _maxPoint;

        private int _minPoint;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive75;

        private int Counter
        {
            get => _counter;
            set
            {
                _counter = value;
                UITipsPassiveAbility.SetNumTips(_counter);
            }
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _minPoint = (int) parameters[0];
            _maxPoint = (int) parameters[1];
            _damageTaken = parameters[2];
        }

        protected override void OnBattleStart()
        {
            Counter = 0;
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override IEnumerator BeforeComparePoint()
        {
            if (IsOddRound())
            {
                // Comparisons are strict, so with _minPoint 3 only dice below 3 are taken. ToList
                // takes a snapshot, so the removal loop does not walk the live SiteDices sequence
                // it changes.
                var dices = Owner.Enemy.SiteDices.Where(dice => dice.Point < _minPoint).ToList();
                if (dices.Count == 0) yield break;
                yield return DestroyDices(dices);
            }
            else
            {
                // With _maxPoint 4, only dice showing more than 4 are taken on even rounds.
                var dices = Owner.Enemy.SiteDices.Where(dice => dice.Point > _maxPoint).ToList();
                if (dices.Count == 0) yield break;
                yield return DestroyDices(dices);
            }
        }

        private IEnumerator DestroyDices(List<DiceEntity> dices)
        {
            var castAnimation = PlayCastAnimation();
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            foreach (var c in dices)
            {
                // An effect is started on each die's effect root, and the variable keeps only the
                // instruction from the last die, which is the one awaited below.
                yieldInstruction = CastParseEffect(c.GetEffectRoot()).ToYieldInstruction();
            }

            yield return yieldInstruction;
            var consumeCount = 0;
            foreach (var d in dices)
            {
                // Only removals that report success are counted, so the counter and the modifier
                // reflect dice actually destroyed.
                var isSucc = Owner.Enemy.RemoveSiteDice(d, DiceEntity.DiceConsumeType.Destroy);
                if (isSucc) consumeCount++;
            }

            yield return Owner.Enemy.UIForm.UpdateSiteUI();
            // Counter adds the count even when it is zero, and nothing resets it after
            // OnBattleStart.
            Counter += consumeCount;
            if (consumeCount != 0)
            {
                var attr = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                // The amount scales with the count: three dice with _damageTaken 0.1 give a second
                // argument of 0.3 on the owner's PhysicalDamageTaken attribute.
                var modifier = new AttributeModifier(0, consumeCount * _damageTaken, Modifier.Persistent);
                attr.AddModifier(ModifierType.Round, modifier);
            }

            yield return castAnimation;
        }

        protected override string RuntimeDesc => ConstructSpecialDesc(GetOddEventDesc(), _minPoint, _maxPoint,
            ToPercent(_damageTaken));

        public override string Description => ConstructDesc(_minPoint, _maxPoint, ToPercent(_damageTaken));
    }
}
