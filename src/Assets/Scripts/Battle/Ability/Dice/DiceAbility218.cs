/*
 * Plants trap cards that carry another dice ability into the enemy's deck when this card is
 * destroyed. ParseParameters splits the array into a count, a nested ability id and that ability's
 * own parameters. It also builds a template instance that is used only for descriptions.
 * AfterDiceConsume registers the nested ability on the enemy once per id and passes the trap-card
 * insertion to CoroutineTaskManager, because the hook itself cannot yield.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 钩子猫
    /// 被销毁时向敌方牌库随机加入n张<查看额外描述>
    /// </summary>
    public class DiceAbility218 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility218;

        private int _count;
        private int _addDiceAbilityId;
        private float[] _addDiceAbilityParameters;

        private BaseDiceAbility _addDiceAbility;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            // Layout is [count, nested id, nested parameters...]. For {3, 105, 0.5, 2} this gives
            // three cards of id 105 parsed with {0.5, 2}. There is no CheckParameters call, so the
            // nested part can be any length.
            _count = (int)parameters[0];
            _addDiceAbilityId = (int)parameters[1];
            _addDiceAbilityParameters = parameters.Skip(2).ToArray();

            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var data = dataManager.GetDiceAbilityData(_addDiceAbilityId);
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            // The data row's ExecutionId picks the concrete ability class, and data.Id is the id
            // the instance carries.
            _addDiceAbility = abilityManager.CreateDiceAbility((DiceAbilityType)data.ExecutionId, data.Id);
            _addDiceAbility.ParseParameters(_addDiceAbilityParameters);
            _addDiceAbility.ParseEffects();
        }

        public override void AfterDiceConsume(DiceEntity.DiceConsumeType type)
        {
            // Other consume types do nothing.
            if (type == DiceEntity.DiceConsumeType.Destroy)
            {
				var targetRole = Enemy;
                // Adds the temporary ability only when the enemy has none with this id, so
                // repeated destructions do not add duplicates.
                if (targetRole.RoleState.TmpDiceAbilities.All(dice => dice.Id != _addDiceAbilityId))
                {
                    var ability = DiceAbility.Create(DiceAbility.AttachType.Tmp, _addDiceAbilityId, _addDiceAbilityParameters);
                    targetRole.RoleState.AddDiceAbility(ability);
                }

                var task = CastParseEffect(null, () =>
                {
                    targetRole.CardDeck.AddTrapCard(_count, _addDiceAbilityId, CardDeck.AddCardPos.Random);
                }).ToYieldInstruction();

                Debug.Log("Dice 218 Add Task");
                var manager = GameManagerEntry.GetManager<CoroutineTaskManager>();
                // The task is queued with the manager instead of yielded, because AfterDiceConsume
                // returns void.
                manager.AddTask(task);
            }
        }

        /// <summary>
        /// Only the count is highlighted. The nested ability's own Desc fills the second slot.
        /// </summary>
        public override string Desc => ConstructDescHighlight(new[] {true, false }, _count, _addDiceAbility.Desc);

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility218;
            return ConstructDescHighlight(new [] {true, false },
                CompareInt(type, _count, d._count), _addDiceAbility.Desc);
        }

        public override string GetDefaultDescription()
        {
            var desc = DealDescription(DefaultDesc);
            // Keeps {0} as a literal placeholder for later formatting and fills {1} with the
            // nested description, so "Add {0} copies of {1}" becomes "Add {0} copies of " followed
            // by the nested text.
            desc = string.Format(desc, "{0}", _addDiceAbility.GetDefaultDescription());
            return desc;
        }
    }
}
