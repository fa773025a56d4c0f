/*
 * Abstract base for abilities bound to one DiceEntity: a subclass reads its float parameter array,
 * is bound to a dice, and the battle code then calls the lifecycle hooks (create, add to hand,
 * toss checks, turn end, cast, recycle). Most of those hooks are empty virtuals. IsCastable is the
 * state the hooks share: subclasses usually set it from a probability roll and test it before
 * acting, and each write also refreshes the hand highlight. Display text comes from the
 * DiceAbilityData record, fetched by Id and cached, plus its vocabulary phrases, then formatted
 * with colour-highlighted values. BindDiceEntity must run before anything that reads _diceEntity,
 * Owner, Enemy or the dice UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Role;


namespace RensaNix.SyreTia.Ability
{
    public abstract class BaseDiceAbility : BaseAbility
    {
        /// <summary>
        /// Private, so subclasses can only change it through the IsCastable setter, which keeps the
        /// highlight in step.
        /// </summary>
        private bool _isCastable;

        /// <summary>
        /// Assigned only in BindDiceEntity; until then Owner, Enemy, OnTurnEnd, GetFullDescriptions
        /// and the UI helpers would dereference null.
        /// </summary>
        protected DiceEntity _diceEntity;

        /// <summary>
        /// Cache for DefaultDesc, built on first read and never cleared, so later changes to the
        /// data record are not picked up.
        /// </summary>
        private string _defaultDesc;

        /// <summary>
        /// Raw values stored by ParseParameters; overrides call base first so CheckParameters sees
        /// the array.
        /// </summary>
        public float[] Parameters;

        private DiceAbilityData _diceAbilityData;

        /// <summary>
        /// 判定骰子技能能否触发
        /// </summary>
        public bool IsCastable
        {
            get => _isCastable;
            // Every assignment calls UpdatePreCastUI, including a write of the same value, so
            // setting false also removes the hand highlight.
            protected set
            {
                _isCastable = value;
                UpdatePreCastUI();
            }
        }

        protected RoleEntity Owner => _diceEntity.Owner;

        protected RoleEntity Enemy => _diceEntity.Owner.Enemy;

        /// <summary>
        /// 是否有独立的技能动画
        /// </summary>
        public virtual bool HasAnimation { get; protected set; } = true;

        public abstract DiceAbilityType Type { get; }

        public string Name => _DiceAbilityData.Name;

        public int Priority => _DiceAbilityData.Priority;

        /// <summary>
        /// Puts the vocabulary phrases in bold, comma-joined, on their own line above the data
        /// description; for phrases ["A","B"] the result is "&lt;b&gt;A,B&lt;/b&gt;", a newline,
        /// then the description. With no vocabularies it is just the description.
        /// </summary>
        protected string DefaultDesc
        {
            get
            {
                if (_defaultDesc == null)
                {
                    var phrases = GetSimplePhrases();
                    var builder = new StringBuilder();
                    if (phrases.Count != 0)
                    {
                        builder.Append("<b>");
                        for (var i = 0; i < phrases.Count; i++)
                        {
                            if (i != phrases.Count - 1)
                            {
                                builder.Append(phrases[i] + ",");
                            }
                            else
                            {
                                builder.Append(phrases[i]);
                            }
                        }

                        builder.Append("</b>");
                        builder.AppendLine();
                    }

                    builder.Append(_DiceAbilityData.Description);

                    _defaultDesc = builder.ToString();
                }

                return _defaultDesc;
            }
        }

        /// <summary>
        /// The base version passes no arguments, so no values are highlighted; subclasses override
        /// it to pass their parameters.
        /// </summary>
        public virtual string Desc => ConstructDesc();

        public virtual string RuntimeDesc => Desc;

        /// <summary>
        /// The default ignores both the other ability and the compare type.
        /// </summary>
        public virtual string CompareInfo<T>(T other, CompareType type) where T : BaseDiceAbility => ConstructDesc();

        /// <summary>
        /// Filled in by the DeterminacyEvaluate and NondeterminacyEvaluate overrides.
        /// </summary>
        public AbilityEvaluation Evaluation = new AbilityEvaluation();

        public virtual void ParseParameters(float[] parameters)
        {
            Parameters = parameters;
        }

        public Sprite Icon => _DiceAbilityData.Icon;

        /// <summary>
        /// Looked up from DataManager by Id once, then cached for Name, Priority, Icon and the
        /// description builders.
        /// </summary>
        protected DiceAbilityData _DiceAbilityData
        {
            get
            {
                if (_diceAbilityData == null)
                {
                    _diceAbilityData = GameManagerEntry.GetManager<DataManager>().GetDiceAbilityData(Id);
                }

                return _diceAbilityData;
            }
        }

        /// <summary>
        /// Reads the record straight from DataManager on every call, not through the cached
        /// property, and stores its effect data in the inherited _effectData for CheckEffects with
        /// the "Dice" tag.
        /// </summary>
        public void ParseEffects()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var data = manager.GetDiceAbilityData(Id);
            _effectData = data.EffectData;
            CheckEffects(_effectData, "Dice");
        }

        #region 骰子技能触发流程

        /// <summary>
        /// 骰子摇出前的技能触发
        /// </summary>
        /// <param name="role"></param>
        /// <param name="diceEntity"></param>
        public virtual void BeforeDiceToss(RoleEntity role, DiceEntity diceEntity)
        {
        }

        /// <summary>
        /// 骰子摇出后的技能触发
        /// </summary>
        /// <param name="role"></param>
        /// <param name="diceEntity"></param>
        public virtual void AfterDiceToss(RoleEntity role, DiceEntity diceEntity)
        {
        }

        /// <summary>
        /// 骰子是否需要被消耗
        /// </summary>
        /// <param name="role"></param>
        /// <param name="diceEntity"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual bool DetermineDiceConsume(RoleEntity role, DiceEntity diceEntity, DiceEntity.DiceConsumeType type)
        {
            return true;
        }

        /// <summary>
        /// 骰子被消耗后的技能触发
        /// </summary>
        /// <param name="type"></param>
        public virtual void AfterDiceConsume(DiceEntity.DiceConsumeType type)
        {
        }

        #endregion


        /// <summary>
        /// One short phrase per vocabulary key, in the record's order, looked up in the DataManager
        /// vocabulary cache.
        /// </summary>
        private List<string> GetSimplePhrases()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var cache = manager.VocabularyCache;
            return _DiceAbilityData.Vocabularies.Select(vocabulary => cache[vocabulary].Phrase.ToString()).ToList();
        }

        public List<string> GetFullPhrases()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var cache = manager.VocabularyCache;
            return _DiceAbilityData.Vocabularies.Select(vocabulary => cache[vocabulary].GetFullDescription()).ToList();
        }

        /// <summary>
        /// The array is ordered as the "min|max" point range, then RuntimeDesc, then one full
        /// description per vocabulary. Both strings are inserted at index 0, so the range, inserted
        /// second, comes first; a 1–6 dice gives "1|6".
        /// </summary>
        public string[] GetFullDescriptions()
        {
            var descriptions = GetFullPhrases();
            descriptions.Insert(0, RuntimeDesc);
            descriptions.Insert(0, $"{_diceEntity.MinPoint}|{_diceEntity.MaxPoint}");
            return descriptions.ToArray();
        }

        #region 骰子技能完整生命周期

        /// <summary>
        /// 骰子创建
        /// </summary>
        public void RaiseCreate()
        {
            // Resets the flag, and with it the hand highlight, before the subclass hook runs.
            IsCastable = false;
            OnCreate();
        }

        public virtual void OnCreate()
        {
        }

        /// <summary>
        /// 骰子被额外抽出
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator OnCardDraw()
        {
            yield break;
        }

        /// <summary>
        /// 骰子销毁
        /// </summary>
        public virtual void OnDestroy()
        {
        }

        /// <summary>
        /// 卡牌回合结束
        /// </summary>
        public virtual void OnRoundEnd()
        {
        }
        public virtual void OnRoundEndClear()
        {
        }

        public virtual bool ImplementRoundEndInDeck { get; } = false;

        public virtual IEnumerator OnRoundEndInDeck()
        {
            yield break;
        }

        public virtual void OnTurnStart()
        {
        }

        /// <summary>
        /// Runs the hand variant or the site variant depending on where the dice is; a dice in
        /// neither place does nothing.
        /// </summary>
        public IEnumerator OnTurnEnd()
        {
            if (_diceEntity.IsInHand())
            {
                yield return OnTurnEndInHand();
            }
            else if (_diceEntity.IsInSite())
            {
                yield return OnTurnEndInSite();
            }
        }

        public virtual IEnumerator OnTurnEndInHand()
        {
            yield break;
        }

        public virtual IEnumerator OnTurnEndInSite()
        {
            yield break;
        }

        /// <summary>
        /// Non-virtual entry point that logs the Id and then runs the overridable CastCoroutine.
        /// </summary>
        public IEnumerator Cast(RoleEntity caster, RoleEntity receiver)
        {
            Debug.Log("Cast Dice Ability:" + Id);
            yield return CastCoroutine(caster, receiver);
        }

        protected virtual IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            yield break;
        }

        /// <summary>
        /// 摇骰子之前判定技能发动
        /// </summary>
        public virtual void CheckProbabilityBeforeToss()
        {
        }

        /// <summary>
        /// 摇骰子之后判定技能发动
        /// </summary>
        public virtual void CheckProbabilityAfterToss()
        {
        }

        /// <summary>
        /// 比较点数后发送的技能
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator AfterComparePoint()
        {
            yield break;
        }

        /// <summary>
        /// 骰子回收
        /// </summary>
        public virtual void OnRecycle()
        {
        }

        #endregion

        /// <summary>
        /// Only logs on a count mismatch, including a null array; it neither throws nor returns a
        /// result, so the caller carries on. Asking for 2 when 3 are given logs "Request 2
        /// parameters, But you give 3 parameters".
        /// </summary>
        protected void CheckParameters(int count)
        {
            if (Parameters == null || Parameters.Length != count)
            {
                Debug.LogError($"Dice Ability({(int) Type}) Parameters Error");
                if (Parameters != null)
                {
                    Debug.LogError($"Request {count} parameters, But you give {Parameters.Length} parameters");
                }
            }
        }

        #region 文本处理

        protected string ConstructDesc(params object[] args)
        {
            return ConstructSpecialDesc(DefaultDesc, args);
        }

        protected string ConstructSpecialDesc(string desc, params object[] args)
        {
            // Each argument is wrapped in a colour tag built from AbilityManager.HighlightColor as
            // RGBA hex; for pure white the value 50% becomes "<color=#FFFFFFFF>50%</color>". The
            // processed description is then used as the format string.
            if (args.Length != 0)
            {
                var manager = GameManagerEntry.GetManager<AbilityManager>();
                var color = ColorUtility.ToHtmlStringRGBA(manager.HighlightColor);
                args = args.Select(parameter => $"<color=#{color}>{parameter}</color>").Cast<object>().ToArray();
            }

            var formatDesc = DealDescription(desc);
            return string.Format(formatDesc, args);
        }

        protected string ConstructDescHighlight(bool[] highlights, params object[] args)
        {
            return ConstructSpecialDescHighlight(DefaultDesc, highlights, args);
        }

        protected string ConstructSpecialDescHighlight(string desc, bool[] highlights, params object[] args)
        {
            // highlights is indexed by argument position, so it must have at least as many entries
            // as args; arguments with a false flag are passed through unwrapped.
            if (args.Length != 0)
            {
                var manager = GameManagerEntry.GetManager<AbilityManager>();
                var color = ColorUtility.ToHtmlStringRGBA(manager.HighlightColor);
                args = args.Select((parameter, index) =>
                {
                    if (highlights[index])
                    {
                        return $"<color=#{color}>{parameter}</color>";
                    }

                    return parameter;
                }).Cast<object>().ToArray();
            }

            var formatDesc = DealDescription(desc);
            return string.Format(formatDesc, args);
        }

        protected string GetOddEvenDesc()
        {
            return GetOddEventDesc(DefaultDesc);
        }

        /// <summary>
        /// Returns the processed description without formatting, so the {n} placeholders are still
        /// present.
        /// </summary>
        public virtual string GetDefaultDescription()
        {
            return DealDescription(DefaultDesc);
        }

        #endregion

        /// <summary>
        /// Marks the dice usable, then calls the subclass hook, which can already rely on
        /// _diceEntity.
        /// </summary>
        public void BindDiceEntity(DiceEntity diceEntity)
        {
            _diceEntity = diceEntity;
            _diceEntity.CanUse = true;
            OnBindDiceEntity();
        }

        protected virtual void OnBindDiceEntity()
        {
        }

        #region UI

        /// <summary>
        /// Goes through the site UI of the dice, so it is meant for dice that are on the site.
        /// </summary>
        protected Coroutine AnimateCast()
        {
            return _diceEntity.UISiteDice.PlayCastAnimation();
        }

        /// <summary>
        /// Only hand dice are highlighted, and a missing hand UI is skipped through the
        /// null-conditional call.
        /// </summary>
        protected void HighlightAbility(bool visible)
        {
            if (_diceEntity.IsInHand())
            {
                _diceEntity.UIHandDice?.HighlightAbility(visible);
            }
        }

        public void UpdatePreCastUI()
        {
            HighlightAbility(IsCastable);
        }

        protected Coroutine AnimateUnhighlight()
        {
            return _diceEntity.UISiteDice.PlayUnhighlight();
        }

        #endregion

        /// <summary>
        /// 开启协程
        /// </summary>
        /// <param name="routine"></param>
        /// <returns></returns>
        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            // An ability is not a MonoBehaviour, so coroutines run on the singleton MonoHelper
            // instance.
            return SingletonBehaviour<MonoHelper>.Instance.StartCoroutine(routine);
        }

        protected RoleEntity GetAbilityTarget(AbilityTarget target)
        {
            // Any value other than Owner resolves to the owner's enemy.
            return target == AbilityTarget.Owner ? Owner : Owner.Enemy;
        }

        #region 评估

        public virtual void DeterminacyEvaluate()
        {
        }

        public virtual void NondeterminacyEvaluate()
        {
        }

        #endregion

        #region 手牌区/牌堆区的声音

        public void RaiseAddHand()
        {
            OnAddHand();
            // Refreshes the highlight even when the OnAddHand override leaves IsCastable
            // unchanged.
            UpdatePreCastUI();
        }

        public virtual void OnAddHand()
        {
        }

        #endregion

        #region 特效挂载目标

        /// <summary>
        /// Maps an EffectTarget to the Transform where an effect is attached: Caster uses the
        /// dice's own root, and the Owner and Enemy variants use parts of that role's UI form. An
        /// unlisted value throws ArgumentOutOfRangeException.
        /// </summary>
        protected override Transform GetEffectTarget(EffectTarget target, Transform dynamicTarget)
        {
            switch (target)
            {
                case EffectTarget.Caster:
                    return _diceEntity.GetEffectRoot();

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
                case EffectTarget.OwnerArmor:
                    return Owner.UIForm.UITipsArmor.EffectRoot;
                case EffectTarget.EnemyArmor:
                    return Owner.Enemy.UIForm.UITipsArmor.EffectRoot;
                case EffectTarget.OwnerDeck:
                    return Owner.UIForm.UITipsCardDeck.EffectRoot;
                case EffectTarget.EnemyDeck:
                    return Enemy.UIForm.UITipsCardDeck.EffectRoot;
                default:
                    throw new ArgumentOutOfRangeException(nameof(target), target, null);
            }
        }

        #endregion

        /// <summary>
        /// Public form of GetOddEvenDesc; both pass DefaultDesc to the inherited GetOddEventDesc.
        /// </summary>
        public string GetOddEventDesc()
        {
            return GetOddEventDesc(DefaultDesc);
        }
    }
}
