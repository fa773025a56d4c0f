using System;
using RensaNix.SyreTia.Attributes;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    [CreateAssetMenu(menuName = "Container/Active Ability")]
    public class ActiveAbilityDataContainer : BaseDataContainer<ActiveAbilityData>
    {

    }

    /// <summary>
    /// One row of the active ability table. Id is the ActiveAbilityType number of the ability
    /// class that runs it, so BaseActiveAbility finds its row by (int)Type.
    /// </summary>
    [Serializable]
    public class ActiveAbilityData
    {
        [LinkActiveAbility]
        public int Id;

        public Sprite Icon;

        public string Name;

        /// <summary>
        /// Description template; the ability fills in its values, and every "%" in it is coloured
        /// with the highlight colour.
        /// </summary>
        [ShowLocalization]
        public I2.Loc.LocalizedString Description;

        /// <summary>
        /// Template of the upgrade text, filled with the ability's values like Description but
        /// shown without the level line.
        /// </summary>
        [ShowLocalization]
        public I2.Loc.LocalizedString UpgradeDesc;
    }
}
