/*
 * Parameters hold a probability, a trap count, an extra ability id and that ability's own
 * parameters. At parse time a separate instance of the extra ability is built so its description
 * can be embedded. If the roll on entering the hand succeeded, then at turn end on the site the
 * enemy receives the extra ability as a temporary dice ability unless it already has one with that
 * id. Then count trap cards tagged with that id are added at random deck positions while the cast
 * animation and effect play.
 */
using System.Collections;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 发送额外陷阱,并给被攻击对象添加额外骰子技能
    /// </summary>
    public class DiceAbility200 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility200;

        private float _prob;
        private int _count;

        private int _addDiceAbilityId;
        private float[] _addDiceAbilityParameters;
        private BaseDiceAbility _addDiceAbility;

        /// <summary>
        /// Layout is [probability, count, extra id, extra parameters...]; [0.5, 2, 301, 1, 0.2]
        /// gives a 0.5 chance, 2 traps, id 301 and extra parameters [1, 0.2]. CheckParameters is
        /// not used because the length varies.
        /// </summary>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            _prob = parameters[0];
            _count = (int) parameters[1];
            _addDiceAbilityId = (int) parameters[2];
            _addDiceAbilityParameters = parameters.Skip(3).ToArray();

            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var data = dataManager.GetDiceAbilityData(_addDiceAbilityId);
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            // The data record's ExecutionId selects the ability class. This instance is used here
            // only for descriptions.
            _addDiceAbility = abilityManager.CreateDiceAbility((DiceAbilityType) data.ExecutionId, data.Id);
            _addDiceAbility.ParseParameters(_addDiceAbilityParameters);
            _addDiceAbility.ParseEffects();
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (IsCastable)
            {
                // Cleared first, so each successful roll fires once.
                IsCastable = false;
                var target = Enemy;
                // All returns true on an empty list, so the ability is added unless one with the
                // same id is already present.
                if (target.RoleState.TmpDiceAbilities.All(dice => dice.Id != _addDiceAbilityId))
                {
                    var ability = DiceAbility.Create(DiceAbility.AttachType.Tmp, _addDiceAbilityId,
                        _addDiceAbilityParameters);
                    target.RoleState.AddDiceAbility(ability);
                }

                // The effect is turned into a yield instruction before the animation is awaited,
                // so the trap-card action runs alongside the cast animation, and both are then
                // waited for.
                var coroutine = CastParseEffect(null, () =>
                    {
                        target.CardDeck.AddTrapCard(_count, _addDiceAbilityId, CardDeck.AddCardPos.Random);
                    })
                    .ToYieldInstruction();
                yield return AnimateCast();
                yield return coroutine;
            }
        }

        /// <summary>
        /// Only the probability and the count are coloured; the embedded description goes in as
        /// plain text.
        /// </summary>
        public override string Desc => ConstructDescHighlight(new[] {true, true, false}, ToAbsPercent(_prob), _count,
            _addDiceAbility.Desc);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var temp = other as DiceAbility200;
            return ConstructDescHighlight(new[] { true, true, false}, CompareAbsPercent(type, _prob, temp._prob),
                CompareInt(type, _count, temp._count), _addDiceAbility.Desc);
        }

        public override string GetDefaultDescription()
        {
            var format = DealDescription(DefaultDesc);
            // Fills only the third placeholder with the embedded ability's default text and writes
            // "{0}" and "{1}" back in, so a later format call can still supply the first two.
            format = string.Format(format, "{0}", "{1}", _addDiceAbility.GetDefaultDescription());
            return format;
        }
    }
}
