/*
 * Buff that raises every active ability of its owner by a parsed number of levels on Init and
 * lowers them by the same number on Destroy. Its add description lists each ability's next-level
 * comparison text, and its removal description lists the current-level text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RensaNix.SyreTia.Ability.Active;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    public class BuffUpgradeActiveAbility: BaseBuffEntity
    {
        private int _upgradeCount = 0;

        #region Properties

        public override BuffVariety Variety => BuffVariety.UpgradeActiveAbility;

        #endregion

        #region Override Methods

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            this.CheckParameters(1);
            this._upgradeCount = (int)parameters[0];
        }

        public override void Init()
        {
            // Each pass upgrades every ability once, so a count of 2 calls Upgrade twice per
            // ability; Destroy mirrors this with Degrade.
            for (int i = 0; i < _upgradeCount; i++)
            {
                Owner.ActiveAbilities.ForEach(ability => ability.Upgrade());
            }
        }

        public override void Destroy()
        {
            for (int i = 0; i < _upgradeCount; i++)
            {
                Owner.ActiveAbilities.ForEach(ability => ability.Degrade());
            }
        }

        public override bool IsReachMaxAmount(List<BaseBuffEntity> entities)
        {
            // Ignores the list and checks only the first active ability, so the owner needs at
            // least one. Once that ability cannot upgrade, the buff counts as maxed.
            return !Owner.ActiveAbilities[0].CanUpgrade();
        }

        #endregion

        public override string Description => ConstructNextLevelDesc();

        public override string RemoveDesc => ConstructCurrentLevelDesc();

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            // The summed count is passed as a plain int, unlike the signed form the point buffs
            // use.
            int sum = entities.Cast<BuffUpgradeActiveAbility>().Sum(buff => buff._upgradeCount);
            return ConstructDescription(sum);
        }

        private string ConstructNextLevelDesc()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ConstructDescription(_upgradeCount));

            foreach (BaseActiveAbility activeAbility in Owner.ActiveAbilities)
            {
                sb.AppendLine(activeAbility.NextLevelCompareDesc);
            }

            return sb.ToString();
        }

        private string ConstructCurrentLevelDesc()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ConstructDescription(_upgradeCount));

            foreach (BaseActiveAbility activeAbility in Owner.ActiveAbilities)
            {
                sb.AppendLine(activeAbility.CurrentLevelCompareDesc);
            }

            return sb.ToString();
        }
    }
}
