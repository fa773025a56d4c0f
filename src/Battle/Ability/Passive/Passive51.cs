/*
 * Raises the selected target's dice supplier play-card limit by a configured amount for the length
 * of a battle. It also shows that amount on the number tip.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Role;

    public class Passive51 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private int _maxToss;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive51;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            // The float is cast to int first and then to the AbilityTarget enum.
            _target = (AbilityTarget)(int)parameters[0];
            _maxToss = (int)parameters[1];
        }

        protected override void OnBattleStart()
        {
            PlayPersistAnimation();
            UITipsPassiveAbility.SetNumTips(_maxToss);
            UITipsPassiveAbility.ShowNumTips();
            GetAbilityTarget(_target).DiceSupplier.AddMaxPlayCardLimit(_maxToss);
        }

        protected override void OnBattleEnd()
        {
            // Removes the same amount that OnBattleStart added, so _target and _maxToss must stay
            // unchanged in between for the limit to return to where it was.
            GetAbilityTarget(_target).DiceSupplier.RemoveMaxPlayCardLimit(_maxToss);
        }

        public override string Description => ConstructDesc(_maxToss);
    }
}
