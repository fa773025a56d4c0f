/*
 * Dice ability that adds a physical damage modifier for the round after the dice is tossed. It may
 * return the dice from the site to the caster's hand, and on that return it removes the same
 * modifier. Castability is rolled when the dice enters the hand.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;


namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class BackToHand : RensaNix.SyreTia.Ability.BaseDiceAbility
    {
        private float _prob;
        private int _damageModify;
        /// <summary>
        /// Kept so that the cast can remove the exact modifier instance that AfterDiceToss added.
        /// </summary>
        private AttributeModifier _attributeModifier;
        
        public override RensaNix.SyreTia.Ability.DiceAbilityType Type => RensaNix.SyreTia.Ability.DiceAbilityType.BackToHand;
        
        /// <summary>
        /// parameters[0] is the return probability, and parameters[1] is the physical damage
        /// change, truncated to int.
        /// </summary>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            _damageModify = (int) parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }
        
        /// <summary>
        /// Each toss creates a new modifier and overwrites the field, so only the most recent one
        /// can be removed later.
        /// </summary>
        public override void AfterDiceToss(RoleEntity role, DiceEntity diceEntity)
        {
            var attribute = role.RoleState.GetAttribute(AttributeName.PhysicalDamage);
            _attributeModifier = new AttributeModifier(_damageModify, 0, Modifier.CurrentRound);
            attribute.AddModifier(ModifierType.Round, _attributeModifier);
        }
        
        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            yield return AnimateCast();
            // When the hand is already at BattleConfig.MaxHandDiceAmount, nothing happens, and the
            // damage modifier stays for the round.
            if (caster.HandDices.Count < BattleConfig.MaxHandDiceAmount)
            {
                // The dice leaves the site and the site UI is refreshed before it is added to the
                // hand. The hand bar is updated last, after the modifier has been removed.
                caster.RemoveSiteDice(_diceEntity, DiceEntity.DiceConsumeType.Toss);
                yield return caster.UIForm.UpdateSiteUI();
                caster.AddHandDice(_diceEntity);
                var attribute = caster.RoleState.GetAttribute(AttributeName.PhysicalDamage);
                attribute.RemoveModifier(ModifierType.Round, _attributeModifier);
                
                yield return caster.UIHandDiceBar.UpdateDiceUIForRepatriate();
            }
        }
        
        public override string Desc => ConstructDesc(ToPercent(_prob), 
            ToAbsInt(_damageModify));

        /// <summary>
        /// other must be a BackToHand; its probability and damage change are shown against this
        /// one's.
        /// </summary>
        public override string CompareInfo<T>(T other, RensaNix.SyreTia.Ability.BaseAbility.CompareType type)
        {
            var temp = other as BackToHand;
            return ConstructDesc(ComparePercent(type, _prob, temp._prob),
                CompareAbsInt(type, _damageModify, temp._damageModify));
        }
    }
}
