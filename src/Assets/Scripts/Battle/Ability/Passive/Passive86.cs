/*
 * Stops the monster from being forced to act first: battle start clears the BattleManager's
 * AlwaysMonsterFirst flag, and battle end sets it to true.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive86 : BasePassiveAbility
    {
        private PassiveAbilityType _type = PassiveAbilityType.Passive86;
        public override PassiveAbilityType Type => _type;

        protected override void OnBattleStart()
        {
            BattleManager battleManager = GameManagerEntry.GetManager<BattleManager>();
            battleManager.AlwaysMonsterFirst = false;
        }

        protected override void OnBattleEnd()
        {
            BattleManager battleManager = GameManagerEntry.GetManager<BattleManager>();
            // This sets the flag to true rather than restoring whatever value it held before the
            // battle.
            battleManager.AlwaysMonsterFirst = true;
        }

        protected override string RuntimeDesc => ConstructSpecialDesc(GetOddEventDesc());
    }
}
