using System;

namespace RensaNix.SyreTia.Data.Base
{
    /// <summary>
    /// A passive ability as an item holds it: the rolled parameters plus whether the passive is in
    /// effect. EquipmentEntity builds its passives from these, taking IsEffective over to each
    /// created ability.
    /// </summary>
    [Serializable]
    public class ArchivePassiveData : PassiveAbilityValueData
    {
        /// <summary>
        /// 是否生效
        /// </summary>
        public bool IsEffective;
    }
}
