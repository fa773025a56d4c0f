/*
 * Shared lifecycle for passive abilities attached to a role. A static factory builds an instance
 * from data, copies its parameters and loads its effect data. The holder then binds a role, UI
 * tips and listeners, and the battle system drives the ability through its Raise methods. Two
 * flags decide what runs: IsEffective, changed by Equip, Unequip, Activate and Deactivate, and
 * IsInBattle, set by RaiseBattleStart and RaiseBattleEnd. The in-battle activation hooks fire once
 * both flags hold, whichever becomes true last, and most Raise methods also skip their hooks once
 * the owner is dead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Ability.Passive;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 骰子效果基类
    /// </summary>
    public abstract class BasePassiveAbility : BaseAbility
    {
        /// <summary>
        /// 效果状态
        /// </summary>
        public bool IsEffective { get; set; }
        
        /// <summary>
        /// 效果类型
        /// </summary>
        public abstract PassiveAbilityType Type { get; }
        
        /// <summary>
        /// 效果索引
        /// </summary>
        public int Index { get; set; } = -1;

        /// <summary>
        /// 能力的评估值只会由同个卡尝试赋值
        /// </summary>
        public AbilityEvaluation Evaluation = new AbilityEvaluation();

        /// <summary>
        /// 参数
        /// </summary>
        public float[] Parameters => _parameters;

        /// <summary>
        /// 在本回合能力是否可以执行
        /// </summary>
        public bool Usable { get; private set; } = true;
        
        /// <summary>
        /// 效果类型
        /// </summary>
        public enum PassiveAbilityAttachType
        {
            /// <summary>
            /// Stored in AttachType and passed to the ability manager by Create; nothing in this
            /// class branches on it.
            /// </summary>
            Attach,
            Equip,
        }

        /// <summary>
        /// 挂载方式
        /// </summary>
        public PassiveAbilityAttachType AttachType;

        /// <summary>
        /// 是否处在战斗中
        /// </summary>
        protected bool IsInBattle;

        /// <summary>
        /// 参数
        /// </summary>
        private float[] _parameters;

        /// <summary>
        /// 作用所有者
        /// </summary>
        protected RoleEntity Owner;

        /// <summary>
        /// 敌方
        /// </summary>
        protected RoleEntity Enemy => Owner.Enemy;

        /// <summary>
        /// Set by Equip before OnEquip runs, so overrides can read it; SetRole does not touch it,
        /// and listener code reaches role state through Owner.RoleState instead.
        /// </summary>
        protected RoleState _roleState;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name => _PassiveAbilityData.Name;

        /// <summary>
        /// 表现图标
        /// </summary>
        public UITipsPassiveAbility UITipsPassiveAbility;

        /// <summary>
        /// 内部数据
        /// </summary>
        protected PassiveAbilityData _PassiveAbilityData
        {
            get
            {
                // Loaded lazily by Id from the data manager and kept afterwards; a null lookup
                // result is not cached, so the lookup repeats on the next read.
                if (_passiveAbilityDataCache == null)
                    _passiveAbilityDataCache = GameManagerEntry.GetManager<DataManager>()
                        .GetPassiveAbilityData(Id);
                return _passiveAbilityDataCache;
            }
        }

        /// <summary>
        /// 默认描述
        /// </summary>
        protected string DefaultDesc
        {
            get
            {
                // Built on first read and cached, so later vocabulary or data changes do not
                // rebuild it.
                if (_defaultDesc == null)
                {
                    var builder = new StringBuilder();
                    var simplePhrases = GetSimplePhrases();
                    // With vocabulary phrases A and B the header becomes "<b>A,B</b>" plus a line
                    // break, followed by the data description; with no phrases only the
                    // description is used.
                    if (simplePhrases.Count > 0)
                    {
                        builder.Append("<b>");
                        for (int i = 0; i < simplePhrases.Count; i++)
                        {
                            if (i != simplePhrases.Count - 1)
                            {
                                builder.Append(simplePhrases[i] + ",");
                            }
                            else
                            {
                                builder.Append(simplePhrases[i]);
                            }
                        }

                        builder.AppendLine("</b>");
                    }

                    // _defaultDesc briefly holds the raw data text and is then overwritten with
                    // the whole builder result, so the cached value includes the header.
                    _defaultDesc = (string) _PassiveAbilityData.Description;
                    builder.Append(_defaultDesc);

                    _defaultDesc = builder.ToString();
                }

                return _defaultDesc;
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public virtual string Description => ConstructDesc();

        /// <summary>
        /// 运行时描述，这会随状态变化而变化
        /// </summary>
        protected virtual string RuntimeDesc => Description;

        /// <summary>
        /// 获取完整的词条描述
        /// </summary>
        /// <returns></returns>
        public List<string> GetFullPhrases()
        {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var vocabularyCache = dataManager.VocabularyCache;
            return _PassiveAbilityData.Vocabularies.Select(vocabulary => vocabularyCache[vocabulary].GetFullDescription())
                .ToList();
        }

        /// <summary>
        /// 获取简略的词条描述
        /// </summary>
        /// <returns></returns>
        private List<string> GetSimplePhrases()
        {
            // Same lookup as GetFullPhrases, but it keeps only each entry's short phrase, which
            // feeds the bold header in DefaultDesc.
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var vocabularyCache = dataManager.VocabularyCache;
            return _PassiveAbilityData.Vocabularies.Select(vocabulary => vocabularyCache[vocabulary].Phrase.ToString())
                .ToList();
        }

        /// <summary>
        /// Puts the runtime description first and then one full description per vocabulary entry,
        /// so an ability with two vocabularies yields three strings.
        /// </summary>
        public string[] GetFullDescriptions()
        {
            var fullPhrases = GetFullPhrases();
            fullPhrases.Insert(0, RuntimeDesc);
            return fullPhrases.ToArray();
        }

        /// <summary>
        /// 图标
        /// </summary>
        public Sprite Icon => _PassiveAbilityData.Icon;

        /// <summary>
        /// 装配
        /// </summary>
        public void Equip(RoleState roleState)
        {
            // Role state is stored before OnEquip so the hook can use it; an ability already
            // flagged effective is activated again, so OnActivate (and OnActivateInBattle during
            // battle) run for the new holder.
            _roleState = roleState;
            OnEquip();
            if (IsEffective)
                Activate();
        }

        protected virtual void OnEquip()
        {
        }

        /// <summary>
        /// 脱卸
        /// </summary>
        public void Unequip()
        {
            // Only an effective ability is deactivated, so deactivation hooks never run for one
            // that was never active; OnUnequip runs in every case, after them.
            if (IsEffective)
            {
                IsEffective = false;
                Deactivate();
            }

            OnUnequip();
        }

        protected virtual void OnUnequip()
        {
        }

        /// <summary>
        /// 激活
        /// </summary>
        public void Activate()
        {
            // The flag is set before the hooks so overrides see the ability as effective; calling
            // this on an already effective ability runs the hooks again.
            IsEffective = true;
            OnActivate();
            // Outside battle the in-battle hook is deferred, and RaiseBattleStart calls
            // OnActivateInBattle for effective abilities when battle begins.
            if (IsInBattle)
            {
                OnActivateInBattle();
            }
        }

        /// <summary>
        /// 激活（非战斗状态）
        /// </summary>
        protected virtual void OnActivate()
        {
        }

        protected virtual void OnActivateInBattle()
        {
        }

        /// <summary>
        /// 取消激活
        /// </summary>
        public void Deactivate()
        {
            IsEffective = false;
            OnDeactivate();
            // Mirrors Activate: outside battle the in-battle teardown is left to RaiseBattleEnd,
            // which calls it only while the ability is still effective, so in-battle setup and
            // teardown stay paired.
            if (IsInBattle)
            {
                OnDeactivateInBattle();
            }
        }

        /// <summary>
        /// 取消激活（非战斗状态）
        /// </summary>
        protected virtual void OnDeactivate()
        {
        }

        protected virtual void OnDeactivateInBattle()
        {
        }

        /// <summary>
        /// 装备状态改变
        /// </summary>
        public void ToggleActivate()
        {
            if (IsEffective)
                Deactivate();
            else
                Activate();
        }

        /// <summary>
        /// 需要监听的属性
        /// </summary>
        protected virtual AttributeName[] FocusedAttributes { get; } = Array.Empty<AttributeName>();

        /// <summary>
        /// 解析参数
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void ParseParameters(float[] parameters)
        {
            // Stores the array as given; subclasses call this base first, then validate the count
            // with CheckParameters and read their own fields from it.
            _parameters = parameters;
        }

        /// <summary>
        /// 绑定角色
        /// </summary>
        /// <param name="roleEntity"></param>
        public void SetRole(RoleEntity roleEntity)
        {
            Owner = roleEntity;
        }

        /// <summary>
        /// 绑定UI
        /// </summary>
        /// <param name="uiTipsPassiveAbility"></param>
        public void BindUI(UITipsPassiveAbility uiTipsPassiveAbility)
        {
            UITipsPassiveAbility = uiTipsPassiveAbility;
        }

        /// <summary>
        /// 绑定属性监听
        /// </summary>
        public void BindAttributeListener()
        {
            // Subscribes RaiseAttributeChange on each attribute in FocusedAttributes, which is
            // empty by default; Owner must be bound with SetRole first. UnbindAttributeListener
            // removes the handler using the same list, so FocusedAttributes has to return the same
            // names for both calls.
            foreach (var attributeName in FocusedAttributes)
            {
                Owner.RoleState
                    .GetAttribute(attributeName)
                    .AddListener(RaiseAttributeChange, true);
            }
        }

        /// <summary>
        /// 解除属性监听
        /// </summary>
        public void UnbindAttributeListener()
        {
            foreach (var attributeName in FocusedAttributes)
            {
                Owner.RoleState
                    .GetAttribute(attributeName)
                    .RemoveListener(RaiseAttributeChange);
            }
        }

        /// <summary>
        /// 绑定骰子监听
        /// </summary>
        public virtual void BindDiceListener()
        {
        }

        /// <summary>
        /// 解除骰子监听
        /// </summary>
        public virtual void UnbindDiceListener()
        {
        }

        /// <summary>
        /// 可否执行效果
        /// </summary>
        private bool IsRaisable => IsEffective && !Owner.IsDead();

        /// <summary>
        /// 触发骰子生成
        /// </summary>
        public void RaiseDiceCreate(DiceEntity diceEntity)
        {
            // Like most Raise methods, the hook is skipped when the ability is not effective or
            // the owner is dead; RaiseDead and RaiseSwitchMonster check only IsEffective, and the
            // battle start and end methods check neither the owner nor IsRaisable.
            if (IsRaisable)
                OnDiceCreate(diceEntity);
        }

        protected virtual void OnDiceCreate(DiceEntity diceEntity)
        {
        }

        /// <summary>
        /// 触发回合开始
        /// </summary>
        public void RaiseRoundStart()
        {
            if (IsRaisable)
                OnRoundStart();
        }

        protected virtual void OnRoundStart()
        {
        }

        /// <summary>
        /// 触发回合结束
        /// </summary>
        public IEnumerator RaiseRoundEnd()
        {
            // Coroutine wrapper: yielding the override's enumerator makes the running coroutine
            // wait for it to finish, and when not raisable the wrapper ends at once.
            if (IsRaisable)
                yield return OnRoundEnd();
        }

        protected virtual IEnumerator OnRoundEnd()
        {
            yield break;
        }

        /// <summary>
        /// A separate round-end hook for undoing per-round state; DamageImmunityDiffLess uses it to
        /// lift the HP lock it set during the round.
        /// </summary>
        public IEnumerator RaiseRoundEndClear()
        {
            if (IsRaisable)
                yield return OnRoundEndClear();
        }

        protected virtual IEnumerator OnRoundEndClear()
        {
            yield break;
        }

        /// <summary>
        /// 触发回合刻度（用于需要每回合计数的技能）
        /// </summary>
        public void RaiseTickRound()
        {
            if (IsRaisable)
                OnTickRound();
        }
        
        protected virtual void OnTickRound()
        {
        }

        /// <summary>
        /// 触发战斗开始
        /// </summary>
        public void RaiseBattleStart()
        {
            // IsInBattle is set first so any Activate during the battle also fires the in-battle
            // hook; UITipsPassiveAbility must already be bound through BindUI because it is
            // dereferenced here.
            IsInBattle = true;
            // Number tips are hidden before InitOnBattleStart, so subclasses that show a number,
            // such as DamageBack and DamageImmunityDiffLess, turn them back on there.
            UITipsPassiveAbility.ShowNumTips(false);
            UITipsPassiveAbility.RefreshPassiveUI();
            // InitOnBattleStart runs even for ineffective abilities, while OnBattleStart and
            // OnActivateInBattle run only for effective ones, keeping UI setup apart from effect
            // setup.
            InitOnBattleStart();
            if (IsEffective)
            {
                OnBattleStart();
                OnActivateInBattle();
            }
        }

        /// <summary>
        /// 战斗开始即可初始化
        /// </summary>
        protected virtual void InitOnBattleStart()
        {
        }

        /// <summary>
        /// 该效果将在战斗开始第一时间告知效果持有者
        /// </summary>
        protected virtual void OnBattleStart()
        {
        }

        /// <summary>
        /// 触发战斗结束
        /// </summary>
        public void RaiseBattleEnd()
        {
            // This does not check IsRaisable, so an effective ability whose owner has died still
            // gets OnBattleEnd and its in-battle teardown.
            IsInBattle = false;
            if (IsEffective)
            {
                OnBattleEnd();
                OnDeactivateInBattle();
            }
        }

        /// <summary>
        /// 该效果将在战斗结束第一时间告知效果持有者
        /// </summary>
        protected virtual void OnBattleEnd()
        {
        }
        
        /// <summary>
        /// 触发回合开始
        /// </summary>
        public void RaiseTurnStart()
        {
            if (IsRaisable)
                OnTurnStart();
        }

        protected virtual void OnTurnStart()
        {
        }
        
        public IEnumerator RaiseTurnEnd()
        {
            if (IsRaisable)
                yield return OnTurnEnd();
        }

        protected virtual IEnumerator OnTurnEnd()
        {
            yield break;
        }

        /// <summary>
        /// 触发骰子掷出
        /// </summary>
        /// <param name="diceEntity"></param>
        public void RaiseDiceToss(DiceEntity diceEntity)
        {
            if (IsRaisable)
                OnDiceToss(diceEntity);
        }

        protected virtual void OnDiceToss(DiceEntity diceEntity)
        {
        }

        /// <summary>
        /// 触发效果 在比较点数后
        /// </summary>
        public IEnumerator RaiseAfterComparePoint()
        {
            // Logs the Id on every call, even when the hook is skipped.
            Debug.Log("RaiseAfterComparePoint:" + Id);
            if (IsRaisable)
                yield return AfterComparePoint();
        }

        protected virtual IEnumerator AfterComparePoint()
        {
            yield break;
        }

        /// <summary>
        /// 触发效果 在比较点数前
        /// </summary>
        public IEnumerator RaiseBeforeComparePoint()
        {
            Debug.Log("RaiseBeforeComparePoint:" + Id);
            if (IsRaisable)
                yield return BeforeComparePoint();
        }

        protected virtual IEnumerator BeforeComparePoint()
        {
            yield break;
        }

        /// <summary>
        /// 触发属性变更
        /// </summary>
        /// <param name="args"></param>
        protected void RaiseAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            if (IsRaisable)
                HandleAttributeChange(sender, args);
        }

        protected virtual void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
        }

        /// <summary>
        /// 检查参数数量
        /// </summary>
        /// <param name="num"></param>
        protected void CheckParameters(int num)
        {
            // Only logs errors and lets execution continue. For example, CheckParameters(3) with
            // two values logs both messages, and with a null array it logs only the first; Type is
            // logged as its integer value.
            if (_parameters == null || _parameters.Length != num)
            {
                Debug.LogError(string.Format("Passive Ability({0}) parse error", (int) Type));
                if (_parameters != null)
                {
                    Debug.LogError(string.Format("Request {0} parameters, But you give {1} parameters", num,
                        _parameters.Length));
                }
            }
        }

        /// <summary>
        /// 检查参数数量
        /// </summary>
        /// <param name="num"></param>
        protected void CheckParametersRatherThan(int num)
        {
            // Accepts any length of at least num: CheckParametersRatherThan(2) passes with 2 or 5
            // values and logs an error for 1.
            if (_parameters == null || _parameters.Length < num)
            {
                Debug.LogError(string.Format("Passive Ability({0}) parse error", (int) Type));
                if (_parameters != null)
                {
                    Debug.LogError(string.Format("Request > {0} parameters, But you give {1} parameters", num,
                        _parameters.Length));
                }
            }
        }

        /// <summary>
        /// Backing fields for the lazy _PassiveAbilityData and DefaultDesc properties; both are
        /// filled on first read and never reset in this class.
        /// </summary>
        private PassiveAbilityData _passiveAbilityDataCache;
        private string _defaultDesc;
        
        protected string ConstructDesc(params object[] parameters)
        {
            // Formats the cached DefaultDesc; subclasses pass their numeric parameters so each
            // lands in a {0}, {1} placeholder.
            return ConstructSpecialDesc(DefaultDesc, parameters);
        }

        protected string ConstructSpecialDesc(string desc, params object[] parameters)
        {
            // Each value is wrapped in a color tag using the ability manager's highlight color as
            // RGBA hex, so 3 becomes "<color=#RRGGBBAA>3</color>"; with no values the text only
            // goes through DealDescription and string.Format.
            if (parameters.Length > 0)
            {
                var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
                var color = ColorUtility.ToHtmlStringRGBA(abilityManager.HighlightColor);
                parameters = parameters.Select(parameter => $"<color=#{color}>{parameter}</color>")
                    .Cast<object>()
                    .ToArray();
            }

            // DealDescription is applied to the template before formatting, so it works on the
            // placeholders, not on the highlighted values.
            var middleDesc = DealDescription(desc);
            return string.Format(middleDesc, parameters);
        }

        public string GetOddEventDesc()
        {
            return GetOddEventDesc(DefaultDesc);
        }

        public string GetDefaultDescription()
        {
            return DealDescription(DefaultDesc);
        }

        public void RaiseTakeDiceBattleAttack()
        {
            if (IsRaisable)
                OnTakeDiceBattleAttack();
        }

        protected virtual void OnTakeDiceBattleAttack()
        {
        }

        public IEnumerator RaiseTakeDiceBattleEffect()
        {
            if (IsRaisable)
                yield return OnTakeDiceBattleEffect();
        }

        public IEnumerator RaiseDead()
        {
            // Checks only IsEffective, so death handling still runs although IsRaisable would
            // reject a dead owner.
            if(IsEffective)
                yield return OnDead();
        }

        protected virtual IEnumerator OnDead()
        {
            yield break;
        }
        
        public IEnumerator RaiseSwitchMonster()
        {
            if(IsEffective)
                yield return OnSwitchMonster();
        }

        public virtual IEnumerator OnSwitchMonster()
        {
            yield break;
        }

        protected virtual IEnumerator OnTakeDiceBattleEffect()
        {
            yield break;
        }

        public IEnumerator RaiseTakePhysicalEffect(int effect)
        {
            if (IsRaisable)
                yield return OnTakePhysicalEffect(effect);
        }


        protected virtual IEnumerator OnTakePhysicalEffect(int effect)
        {
            yield break;
        }

        public void RaiseDeckRecycleCard(DiceEntity diceEntity)
        {
            if (IsRaisable)
                OnDeckRecycleCard(diceEntity);
        }
        
        protected virtual void OnDeckRecycleCard(DiceEntity diceEntity)
        {
        }

        public void RaiseDealCrit()
        {
            if (IsRaisable)
                OnDealCrit();
        }

        protected virtual void OnDealCrit()
        {
        }

        /// <summary>
        /// Passed by reference so OnTakeFatigue overrides can change the fatigue damage the caller
        /// then applies; when not raisable the value is left as it was.
        /// </summary>
        public void RaiseTakeFatigue(ref int fatigueDamage)
        {
            if (IsRaisable) 
                OnTakeFatigue(ref fatigueDamage);
        }

        protected virtual void OnTakeFatigue(ref int fatigueDamage)
        {
        }

        /// <summary>
        /// 设置被动能力可用性
        /// 可用性目前仅用于连锁能力
        /// </summary>
        /// <param name="usable"></param>
        public void SetUsable(bool usable)
        {
            // Usable is only stored and shown; nothing in this class checks it before raising
            // hooks. The UI refresh requires BindUI to have been called.
            Usable = usable;
            UITipsPassiveAbility.RefreshPassiveUI();
        }

        /// <summary>
        /// 仅生成实例
        /// </summary>
        /// <param name="data"></param>
        /// <param name="parameters"></param>
        /// <param name="attachType"></param>
        /// <returns></returns>
        public static BasePassiveAbility Create(PassiveAbilityValueData data, float[] parameters,
            PassiveAbilityAttachType attachType)
        {
            // The ability manager picks the concrete subclass from the data's ExecutionId cast to
            // PassiveAbilityType. Parameters are copied into a new array so later changes to the
            // caller's array do not reach the ability, and ParseParameters runs before
            // ParseEffects. Owner, UI and role state are still unset on return, so callers bind
            // them afterwards.
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var passiveAbilityData = dataManager.GetPassiveAbilityData(data.Id);
            var result = abilityManager.CreatePassiveAbility(passiveAbilityData.Id,
                (PassiveAbilityType) passiveAbilityData.ExecutionId, attachType);
            var copyParameters = new List<float>(parameters).ToArray();
            result.ParseParameters(copyParameters);
            result.ParseEffects();
            return result;
        }

        /// <summary>
        /// Returns the UI coroutine so callers can yield it after their effect, as
        /// DamageImmunityDiffLess does, or ignore it and let the animation run alongside.
        /// </summary>
        protected Coroutine PlayCastAnimation()
        {
            return UITipsPassiveAbility.PlayAnimation(AnimationNames.UIPassiveAbility.Cast);
        }
        
        protected void PlayPersistAnimation()
        {
            UITipsPassiveAbility.PlayAnimationImmediate(AnimationNames.UIPassiveAbility.Persist);
        }

        protected void PlayIdleAnimation()
        {
            UITipsPassiveAbility.PlayAnimationImmediate(AnimationNames.UIPassiveAbility.Idle);
        }

        public void EvaluateWin()
        {
            if (IsRaisable)
                OnEvaluateWin();
        }

        protected virtual void OnEvaluateWin()
        {
        }

        public void EvaluateFail()
        {
            if (IsRaisable)
                OnEvaluateFail();
        }

        protected virtual void OnEvaluateFail()
        {
        }

        /// <summary>
        /// 生成对比的描述，用于UI构建的时候具现化能力描述
        /// </summary>
        /// <param name="other"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            // The default ignores other and type; subclasses cast other to their own type, so it
            // must be the same concrete ability.
            return ConstructDesc();
        }

        /// <summary>
        /// Loads effect data by this ability's Id and checks it with the "Passive" tag; Create
        /// calls this right after ParseParameters.
        /// </summary>
        public void ParseEffects()
        {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var abilityData = dataManager.GetPassiveAbilityData(Id);
            _effectData = abilityData.EffectData;
            CheckEffects(_effectData, "Passive");
        }

        /// <summary>
        /// Resolves where effect visuals attach: Caster is this ability's UI tip, Owner and Enemy
        /// use the roles' form roots, and DynamicTarget returns the passed transform; any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        protected override Transform GetEffectTarget(EffectTarget target, Transform dynamicTarget)
        {
            switch (target)
            {
                case EffectTarget.Caster:
                    return UITipsPassiveAbility.EffectRoot;
                case EffectTarget.Owner:
                    return Owner.UIForm.EffectRoot;
                case EffectTarget.Enemy:
                    return Owner.Enemy.UIForm.EffectRoot;
                case EffectTarget.DynamicTarget:
                    return dynamicTarget;
                case EffectTarget.OwnerTotalPoint:
                    return Owner.UIForm.TextTotalPoint.Root;
                case EffectTarget.EnemyTotalPoint:
                    return Owner.Enemy.UIForm.TextTotalPoint.Root;
                case EffectTarget.OwnerDeck:
                    return Owner.UIForm.UITipsCardDeck.EffectRoot;
                case EffectTarget.EnemyDeck:
                    return Enemy.UIForm.UITipsCardDeck.EffectRoot;
                default:
                    throw new ArgumentOutOfRangeException(nameof(target), target, null);
            }
        }

        protected RoleEntity GetAbilityTarget(AbilityTarget target)
        {
            // Any value other than Owner resolves to the enemy.
            return target == AbilityTarget.Owner ? Owner : Owner.Enemy;
        }
    }
}
