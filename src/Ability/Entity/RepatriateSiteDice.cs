/*
 * Takes one random site die of the chosen loader type back from the receiver. When the receiver's
 * hand is below BattleConfig.MaxHandDiceAmount, the die is removed with the Toss consume type and
 * added to the hand; otherwise it is removed with Destroy. OnAddHand rolls the parsed probability
 * into IsCastable, and the two evaluation methods score the effect from turn order and the enemy's
 * dice.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 17-回合结束自己随机摧毁一颗指定类型的场牌
    /// </summary>
    public class RepatriateSiteDice : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.RepatriateSiteDice;
        
        /// <summary>
        /// 触发几率
        /// </summary>
        private float _prob;

        /// <summary>
        /// 重铸的骰子类型
        /// </summary>
        private DiceLoaderType _diceLoaderType;
        
        /// <summary>
        /// 读取能力参数
        /// </summary>
        /// <param name="parameters">参数数组实例</param>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            // The float is cast to int and then to the enum, so 2.0 selects DiceLoaderType value
            // 2.
            _diceLoaderType = (DiceLoaderType)(int)parameters[1];
        }
        
        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // With no site die of the loader type there is nothing to take back, so the ability
            // only unhighlights and skips the cast animation.
            if (receiver.SiteDices.Count(dice => dice.LoaderType == _diceLoaderType) == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }
            
            var animateCast = AnimateCast();
            yield return CastParseEffect();
            // 手牌不是满的 则重铸为手牌 否则摧毁
            if (receiver.HandDices.Count < BattleConfig.MaxHandDiceAmount)
            {
                // Only dice of _diceLoaderType are candidates, e.g. with three matching dice one
                // of those three is chosen.
                var diceEntities = receiver.SiteDices.Where(dice => dice.LoaderType == _diceLoaderType).ToList();
                var index = ZzRandom.Range(0, diceEntities.Count);
                var diceEntity = diceEntities[index];
                // The die leaves the site and the site UI is refreshed before the same entity is
                // added to the hand.
                receiver.RemoveSiteDice(diceEntity, DiceEntity.DiceConsumeType.Toss);
                yield return receiver.UIForm.UpdateSiteUI();
                receiver.AddHandDice(diceEntity);
                yield return receiver.UIHandDiceBar.UpdateDiceUIForRepatriate();
            }
            else
            {
                var diceEntities = receiver.SiteDices.Where(dice => dice.LoaderType == _diceLoaderType).ToList();
                var index = ZzRandom.Range(0, diceEntities.Count);
                var diceEntity = diceEntities[index];
                // With a full hand the die is destroyed instead, and only the site UI is
                // refreshed.
                receiver.RemoveSiteDice(diceEntity, DiceEntity.DiceConsumeType.Destroy);
                yield return receiver.UIForm.UpdateSiteUI();
            }
            yield return animateCast;
        }
        
        /// <summary>
        /// 确定性的摧毁对方场牌，将给自己带来加成
        /// </summary>
        public override void DeterminacyEvaluate()
        {
            // A failed roll scores 0 before turn order is checked; moving first scores half the
            // enemy's minimum card-type point, e.g. 8 gives 4.
            if (IsCastable == false)
            {
                Evaluation.Point = 0;
                return;
            }
            
            // 先手则评估最小的手牌
            if (Owner.IsRoleFirstHand())
                Evaluation.Point = Owner.Enemy.GetCardTypeMinPoint() / 2;
            // 后手并且对方有场牌
            else if (Owner.Enemy.SiteDices.Count != 0)
            {
                // Moving second, the score is the smallest point among the enemy's site dice.
                var minPoint = _diceEntity.Owner.Enemy.SiteDices.Min(dice => dice.Point);
                Evaluation.Point = minPoint;
            }
            // 后手并且对方没有场牌则没有加成
            else
            {
                Evaluation.Point = 0;
            }
        }
        
        /// <summary>
        /// 不确定性的摧毁对方场牌，将给自己带来加成
        /// </summary>
        public override void NondeterminacyEvaluate()
        {
            // Skips the castability and turn-order checks and always uses the first-hand formula.
            Evaluation.Point = _diceEntity.Owner.Enemy.GetCardTypeMinPoint() / 2;
        }

        public override string Desc => ConstructDesc(ToPercent(_prob), GetLoaderTypeDesc(_diceLoaderType));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as RepatriateSiteDice;
            var prob = ComparePercent(type, _prob, target._prob);
            var loaderType = CompareLoaderType(type, _diceLoaderType, target._diceLoaderType);
            
            return ConstructDesc(prob, loaderType);
        }
    }
}
