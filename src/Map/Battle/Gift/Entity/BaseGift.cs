/*
 * Base type for battle gifts, whose Id is the numeric value of the subclass's GiftType. Parameters
 * are set through ParseParameters, which then calls the OnParseParameters hook, where a subclass
 * can check the count with CheckParameters and read its values. Battle code calls the public Raise
 * methods, and each one forwards to a protected virtual hook whose default does nothing. The
 * effect coroutines spawn pooled effects at UI anchors chosen by GetTargetTrans, and the pool and
 * battle managers are fetched from GameManagerEntry on first use and then cached.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using DG.Tweening;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Gift.Entity
{
    public abstract class BaseGift
    {
        /// <summary>
        /// 礼物的唯一编号
        /// </summary>
        public int Id
        {
            get
            {
                // Two subclasses with the same GiftType would get the same Id, and GiftManager's
                // registry rejects duplicate keys.
                return (int)GiftType;
            }
        }

        /// <summary>
        /// 礼物类型
        /// </summary>
        public abstract GiftType GiftType { get; }

        /// <summary>
        /// 参数列表
        /// </summary>
        protected int[] Parameters;

        /// <summary>
        /// 对象池管理器
        /// </summary>
        private PoolManager _poolManagerInst;

        /// <summary>
        /// 战斗管理器
        /// </summary>
        private BattleManager _battleManagerInst;

        protected PoolManager PoolManager
        {
            get
            {
                // The first access needs the manager to be registered with GameManagerEntry; later
                // calls reuse the cached instance.
                if (_poolManagerInst == null)
                {
                    _poolManagerInst = GameManagerEntry.GetManager<PoolManager>();
                }

                return _poolManagerInst;
            }
        }
        protected BattleManager BattleManager
        {
            get
            {
                if (_battleManagerInst == null)
                {
                    _battleManagerInst = GameManagerEntry.GetManager<BattleManager>();
                }
                return _battleManagerInst;
            }
        }

        protected BaseGift()
        {
        }

        /// <summary>
        /// 解析参数
        /// </summary>
        public void ParseParameters(int[] parameters)
        {
            // The array is stored before the hook runs so that OnParseParameters can read it.
            Parameters = parameters;
            OnParseParameters();
        }

        protected virtual void OnParseParameters()
        {
        }

        /// <summary>
        /// 检查参数数量是否正确
        /// </summary>
        protected void CheckParameters(int count)
        {
            // A wrong count is only logged; for example, with null parameters and a request for 1,
            // the log reports "current is 0", and execution continues, so a following
            // Parameters[0] can still fail.
            if (Parameters == null || Parameters.Length != count)
            {
                Debug.LogError(string.Format("Gift {0} request {1} parameters, current is {2}", GiftType, count, Parameters?.Length ?? 0));
            }
        }

        /// <summary>
        /// 攻击时触发
        /// </summary>
        public void RaiseCastDamage(DamageInfo damageInfo)
        {
            OnCastDamage(damageInfo);
        }

        protected virtual void OnCastDamage(DamageInfo damageInfo)
        {
        }

        /// <summary>
        /// 防御时触发
        /// </summary>
        public IEnumerator RaiseDefense()
        {
            // The enumerator is returned without running any of it; the caller must iterate it,
            // for example as a coroutine.
            return OnDefense();
        }

        protected virtual IEnumerator OnDefense()
        {
            yield break;
        }

        /// <summary>
        /// 暴击时触发
        /// </summary>
        public void RaiseCrit()
        {
            OnCrit();
        }

        protected virtual void OnCrit()
        {
        }

        /// <summary>
        /// 施放特效
        /// </summary>
        protected IEnumerator CastEffect(EffectMode mode, EffectTarget[] effectTargets, string[] effectNames, float[] delays, Transform dynamicTarget)
        {
            // None and SelfCast end at once without spawning anything, and any other value not
            // handled here throws.
            if (mode == EffectMode.None)
            {
                yield break;
            }
            if (mode == EffectMode.CastEffect)
            {
                yield return TargetEffectCoroutine(effectTargets, effectNames, delays, dynamicTarget);
            }
            else if (mode == EffectMode.Projectile)
            {
                yield return ProjectCoroutine(effectTargets, effectNames, delays, dynamicTarget);
            }
            else if (mode == EffectMode.SelfCast)
            {
                yield break;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// 目标施放特效(自身或者敌人)
        /// </summary>
        protected IEnumerator TargetEffectCoroutine(EffectTarget[] effectTargets, string[] effectNames, float[] delays, Transform dynamicTarget)
        {
            // Only the first target, name and delay are used, and the wait holds the coroutine for
            // delays[0] seconds after spawning.
            Transform clone = PoolManager.Spawn(effectNames[0], GetTargetTrans(effectTargets[0], dynamicTarget));
            yield return new WaitForSeconds(delays[0]);
        }

        /// <summary>
        /// 投射特效
        /// </summary>
        protected IEnumerator ProjectCoroutine(EffectTarget[] effectTargets, string[] effectNames, float[] delays, Transform dynamicTarget)
        {
            // The arrays need at least two entries: index 0 is the projectile and its start point,
            // and index 1 is the destination and the impact effect.
            Transform projectileObject = PoolManager.Spawn(effectNames[0], GetTargetTrans(effectTargets[0], dynamicTarget));
            Transform targetTrans = GetTargetTrans(effectTargets[1], dynamicTarget);
            // The projectile moves to the destination over delays[0] seconds with InCubic easing,
            // and the coroutine waits for the tween to finish before spawning the impact effect.
            yield return projectileObject.transform.DOMove(targetTrans.position, delays[0]).SetEase(Ease.InCubic).WaitForCompletion();
            Transform clone = PoolManager.Spawn(effectNames[1], targetTrans);

            yield return new WaitForSeconds(delays[1]);
        }

        protected Transform GetTargetTrans(EffectTarget effectTarget, Transform dynamicTarget)
        {
            switch (effectTarget)
            {
                case EffectTarget.Caster:
                    // Caster resolves to no transform, so callers that read a position from the
                    // result cannot use it.
                    return null;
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
                    return BattleManager.PlayerEntity.UIHandDiceBar.EffectRoot;
                case EffectTarget.EnemyHandBar:
                    // The enemy hand bar is reached through the player entity's Enemy reference
                    // rather than EnemyEntity.
                    return BattleManager.PlayerEntity.Enemy.UIHandDiceBar.EffectRoot;
                case EffectTarget.Center:
                    return BattleManager.UIFormBattle.EffectRoot;
                default:
                    throw new ArgumentOutOfRangeException(nameof(effectTarget), effectTarget, null);
            }
        }
    }
}
