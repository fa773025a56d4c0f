/*
 * Rolls a probability when the dice enters the hand. If the roll held, then at turn end on the
 * site it adds one copy of the dice to the owner's site when there is room, and plays an
 * unhighlight animation when there is not.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    public class CloneSelf : BaseDiceAbility
    {
        public override bool HasAnimation { get; protected set; } = true;

        /// <summary>
        /// Chance of success compared against ZzRandom.Value; 0.3 succeeds when the roll is at most
        /// 0.3.
        /// </summary>
        private float _probability;
        public override DiceAbilityType Type => DiceAbilityType.CloneSelf;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _probability = parameters[0];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _probability;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (IsCastable)
            {
                // Cleared before acting, so one successful roll gives at most one clone.
                IsCastable = false;
                // Strict less-than: at most one clone is added here, so the site cannot pass the
                // configured maximum.
                if (_diceEntity.Owner.SiteDices.Count < BattleConfig.MaxSiteDiceAmount)
                {
                    yield return AnimateCast();

                    // First throws InvalidOperationException when the owner has no ability of type
                    // Normal.
                    var diceAbility =
                        _diceEntity.Owner.RoleState.DiceAbilities.First(ability =>
                            ability.Type == DiceAbilityType.Normal);
                    // The clone carries the owner's Normal ability rather than CloneSelf, and
                    // copies the loader type, point range and preset point of this dice.
                    var clone = DiceEntity.Create(_diceEntity.Owner, diceAbility.Id, _diceEntity.LoaderType,
                        _diceEntity.MinPoint, _diceEntity.MaxPoint, _diceEntity.PresetPoint, true);
                    // Copies the current base point as well, so the clone starts with the same
                    // value.
                    clone.SetBasePoint(_diceEntity.BasePoint, true);
                    _diceEntity.Owner.AddSiteDice(clone);
                    yield return _diceEntity.Owner.UIForm.UpdateSiteUI();
                }
                else
                {
                    yield return AnimateUnhighlight();
                }
            }
        }

        public override string Desc => ConstructDesc(ToPercent(_probability));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var temp = other as CloneSelf;
            return ConstructDesc(ComparePercent(type, _probability, temp._probability));
        }

        public override void DeterminacyEvaluate()
        {
            // When outcomes are determinate this ability adds no points.
            Evaluation.Point = 0;
        }

        public override void NondeterminacyEvaluate()
        {
            // When they are not, it is valued at half the dice's maximum point, e.g. 3 for a
            // maximum of 6.
            Evaluation.Point = _diceEntity.MaxPoint / 2;
        }
    }
}
