/*
 * Abstract base for battle buffs. Each subclass names a BuffVariety, which doubles as its integer
 * Id, takes float parameters, and overrides hooks for install, turn start and end, monster death,
 * battle win, damage cast and after-settle. The public Raise methods forward to protected virtual
 * hooks that do nothing by default. Shared helpers cover the round countdown, merging, highlighted
 * description text, and pooled visual effects placed at UI anchors, with managers fetched lazily
 * from GameManagerEntry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using DG.Tweening;
using com.ootii.Messages;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity {
    public abstract class BaseBuffEntity {
        public int Id => (int) Variety;
        public abstract BuffVariety Variety { get; }

        public abstract string Description { get; }

        /// <summary>
        /// Caches the raw format string from the buff data table after the first
        /// ConstructDescription call.
        /// </summary>
        private string _description;
        public float[] Parameters;

        /// <summary>
        /// -1 means no countdown. TickRound only decrements positive values, and IsTimeOut is true
        /// only at exactly 0, so a value of 2 times out after two ticks.
        /// </summary>
        public int RoundCount = -1;

        protected RoleState Owner { get; private set; }
        protected RoleEntity OwnerEntity { get; private set; }
        /// <summary>
        /// There is no setter, so the value stays false unless a subclass overrides it.
        /// </summary>
        public virtual bool CanMerge { get; }

        public virtual string RemoveDesc => Description;
        
        protected PoolManager PoolManager
        {
            get {
                // The negation uses the type's bool conversion, so the manager is fetched on first
                // use and again whenever that check fails.
                if (!_poolManagerInst)
                {
                    _poolManagerInst = GameManagerEntry.GetManager<PoolManager>();
                }

                return _poolManagerInst;
            }
        }

        protected BattleManager BattleManager {
            get {
                if (!_battleManagerInst) {
                    _battleManagerInst = GameManagerEntry.GetManager<BattleManager>();
                }

                return _battleManagerInst;
            }
        }

        private PoolManager _poolManagerInst;
        private BattleManager _battleManagerInst;

        /// <summary>
        /// Subclasses call this base first, then CheckParameters, then read their own fields from
        /// the array.
        /// </summary>
        public virtual void ParseParameters(float[] parameters) {
            Parameters = parameters;
        }

        /// <summary>
        /// Owner backs attribute changes, while OwnerEntity, set by SetRoleEntity, backs battle
        /// actions and UI anchors. Hooks that use either one need its setter to have run first.
        /// </summary>
        public void SetOwner(RoleState playerRole) {
            Owner = playerRole;
        }

        public virtual void Init() {
        }

        public virtual void Destroy() {
        }
        

        public virtual void Install() {
        }
        
        public virtual void Uninstall() {
        }

        public virtual void BeforeTossDice(DiceEntity diceEntity) {
        }
        
        public void SetRoleEntity(RoleEntity roleEntity) {
            OwnerEntity = roleEntity;
        }
        
        public virtual void OnBattleStart() {
        }
        
        public virtual void OnBattleEnd() {
        }

        public void RaiseTurnStart() {
            OnTurnStart();
        }

        protected virtual void OnTurnStart() {
        }

        /// <summary>
        /// The hook's enumerator is returned directly, whereas RaiseMonsterDead and RaiseBattleWin
        /// wrap theirs in an iterator that yields it.
        /// </summary>
        public IEnumerator RaiseTurnEnd() {
            return OnTurnEnd();
        }

        protected virtual IEnumerator OnTurnEnd() {
            yield break;
        }
        
        public IEnumerator RaiseMonsterDead() {
            yield return OnMonsterDead();
        }

        protected virtual IEnumerator OnMonsterDead() {
            yield break;
        }
        
        public IEnumerator RaiseBattleWin() {
            yield return OnBattleWin();
        }

        protected virtual IEnumerator OnBattleWin() {
            yield break;
        }
        
        public void RaiseCastDamage(DamageInfo damageInfo) {
            OnCastDamage(damageInfo);
        }
        
        protected virtual void OnCastDamage(DamageInfo damageInfo) {
        }
        
        public IEnumerator RaiseAfterSettleAction() {
            return AfterSettleAction();
        }
        
        protected virtual IEnumerator AfterSettleAction() {
            yield break;
        }

        protected void TriggerEffect() {
            MessageDispatcher.SendMessage("BuffTrigger", 0f);
        }

        protected void CheckParameters(int count) {
            // A null or wrongly sized array only logs an error and does not stop the caller.
            if (Parameters == null || Parameters.Length != count) {
                Debug.LogError("Buff parameters parse error!");
            }
        }

        protected string ConstructDescription(params object[] parameters) {
            if (_description == null) {
                BuffManager buffManager = GameManagerEntry.GetManager<BuffManager>();
                _description = buffManager.GetBuffDescription(Id);
            }

            // Each argument is wrapped in a rich-text color tag built from the ability highlight
            // color as RGBA hex, so 20% becomes <color=#RRGGBBAA>20%</color> before string.Format
            // fills {0}, {1} and so on in order.
            if (parameters.Length > 0) {
                AbilityManager abilityManager = GameManagerEntry.GetManager<AbilityManager>();
                string color = ColorUtility.ToHtmlStringRGBA(abilityManager.HighlightColor);
                parameters = parameters.Select(parameter => $"<color=#{color}>{parameter}</color>").Cast<object>().ToArray();
            }
            
            return string.Format(_description, parameters);
        }

        public void TickRound() {
            if (RoundCount > 0) {
                RoundCount--;
            }
        }

        public bool IsTimeOut() => RoundCount == 0;

        public virtual bool IsReachMaxAmount(List<BaseBuffEntity> entities) => false;


        public virtual void Merge(BaseBuffEntity other) {
        }

        public virtual void Unmerge(BaseBuffEntity other) {
        }

        
        public abstract string CombineDesc(List<BaseBuffEntity> entities);

        protected void CheckMerge(BaseBuffEntity other) {
            // A mismatch only logs. The subclass's Merge still casts and combines afterward.
            if (Id != other.Id) {
                Debug.LogError($"Merge buff error left:{Id} vs right:{other.Id}");
            }
        }

        protected IEnumerator CastEffect(EffectMode mode, EffectTarget[] effectTargets, string[] effectNames, float[] delays, Transform dynamicTarget, Action callback) {
            // None and SelfCast play nothing and skip the callback. CastEffect calls back after
            // its effect's delay. Projectile calls back on impact, before the hit effect's wait.
            switch (mode) {
                case EffectMode.None:
                    yield break;
                
                case EffectMode.CastEffect:
                    yield return TargetEffectCoroutine(effectTargets, effectNames, delays, dynamicTarget);
                    callback?.Invoke();
                    break;
                
                
                case EffectMode.Projectile:
                    yield return ProjectCoroutine(effectTargets, effectNames, delays, dynamicTarget, callback);
                    break;
                
                case EffectMode.SelfCast:
                    yield break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }
        
        protected IEnumerator TargetEffectCoroutine(EffectTarget[] effectTargets, string[] effectNames, float[] delays, Transform dynamicTarget) {
            // Only index 0 of each array is used, and the spawned clone is not kept.
            Transform clone = PoolManager.Spawn(effectNames[0], GetTargetTrans(effectTargets[0], dynamicTarget));
            yield return new WaitForSeconds(delays[0]);
        }
        
        protected IEnumerator ProjectCoroutine(EffectTarget[] effectTargets, string[] effectNames, float[] delays, Transform dynamicTarget, Action callback) {
            // Each array needs two entries. Index 0 holds the projectile's start anchor, effect
            // and flight time, and index 1 holds the landing anchor, hit effect and wait.
            Transform projectileObject = PoolManager.Spawn(effectNames[0], GetTargetTrans(effectTargets[0], dynamicTarget));
            Transform targetTrans = GetTargetTrans(effectTargets[1], dynamicTarget);
            // The projectile eases in cubically toward the target's position as it is when the
            // tween starts, over delays[0] seconds.
            yield return projectileObject.transform.DOMove(targetTrans.position, delays[0]).SetEase(Ease.InCubic).WaitForCompletion();
            callback?.Invoke();
            Transform clone = PoolManager.Spawn(effectNames[1], targetTrans);
            yield return new WaitForSeconds(delays[1]);
        }
        
        protected Transform GetTargetTrans(EffectTarget effectTarget, Transform dynamicTarget) {
            // Caster requires OwnerEntity to be a PlayerEntity, or the cast throws. Owner and
            // Enemy resolve through BattleManager's player and enemy, while the hand-bar targets
            // go through OwnerEntity and its Enemy.
            switch (effectTarget) {
                case EffectTarget.Caster:
                    return ((PlayerEntity) OwnerEntity).BattlePlayerController.UIFormPlayerController.UIBuffRoot;
                case EffectTarget.Owner:
                    return BattleManager.PlayerEntity.UIForm.EffectRoot;
                case EffectTarget.Enemy:
                    return BattleManager.EnemyEntity.UIForm.EffectRoot;
                case EffectTarget.DynamicTarget:
                    return dynamicTarget;
                case EffectTarget.OwnerTotalPoint:
                    return BattleManager.PlayerEntity.UIForm.TextTotalPoint.Root;
                case EffectTarget.EnemyTotalPoint:
                    return BattleManager.EnemyEntity.UIForm.TextTotalPoint.Root;
                case EffectTarget.OwnerArmor:
                    return BattleManager.PlayerEntity.UIForm.UITipsArmor.EffectRoot;
                case EffectTarget.EnemyArmor:
                    return BattleManager.EnemyEntity.UIForm.UITipsArmor.EffectRoot;
                case EffectTarget.OwnerHandBar:
                    return OwnerEntity.UIHandDiceBar.EffectRoot;
                case EffectTarget.EnemyHandBar:
                    return OwnerEntity.Enemy.UIHandDiceBar.EffectRoot;
                case EffectTarget.Center:
                    return BattleManager.UIFormBattle.EffectRoot;
                
                
                
                default:
                    throw new ArgumentOutOfRangeException(nameof(effectTarget), effectTarget, null);
            }
        }
    }
}
