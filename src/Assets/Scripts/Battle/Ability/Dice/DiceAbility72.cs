/*
 * Castability is rolled once, when the die enters the hand. On cast it sets LockHpDown on the
 * owner's state and schedules a one-count round task that clears it again. The task and UnlockHp
 * share the owner's RoleState flag, so the lock lasts only until that task fires.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{

    public class DiceAbility72 : BaseDiceAbility
    {
        private float _prob;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility72; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // Kept as a float because it is a probability compared against ZzRandom.Value.
            _prob = parameters[0];
        }

        public override void OnAddHand()
        {

            // The roll happens here rather than in CheckProbabilityAfterToss, unlike the other
            // castable abilities here. The die keeps that result for as long as it stays in hand.
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            Owner.RoleState.LockHpDown = true;
            // The CountDown task with count 1 runs UnlockHp at Tick time. Without it the lock
            // would never be cleared.
            Owner.RoundTaskManager.AddTask(new RoundTask(1, UnlockHp, RoundTaskType.CountDown, RoundTaskExecuteTime.Tick));


            var anim = AnimateCast();
            yield return CastParseEffect();

            yield return anim;
        }

        /// <summary>
        /// Written as a coroutine so it fits the RoundTask callback; it only resets the flag and
        /// yields nothing.
        /// </summary>
        private IEnumerator UnlockHp()
        {
            Owner.RoleState.LockHpDown = false;
            yield break;
        }
        public override string Desc
        {
            get
            {
                return ConstructDesc(ToAbsPercent(_prob));
            }
        }

        /// <summary>
        /// Builds the comparison text from this probability and the other ability's probability.
        /// </summary>
        public override string CompareInfo<T>(T other, CompareType type)
        {

            var o = other as DiceAbility72;
            return ConstructDesc(CompareAbsPercent(type, _prob, o._prob));
        }
    }

}
