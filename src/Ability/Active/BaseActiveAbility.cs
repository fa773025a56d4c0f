/*
 * Defines the shared lifecycle and text building for an active ability owned by a role. Battle
 * code calls the Raise* methods at battle, turn and round boundaries. RaiseBattleStart,
 * RaiseTurnStart and RaiseTurnEnd switch CanUse through EnableUse, which calls the subclass's
 * CheckCanActivate so that _canActivate is recomputed and CanActivateEventListener is notified.
 * Subclasses read their tuning numbers from the array passed to ParseParameters and feed the
 * derived values to ConstructDescription or ConstructUpgradeDesc. Those methods format templates
 * from DataManager and wrap values in the AbilityManager highlight color. Name, icon, templates
 * and the pool manager are looked up lazily and then cached.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using UnityEngine;

namespace RensaNix.SyreTia.Ability.Active
{
    public abstract class BaseActiveAbility
    {
        public int CurrentLevel;
        public int MaxLevel;

        /// <summary>
        /// Type doubles as the data key: Id and every DataManager lookup here cast it to int.
        /// </summary>
        public abstract ActiveAbilityType Type { get; }

        /// <summary>
        /// Called from EnableUse after every CanUse change; overrides are expected to assign
        /// _canActivate and then call NotifyCanActivateEvent.
        /// </summary>
        protected abstract void CheckCanActivate(bool forceCheck = false);

        public abstract string NextLevelCompareDesc { get; }

        public abstract string CurrentLevelCompareDesc { get; }

        public int Id => (int)Type;

        string _desc;
        /// <summary>
        /// Loaded on first read and cached, so the highlight color baked in by DealDesc is the one
        /// in effect at that moment.
        /// </summary>
        string Desc
        {
            get
            {
                if (_desc == null)
                {
                    var activeAbilityData = GameManagerEntry.GetManager<DataManager>().GetActiveAbilityData((int)Type);
                    _desc = DealDesc(activeAbilityData.Description);
                }
                return _desc;
            }
        }

        string _upgradeDesc;
        string UpgradeDesc
        {
            get
            {
                if (_upgradeDesc == null)
                {
                    var activeAbilityData = GameManagerEntry.GetManager<DataManager>().GetActiveAbilityData((int)Type);
                    _upgradeDesc = DealDesc(activeAbilityData.UpgradeDesc);
                }
                return _upgradeDesc;
            }
        }

        /// <summary>
        /// The base version passes no arguments, so the template is formatted without values;
        /// subclasses override it to supply their numbers.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return ConstructDescription();
            }
        }

        public virtual string RuntimeDesc => Description;


        string _name;
        public string Name
        {
            get
            {
                // Uses IsNullOrEmpty, so an empty name from data triggers a fresh lookup on every
                // read.
                if (string.IsNullOrEmpty(_name))
                {
                    var dataManager = GameManagerEntry.GetManager<DataManager>();
                    _name = dataManager.GetActiveAbilityData((int)Type).Name;
                }
                return _name;
            }
        }

        Sprite _icon;
        public Sprite Icon
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed sprite as null, which
                // causes a reload.
                if (_icon == null)
                {
                    var dataManager = GameManagerEntry.GetManager<DataManager>();
                    _icon = dataManager.GetActiveAbilityData((int)Type).Icon;
                }
                return _icon;
            }
        }

        protected RoleEntity Owner;
        protected RoleEntity Enemy => Owner.Enemy;

        /// <summary>
        /// Whether a cast is allowed right now; recomputed by CheckCanActivate and cleared directly
        /// by RaiseOwnerDead.
        /// </summary>
        protected bool _canActivate;

        /// <summary>
        /// True from RaiseTurnStart until RaiseTurnEnd or RaiseBattleStart; it gates
        /// NotifyUsageEvent and feeds CheckCanActivate.
        /// </summary>
        protected bool CanUse;
        public float[] Parameters => _parameters;
        public bool CanActivate => _canActivate;

        PoolManager _instPoolManager;
        protected PoolManager _PoolManager
        {
            get
            {
                if (_instPoolManager == null)
                {
                    _instPoolManager = GameManagerEntry.GetManager<PoolManager>();
                }

                return _instPoolManager;
            }
        }

        int _index;
        public int Index
        {
            get => _index;
            set => _index = value;
        }

        public void SetOwner(RoleEntity role)
        {
            Owner = role;
        }

        private float[] _parameters;
        /// <summary>
        /// Stores the caller's array as is; overrides call this first so that CheckParameters sees
        /// the new array.
        /// </summary>
        public virtual void ParseParameters(float[] parameters)
        {
            _parameters = parameters;
        }

        protected void EnableUse(bool enable)
        {
            CanUse = enable;
            CheckCanActivate();
        }

        /// <summary>
        /// Only logs and never throws, so an override still indexes the array afterwards. For
        /// example, CheckParameters(4) with three values logs both messages, and then parameters[3]
        /// throws IndexOutOfRangeException.
        /// </summary>
        protected void CheckParameters(int num)
        {
            if (_parameters == null || _parameters.Length != num)
            {
                Debug.LogError($"Active Ability({(int)Type}) parse error");
                if (_parameters != null)
                {
                    Debug.LogError($"Request {num} parameters, But you give {_parameters.Length} parameters");
                }
            }
        }

        public virtual void Cast(RoleEntity receiver)
        {
            
        }

        protected virtual IEnumerator CastCoroutine()
        {
            yield break;
        }

        public void RaiseBattleStart()
        {
            // Because EnableUse calls CheckCanActivate, which overrides use to read Owner,
            // SetOwner must run before any Raise* call. The check also runs before OnBattleStart
            // subscribes its listeners.
            EnableUse(false);
            OnBattleStart();
        }
        protected virtual void OnBattleStart()
        {
        }

        public virtual void OnBattleEnd()
        {
        }

        public virtual void OnRoundStart(int round)
        {
        }

        public virtual IEnumerator OnRoundEnd()
        {
            yield break;
        }

        /// <summary>
        /// The caller must iterate this enumerator; otherwise the subclass's OnTurnStart never
        /// runs. Use is enabled and rechecked before that coroutine starts.
        /// </summary>
        public IEnumerator RaiseTurnStart()
        {
            EnableUse(true);
            yield return OnTurnStart();
        }

        protected virtual IEnumerator OnTurnStart()
        {
            yield break;
        }

        public void RaiseTurnEnd()
        {
            // Clearing CanUse first means any override that requires CanUse reports false before
            // OnTurnEnd runs.
            EnableUse(false);
            OnTurnEnd();
        }

        protected virtual void OnTurnEnd()
        {
        }

        public IEnumerator RaiseRoundEndClear()
        {
            yield return OnRoundEndClear();
        }

        protected virtual IEnumerator OnRoundEndClear()
        {
            yield break;
        }

        public void RaiseBeforePlayCard(DiceEntity diceEntity)
        {
            BeforePlayCard(diceEntity);
        }
        protected virtual void BeforePlayCard(DiceEntity diceEntity)
        {
        }

        public EventHandler<BaseActiveAbility> CanActivateEventListener;

        protected void NotifyCanActivateEvent()
        {
            CanActivateEventListener?.Invoke(this, this);
        }


        public EventHandler<BaseActiveAbility> UsageEventListener;

        protected void NotifyUsageEvent()
        {
            // Usage notifications raised outside the owner's turn are dropped.
            if (!CanUse)
            {
                return;
            }
            UsageEventListener?.Invoke(this, this);
        }

        public void RaiseOwnerDead()
        {
            // Sets the flag directly without calling CheckCanActivate, so a later recheck (for
            // example from EnableUse) can turn it back on.
            _canActivate = false;
            NotifyCanActivateEvent();
        }

        public void Upgrade()
        {
            // Upgrading at MaxLevel does nothing.
            if (!CanUpgrade())
            {
                return;
            }
            ++CurrentLevel;
            OnUpgrade();
        }
        protected virtual void OnUpgrade()
        {
            
        }

        public void Degrade()
        {
            // Has no lower bound, so repeated calls can push CurrentLevel to 0 or below.
            --CurrentLevel;
            OnDegrade();
        }

        protected virtual void OnDegrade()
        {
        }

        /// <summary>
        /// Example: CurrentLevel 2 and MaxLevel 5 produce a level line with 2 and 5 each wrapped in
        /// &lt;color=#RRGGBBAA&gt;, followed by Desc formatted with each parameter wrapped the same
        /// way. If the template uses an index beyond the argument count, string.Format throws
        /// FormatException.
        /// </summary>
        protected string ConstructDescription(params object[] parameters)
        {
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var color = ColorUtility.ToHtmlStringRGBA(abilityManager.HighlightColor);
            var descBuilder = new StringBuilder();
            var levelDesc = string.Format(I2.Loc.ScriptLocalization.CodeText_BattleTips.ActiveAbility_LeveDesc, $"<color=#{color}>{CurrentLevel}</color>", $"<color=#{color}>{MaxLevel}</color>");
            descBuilder.AppendLine(levelDesc);
            if (parameters.Length > 0)
            {
                parameters = parameters.Select(parameter => $"<color=#{color}>{parameter}</color>").ToArray();
            }
            descBuilder.AppendLine(string.Format(Desc,parameters));
            return descBuilder.ToString();
        }

        /// <summary>
        /// highlights must have at least as many entries as parameters, or highlights[index]
        /// throws. Values that are not highlighted keep their original object form.
        /// </summary>
        protected string ConstructDescHighlight(bool[] highlights, params object[] parameters)
        {
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var color = ColorUtility.ToHtmlStringRGBA(abilityManager.HighlightColor);
            var descBuilder = new StringBuilder();
            var levelDesc = string.Format(I2.Loc.ScriptLocalization.CodeText_BattleTips.ActiveAbility_LeveDesc, $"<color=#{color}>{CurrentLevel}</color>", $"<color=#{color}>{MaxLevel}</color>");
            descBuilder.AppendLine(levelDesc);
            if (parameters.Length > 0)
            {
                parameters = parameters.Select((parameter, index) =>
                {
                    if (highlights[index])
                    {
                        return $"<color=#{color}>{parameter}</color>";
                    }
                    return parameter;
                }).ToArray();
            }
            descBuilder.AppendLine(string.Format(Desc, parameters));
            return descBuilder.ToString();
        }

        /// <summary>
        /// Builds the upgrade text from the UpgradeDesc template only, with no level line.
        /// </summary>
        protected string ConstructUpgradeDesc(bool[] highlights, params object[] parameters)
        {
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var color = ColorUtility.ToHtmlStringRGBA(abilityManager.HighlightColor);
            if (parameters.Length > 0)
            {
                parameters = parameters.Select((parameter, index) =>
                {
                    if (highlights[index])
                    {
                        return $"<color=#{color}>{parameter}</color>";
                    }
                    return parameter;
                }).ToArray();
            }
            return string.Format(UpgradeDesc, parameters);
        }

        private string DealDesc(string desc)
        {
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var color = ColorUtility.ToHtmlStringRGBA(abilityManager.HighlightColor);
            // Every '%' in the template is wrapped, so "{0}%" becomes "{0}<color=#...>%</color>".
            return desc.Replace("%", $"<color=#{color}>%</color>");
        }

        /// <summary>
        /// Callers pass the new value first and the old one second; for example, "30%" and "20%"
        /// give "30%(20%)".
        /// </summary>
        protected string GetCompareValue(object left, object right)
        {
            return $"{left}({right})";
        }

        protected string ToPercent(float value)
        {
            return ProbabilityUtility.FloatToPercent(value);
        }

        protected string ToAbsPercent(float value)
        {
            // The absolute value is taken first, so a negative factor such as -0.2 is shown as a
            // positive percent.
            return ToPercent(value.ToAbs());
        }

        public bool CanUpgrade()
        {
            return CurrentLevel < MaxLevel;
        }

        /// <summary>
        /// Creates a new, ownerless ability from class level data, set to StartLevel and MaxLevel
        /// with its parameters parsed. Members that dereference Owner cannot be used on it.
        /// </summary>
        public static BaseActiveAbility GetSpecificDescriptions(ClassData.LevelValueData levelValueData)
        {
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var ability = abilityManager.CreateActiveAbility((ActiveAbilityType)levelValueData.Id);
            ability.CurrentLevel = levelValueData.StartLevel;
            ability.MaxLevel = levelValueData.MaxLevel;
            ability.ParseParameters(levelValueData.Parameters);
            return ability;
        }
    }
}
