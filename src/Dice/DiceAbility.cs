/*
 * Wraps a configured dice ability. The static Create methods look up the ability's data by id,
 * build an instance holding its type, parameters and attach count, and call Init. Init asks the
 * AbilityManager for a runtime BaseDiceAbility and feeds it the parameters. A DiceEntity later
 * clones a configured instance, calls Init on the clone to get its own runtime object, and binds
 * itself to it. The remaining methods format the attach count as localized text, either alone or
 * as a comparison between two instances.
 */
using System;
using I2.Loc;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Dice
{
    /// <summary>
    /// 骰子附加技能
    /// </summary>
    public class DiceAbility: ICloneable
    {
        /// <summary>
        /// Null until Init runs. Clone leaves it unset, so a clone needs Init before BindDiceEntity
        /// or any use of RuntimeAbility.
        /// </summary>
        private BaseDiceAbility _runtimeAbility;

        public enum AttachType
        {
            /// <summary>
            /// 临时附加
            /// </summary>
            Tmp,
            /// <summary>
            /// 骰子附加
            /// </summary>
            Equip
        }

        public DiceAbility.AttachType Attach;

        #region Constructors

        private DiceAbility()
        {
        }

        #endregion

        #region Auto Generate Properties

        public DiceAbilityType Type { get; set; }

        public BaseDiceAbility RuntimeAbility => this._runtimeAbility;

        /// <summary>
        /// 附加个数
        /// </summary>
        public ValueInt AttachNum { get; set; }


        /// <summary>
        /// 参数
        /// </summary>
        public float[] Parameters { get; set; }

        /// <summary>
        /// 技能ID 
        /// </summary>
        public int Id { get; private set; } 

        #endregion

        #region Auto Generate Methods
        /// <summary>
        /// 创造附加技能
        /// </summary>
        private static DiceAbility Create(AttachType attachType, int abilityId, DiceAbilityType type, float[] parameters, int attachNum)
        {
            // Copies the caller's array so later edits to it do not reach this ability. The
            // RangeInt overload below stores the array it is given as is.
            float[] temp = new float[parameters.Length];
            parameters.CopyTo(temp, 0);

            DiceAbility ability = new DiceAbility()
            {
                Attach = attachType,
                Type = type,
                Parameters = temp,
                AttachNum = new ValueInt(attachNum),
                Id = abilityId,
            };
            ability.Init();

            return ability;
        }
        /// <summary>
        /// 创造骰子技能
        /// </summary>
        private static DiceAbility Create(AttachType attachType, int abilityId, DiceAbilityType type, float[] parameters, RangeInt attachNum)
        {
            DiceAbility ability = new DiceAbility()
            {
                Attach = attachType,
                Type = type,
                Parameters = parameters,
                AttachNum = new ValueInt(attachNum.GetRandomValue(), attachNum.Start, attachNum.End),
                Id = abilityId,
            };
            ability.Init();
            return ability;
        }
        /// <summary>
        /// 创造骰子技能
        /// </summary>
        public static DiceAbility Create(AttachType attachType, int abilityId, float[] parameters, int attachNum = 0)
        {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();

            // Both the Id and the runtime ability type come from the data record; ExecutionId is
            // cast to DiceAbilityType to choose which runtime class AbilityManager builds.
            Data.Equip.DiceAbilityData data = dataManager.GetDiceAbilityData(abilityId);

            return DiceAbility.Create(attachType, data.Id, (DiceAbilityType)data.ExecutionId, parameters, attachNum);
        }
        /// <summary>
        /// 创造骰子技能
        /// </summary>
        public static DiceAbility Create(AttachType attachType, int abilityId, float[] parameters, RangeInt attachNum)
        {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();

            Data.Equip.DiceAbilityData data = dataManager.GetDiceAbilityData(abilityId);

            return DiceAbility.Create(attachType, data.Id, (DiceAbilityType)data.ExecutionId, parameters, attachNum);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Runs in order: create, then parse parameters, then parse effects. Each call replaces
            // any earlier runtime ability.
            _runtimeAbility = GameManagerEntry.GetManager<AbilityManager>().CreateDiceAbility(Type, Id);
            _runtimeAbility.ParseParameters(Parameters);
            _runtimeAbility.ParseEffects();
        }

        #endregion
        /// <summary>
        /// 绑定骰子
        /// </summary>
        public void BindDiceEntity(DiceEntity diceEntity)
        {
            _runtimeAbility.BindDiceEntity(diceEntity);
        }

        #region Implementation of ICloneable

        public object Clone()
        {
            // Copies the configured values but not the runtime ability. Parameters refers to the
            // same array as the source.
            DiceAbility clone = new DiceAbility();
            clone.Type = this.Type;
            clone.Id = this.Id;
            clone.Parameters = this.Parameters;
            clone.AttachNum = this.AttachNum;
            clone.Attach = this.Attach;
            return clone;
        }

        #endregion

        public string GetAttachNumDesc()
        {
            return String.Format(ScriptLocalization.CodeText_Ability.DiceAttachNum_Desc, this.AttachNum.Value);
        }

        public string GetAttachNumCompare(BaseAbility.CompareType type, DiceAbility diceAbility)
        {
            // This instance's count fills the first slot and the other ability's count fills the
            // second; the identity function passes the int through unchanged.
            string temp = CompareFormat(type, this.AttachNum.Value, diceAbility.AttachNum.Value, value => value);

            return String.Format(ScriptLocalization.CodeText_Ability.DiceAttachNum_Desc, temp);
        }

        protected string CompareFormat<T1,T2>(BaseAbility.CompareType type, T1 left, T1 right, Func<T1, T2> func)
        {
            // Only Unlock and Equip have a format; any other CompareType throws
            // ArgumentOutOfRangeException.
            switch (type)
            {
                case BaseAbility.CompareType.Unlock:
                    return String.Format(ScriptLocalization.CodeText_Ability.Ability_Recorded_Compare, func(left), func(right));
                case BaseAbility.CompareType.Equip:
                    return String.Format(ScriptLocalization.CodeText_Ability.Ability_Equip_Compare, func(left), func(right));
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

    } 
}
