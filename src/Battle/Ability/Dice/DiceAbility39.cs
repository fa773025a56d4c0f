/*
 * Adds a normal-type copy of this dice to the owner's site when the total number of site dice on
 * both sides is even and the owner still has room. The copy keeps this dice's point range, preset
 * and base point.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 时空裂痕
    /// 双方场上骰子总数为偶数且我方场上骰子少于6个时，复制1个与本骰子点数相同的普通骰子，放到我方场上
    /// 
    /// 实现
    /// 检测条件
    /// 复制骰子并放到场上
    /// </summary>
    public class DiceAbility39 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility39;

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var siteDiceCount = Owner.SiteDices.Count + Owner.Enemy.SiteDices.Count;
            // Site counts of 3 and 3 give 6, which is even, so the copy is made if the owner's 3
            // is below BattleConfig.MaxSiteDiceAmount.
            if ( siteDiceCount % 2 != 0 || _diceEntity.Owner.SiteDices.Count >= BattleConfig.MaxSiteDiceAmount)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            var animateCast = AnimateCast();

            yield return CastParseEffect();

            // First throws if the owner has no ability of type Normal. The copy takes that
            // ability's id, so it carries the normal ability instead of this one.
            var diceAbility = _diceEntity.Owner.RoleState.DiceAbilities.First(ability => ability.Type == DiceAbilityType.Normal);
            var clone = DiceEntity.Create(_diceEntity.Owner, diceAbility.Id, _diceEntity.LoaderType, _diceEntity.MinPoint, _diceEntity.MaxPoint, _diceEntity.PresetPoint, true);
            // Copies this dice's current base point onto the clone after it is created.
            clone.SetBasePoint(_diceEntity.BasePoint);
            _diceEntity.Owner.AddSiteDice(clone);
            // The site UI is refreshed after the dice is added.
            yield return _diceEntity.Owner.UIForm.UpdateSiteUI();

            yield return animateCast;
        }
    }
}
