/*
 * Turns some of a role's hand dice into trap cards that carry an extra dice ability. The
 * parameters give a target side, a dice count, an ability id and that ability's own parameters,
 * and a preview instance of the added ability is built from them for the description text. On
 * cast, the target gets a temporary copy of the ability if it has none with that id, and randomly
 * chosen hand dice are rebound to that copy and to the fourth-loader card point.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility203 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility203;

        /// <summary>
        /// Any value other than Self makes the owner's enemy the target.
        /// </summary>
        private AbilityTarget _abilityTarget;
        private int _count;
        private int _addDiceAbilityId;
        /// <summary>
        /// Everything after the first three parameters; e.g. [0, 2, 15, 3, 0.5] gives count 2, id
        /// 15 and added parameters [3, 0.5].
        /// </summary>
        private float[] _addDiceAbilityParameters;
        private BaseDiceAbility _addDiceAbility;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            _abilityTarget = (AbilityTarget)parameters[0];
            _count = (int)parameters[1];
            _addDiceAbilityId = (int)parameters[2];
            _addDiceAbilityParameters = parameters.Skip(3).ToArray();
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            DiceAbilityData diceAbilityData = dataManager.GetDiceAbilityData(_addDiceAbilityId);
            AbilityManager abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            // Only Desc reads this instance; the cast uses a separate DiceAbility created from the
            // same id and parameters.
            _addDiceAbility = abilityManager.CreateDiceAbility((DiceAbilityType)diceAbilityData.ExecutionId, diceAbilityData.Id);
            _addDiceAbility.ParseParameters(_addDiceAbilityParameters);
            _addDiceAbility.ParseEffects();
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            RoleEntity target = _abilityTarget == AbilityTarget.Self ? Owner : Owner.Enemy;
            // The Id check stops repeated casts from stacking duplicate temporary abilities on the
            // target.
            if (target.RoleState.TmpDiceAbilities.All(dice => dice.Id != _addDiceAbilityId))
            {
                DiceAbility diceAbility = DiceAbility.Create(DiceAbility.AttachType.Tmp, _addDiceAbilityId, _addDiceAbilityParameters);
                target.RoleState.AddDiceAbility(diceAbility);
            }
            DiceAbility ability = target.RoleState.FindTmpDiceAbility(_addDiceAbilityId);
            IList<DiceEntity> diceEntities = target.HandDices.RandomGetElements(_count);
            // First throws if the target has no card point with the Fourth loader type.
            CardPointEntity trapCard = target.RoleState.CardPointDatas.First(data => data.LoaderType == DiceLoaderType.Fourth);
            foreach (DiceEntity diceEntity in diceEntities)
            {
                diceEntity.ChangeAbility(ability);
                diceEntity.ChangeCardType(trapCard);
            }
            yield return AnimateCast();
        }
        public override string Desc => ConstructDesc(_count, _addDiceAbility.Desc);
    }
}
