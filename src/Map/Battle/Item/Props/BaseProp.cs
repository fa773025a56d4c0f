/*
 * Base class for battle items. Each subclass supplies an Id and the item's logic in UseCoroutine.
 * Init stores a float array and then calls ParseParameters, so subclasses can copy the values into
 * typed fields. Use blocks player control, runs UseCoroutine after a 0.7 s delay and releases
 * control when it completes. CastEffect and its helpers spawn pooled effects at transforms chosen
 * by GetTargetTrans and append them to EffectInstances, which subclasses then read by index. The
 * pool and battle managers are fetched lazily and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;
using Object = UnityEngine.Object;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public abstract class BaseProp
    {
        /// <summary>
        /// Each effect spawned by the helpers below is appended in spawn order. The base class
        /// never clears this list, so index 0 is the first effect spawned since construction, or
        /// since a subclass last called Clear.
        /// </summary>
        protected List<Transform> EffectInstances = new List<Transform>();
        /// <summary>
        /// Only Init sets this. It stays null until then, so ParseParameters and CheckParameters
        /// must not run before Init.
        /// </summary>
        protected float[] Parameters;

        private PoolManager _poolManagerInst;
        private BattleManager _battleManagerInst;

        private UIBattleInteractiveItem _uiItem;

        public abstract int Id { get; }

        /// <summary>
        ///     道具主要逻辑部分，需要子类实现
        /// </summary>
        protected abstract IEnumerator UseCoroutine();

        /// <summary>
        /// Fetched from GameManagerEntry on first read, then reused from the cached field.
        /// BattleManager below follows the same pattern.
        /// </summary>
        protected PoolManager PoolManager
        {
            get
            {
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

        /// <summary>
        /// Read through BattleManager on every access rather than stored, so it always reflects the
        /// manager's current entities. Enemy below works the same way.
        /// </summary>
        protected RoleEntity Owner => BattleManager.PlayerEntity;

        protected RoleEntity Enemy => BattleManager.EnemyEntity;

        public void BindUI(UIBattleInteractiveItem ui)
        {
            _uiItem = ui;
        }

        /// <summary>
        /// Parameters must be assigned before ParseParameters runs, because overrides read
        /// Parameters directly.
        /// </summary>
        public void Init(float[] parameters)
        {
            Parameters = parameters;
            ParseParameters();
        }

        public virtual void ParseParameters()
        {
            // 可以在子类里重载此方法，实现自定义的参数解析
        }

        /// <summary>
        /// This only logs the mismatch and lets execution continue. For example, an empty array
        /// passes through here, and a following Parameters[0] then throws.
        /// </summary>
        protected void CheckParameters(int count)
        {
            if (Parameters.Length != count)
            {
                Debug.LogError($"Battle Prop request {count} parameters, current is {Parameters.Length}");
            }
        }

        /// <summary>
        /// Control is blocked at once, but the coroutine is subscribed only after 0.7 s. Control is
        /// released through DoOnCompleted once the coroutine finishes. The subscription returned by
        /// Subscribe is not kept, so nothing here cancels the run. Owner is used as a PlayerEntity
        /// for its BattlePlayerController.
        /// </summary>
        public void Use()
        {
            var owner = Owner as PlayerEntity;

            owner.BattlePlayerController.BlockControl(true);
            Observable.ToObservable(UseCoroutine())
                .DelaySubscription(TimeSpan.FromSeconds(0.7f))
                .DoOnCompleted(() => owner.BattlePlayerController.BlockControl(false))
                .Subscribe();
        }

        /// <summary>
        /// None and SelfCast spawn nothing and end at once. Any other unlisted mode throws. The
        /// chosen helper is yielded as a nested enumerator, so the caller resumes only after the
        /// helper's own waits have finished.
        /// </summary>
        protected IEnumerator CastEffect(EffectMode mode, EffectTarget[] effectTargets, string[] effectNames,
            float[] delays, Transform dynamicTarget)
        {
            switch (mode)
            {
                case EffectMode.None:
                    yield break;
                case EffectMode.CastEffect:
                    yield return TargetEffectCoroutine(effectTargets, effectNames, delays,dynamicTarget);
                    break;
                case EffectMode.Projectile:
                    yield return ProjectCoroutine(effectTargets, effectNames, delays, dynamicTarget);
                    break;
                case EffectMode.SelfCast:
                    yield break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// Only element 0 of each array is used. The effect is spawned at the chosen target and
        /// recorded, and then the coroutine waits delays[0]. With delays {0f}, as most props pass,
        /// the wait is zero seconds.
        /// </summary>
        protected IEnumerator TargetEffectCoroutine(EffectTarget[] effectTargets, string[] effectNames,
            float[] delays,Transform dynamicTarget)
        {
            Transform clone = PoolManager.Spawn(effectNames[0], GetTargetTrans(effectTargets[0],dynamicTarget)); 
            EffectInstances.Add(clone);
            yield return new WaitForSeconds(delays[0]);
        }

        /// <summary>
        /// Each array needs two entries. Index 0 gives the start target, the projectile effect and
        /// the flight time. Index 1 gives the destination, the impact effect and the wait after
        /// impact. The destination position is read once when the move starts. For example, with
        /// delays {0.4f, 0f} the projectile flies for 0.4 s with InCubic easing, the impact spawns,
        /// and there is no further wait.
        /// </summary>
        protected IEnumerator ProjectCoroutine(EffectTarget[] effectTargets, string[] effectNames,
            float[] delays,Transform dynamicTarget)
        {
            Transform projectileObject =
                PoolManager.Spawn(effectNames[0], GetTargetTrans(effectTargets[0],dynamicTarget));
            EffectInstances.Add(projectileObject);
            Transform targetTrans = GetTargetTrans(effectTargets[1],dynamicTarget);
            yield return projectileObject.transform
                .DOMove(targetTrans.position, delays[0])
                .SetEase(Ease.InCubic)
                .WaitForCompletion();

            Transform clone = PoolManager.Spawn(effectNames[1], targetTrans);
            EffectInstances.Add(clone);
            yield return new WaitForSeconds(delays[1]);
        }

        /// <summary>
        /// Caster resolves through the UI bound by BindUI, so BindUI must be called before any
        /// effect that targets Caster. DynamicTarget returns the argument unchanged, which is null
        /// in every caller shown. Unlisted values throw.
        /// </summary>
        protected Transform GetTargetTrans(EffectTarget effectTarget,Transform dynamicTarget)
        {
            switch (effectTarget)
            {
                case EffectTarget.Caster:
                    return _uiItem.EffectRoot;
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
                    return Owner.UIHandDiceBar.EffectRoot;
                case EffectTarget.EnemyHandBar:
                    return Enemy.UIHandDiceBar.EffectRoot;
                case EffectTarget.Center:
                    return BattleManager.UIFormBattle.EffectRoot;
                default:
                    throw new ArgumentOutOfRangeException(nameof(effectTarget), effectTarget, null);
            }
        }
    }
}
