/*
 * Draws replacement dice for the owner when this die is destroyed. ParseParameters reads a single
 * dice count. AfterDiceConsume reacts only to the Destroy consume type: it requests the draw and
 * subscribes to the cast effect without yielding, since the method is not a coroutine.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 25-摧毁骰子时，立即补充随机类型的骰子
    /// </summary>
    public class ReplenishDiceBeenDestroy : BaseDiceAbility
    {
        /// <summary>
        /// 模式类型
        /// </summary>
        public override DiceAbilityType Type { get; } = DiceAbilityType.ReplenishDiceBeenDestroy;

        public override bool HasAnimation { get; protected set; }

        private int _diceCount;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // The count is truncated by the int cast, e.g. 2.0 gives 2 dice per destruction.
            _diceCount = (int)parameters[0];
        }

        public override void AfterDiceConsume(DiceEntity.DiceConsumeType type)
        {
            // 被摧毁后进行抽取
            if (type == DiceEntity.DiceConsumeType.Destroy)
            {
                Owner.ReplenishDices(_diceCount, DrawCardType.Ability).ToYieldInstruction();
                CastParseEffect().ToObservable().Subscribe();
            }
        }
        
        public override string Desc => ConstructDesc(_diceCount);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as ReplenishDiceBeenDestroy;
            var count = CompareInt(type, _diceCount, target!._diceCount);
            
            return ConstructDesc(count);
        }
    }
}
