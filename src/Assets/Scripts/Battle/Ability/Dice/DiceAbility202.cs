/*
 * Has no probability: it becomes castable after every toss. Its cast gives a target the extra
 * ability as a temporary dice ability unless it already has one with that id, and then turns cards
 * at the front of that target's deck into trap cards tagged with the id. As in the trap-adding
 * ability, parse time builds a separate instance of the extra ability for the description.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 将目标牌堆中X张卡变为陷阱卡，并给目标添加额外骰子技能
    /// </summary>
    public class DiceAbility202 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility202;

        private AbilityTarget _abilityTarget;
        private int _count;

        private int _addDiceAbilityId;
        private float[] _addDiceAbilityParameters;
        private BaseDiceAbility _addDiceAbility;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            // The first parameter is truncated to an int and read as an AbilityTarget; Owner picks
            // the owner, and any other value picks the enemy.
            _abilityTarget = (AbilityTarget)(int) parameters[0];
            _count = (int) parameters[1];
            _addDiceAbilityId = (int) parameters[2];
            // Every value after the first three is forwarded to the extra ability.
            _addDiceAbilityParameters = parameters.Skip(3).ToArray();

            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var data = dataManager.GetDiceAbilityData(_addDiceAbilityId);
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            _addDiceAbility = abilityManager.CreateDiceAbility((DiceAbilityType) data.ExecutionId, data.Id);
            _addDiceAbility.ParseParameters(_addDiceAbilityParameters);
            _addDiceAbility.ParseEffects();
        }

        public override void CheckProbabilityAfterToss()
        {
            // Set after each toss with no roll.
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var target = _abilityTarget == AbilityTarget.Owner ? Owner : Owner.Enemy;
            if (target.RoleState.TmpDiceAbilities.All(dice => dice.Id != _addDiceAbilityId))
            {
                var ability = DiceAbility.Create(DiceAbility.AttachType.Tmp, _addDiceAbilityId,
                    _addDiceAbilityParameters);
                target.RoleState.AddDiceAbility(ability);
            }

            // The Front action converts _count cards to traps tagged with the extra ability id.
            target.CardDeck.ChangeToTrapCard(_count, _addDiceAbilityId, CardDeck.ChangeCardAction.Front);
            yield return AnimateCast();
        }

        /// <summary>
        /// Values are highlighted, including the embedded ability's description, because
        /// ConstructDesc wraps every argument.
        /// </summary>
        public override string Desc => ConstructDesc(_count, _addDiceAbility.Desc);
    }
}
