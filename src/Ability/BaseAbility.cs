/*
 * Base class for abilities that builds description text and plays pooled visual effects. The
 * compare helpers each pass a value formatter into CompareFormat, which lays out two values
 * according to CompareType. CastParseEffect reads the mode, targets, effect names and delays from
 * _effectData and runs one of the effect coroutines. Those coroutines spawn objects through the
 * lazily fetched PoolManager and skip zero or negative delays through the private WaitForSeconds
 * wrapper. GetOddEventDesc and DealDescription use the battle round counter and AbilityManager
 * colors to highlight text that is divided by SeparateMark.
 */
using System;
using System.Collections;
using System.Text;
using DG.Tweening;
using Sirenix.Utilities;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability
{
    public class BaseAbility
    {
        public int Id;
    
        /// <summary>
        /// Chooses the layout CompareFormat uses for the pair of values.
        /// </summary>
        public enum CompareType
        {
            Unlock,
            Equip,
            Normal
        }
        
        /// <summary>
        /// Divides description text into parts: GetOddEventDesc splits on it, and DealDescription
        /// strips it out.
        /// </summary>
        public const string SeparateMark = "@#";
    
        private PoolManager _instPoolManager;
    
        /// <summary>
        /// Fetched on first access and then cached; while GetManager returns null, each access asks
        /// again.
        /// </summary>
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
    
        /// <summary>
        /// Not assigned in this class, but every effect coroutine and CastParseEffect read Mode,
        /// EffectTargets, EffectNames and Delays from it, so it must be set before they run.
        /// </summary>
        protected Data.Base.AbilityEffectData _effectData;
    
        protected string ToPercent(float value)
        {
            return value.ToPercent();
        }
    
        protected string ToAbsPercent(float value)
        {
            return value.ToAbsPercent();
        }
    
        protected int ToAbsInt(int value)
        {
            return value.ToAbs();
        }
    
        protected bool IsEvenRound()
        {
            return IsMatchRound(2);
        }
    
        protected bool IsOddRound()
        {
            return !IsEvenRound();
        }
    
        protected bool IsMatchRound(int num)
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // An even round is one where RoundCount % 2 == 0, so round 4 is even and round 3 (3 %
            // 2 = 1) is odd.
            return battleManager.RoundCount % num == 0;
        }
    
    
        protected string ComparePercent(CompareType type, float left, float right)
        {
            return CompareFormat<float, string>(type, left, right, s => s.ToPercent());
        }
    
        protected string CompareAbsPercent(CompareType type, float left, float right)
        {
            return CompareFormat<float, string>(type, left, right, s => s.ToAbsPercent());
        }
    
        protected string CompareInt(CompareType type, int left, int right)
        {
            return CompareFormat<int, string>(type, left, right, s => s.ToString());
        }
    
        protected string CompareAbsInt(CompareType type, int left, int right)
        {
            // Formats to int rather than string; string.Format still turns the int into text.
            return CompareFormat<int, int>(type, left, right, s => s.ToAbs());
        }
    
        protected string CompareSignInt(CompareType type, int left, int right)
        {
            return CompareFormat<int, string>(type, left, right, s => s.ToSign());
        }
    
        protected string CompareWeight(CompareType type, int left, int right)
        {
            return CompareFormat<int, string>(type, left, right,
                s => Battle.Utility.ProbabilityUtility.GetWeightDescription(s));
        }
    
        protected string CompareProbability(CompareType type, float left, float right)
        {
            return CompareFormat<float, string>(type, left, right,
                s => Battle.Utility.ProbabilityUtility.GetProbabilityDescription(s));
        }
    
        protected string CompareLoaderType(CompareType type, Dice.DiceLoaderType left, Dice.DiceLoaderType right)
        {
            return CompareFormat<Dice.DiceLoaderType, string>(type, left, right, GetLoaderTypeDesc);
        }
    
        /// <summary>
        /// The formatter is applied to both values before layout; Normal gives "left(right)", for
        /// example 5 and 3 become "5(3)". Any other enum value throws.
        /// </summary>
        protected string CompareFormat<T1, T2>(CompareType type, T1 left, T1 right, Func<T1, T2> func)
        {
            switch (type)
            {
                case CompareType.Unlock:
                    return string.Format(I2.Loc.ScriptLocalization.CodeText_Ability.Ability_Recorded_Compare,
                        func(left), func(right));
                case CompareType.Equip:
                    return string.Format(I2.Loc.ScriptLocalization.CodeText_Ability.Ability_Equip_Compare,
                        func(left), func(right));
                case CompareType.Normal:
                    return string.Format("{0}({1})", func(left), func(right));
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    
        protected string GetLoaderTypeDesc(Dice.DiceLoaderType type)
        {
            return Dice.DiceLoaderDesc.GetDesc(type);
        }
    
        public void CheckEffects(Data.Base.AbilityEffectData effectData, string message)
        {
            if (_PoolManager == null)
            {
                return;
            }
    
            foreach (var effectName in effectData.EffectNames)
            {
                if (string.IsNullOrEmpty(effectName))
                {
                }
            }
    
            switch (effectData.Mode)
            {
                case Effects.EffectMode.None:
                    //不做播放
                    break;
                case Effects.EffectMode.CastEffect:
                    break;
                case Effects.EffectMode.Projectile:
                    break;
                case Effects.EffectMode.SelfCast:
                    break;
                case Effects.EffectMode.TargetProjectile:
                    break;
                case Effects.EffectMode.OriginTargetProject:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    
        /// <summary>
        /// Uses three delays: Delays[0] between the cast effect and the projectile, Delays[1] as
        /// the flight time of the tween, and Delays[2] after the callback.
        /// </summary>
        protected IEnumerator ProjectileCoroutine(Transform originalTrans, Transform targetTrans, string castEffect,
            string projectile, string takenEffect, Action callback)
        {
            //生成起始攻击效果
            _PoolManager.Spawn(castEffect, originalTrans);
            //延迟
            yield return WaitForSeconds(_effectData.Delays[0]);
            //生成投射物
            var projectileObject = _PoolManager.Spawn(projectile, originalTrans);
            //生成移动轨迹
            yield return projectileObject.transform.DOMove(targetTrans.position, _effectData.Delays[1])
                .SetEase(Ease.InCubic)
                .WaitForCompletion();
            //先出现受击效果
            _PoolManager.Spawn(takenEffect, targetTrans);
            //然后执行回调
            callback?.Invoke();
            // The callback has already run, so this delay only holds the caller's coroutine while
            // the hit effect plays.
            yield return WaitForSeconds(_effectData.Delays[2]);
        }
    
        /// <summary>
        /// rootPos picks each spawn parent (0 for origin, anything else for target); with 1 the
        /// cast effect and projectile are still moved to the origin position, so they start there.
        /// </summary>
        protected IEnumerator TargetProjectileCoroutine(Transform originalTrans, Transform targetTrans,
            string[] effects, int[] rootPos, Action callback)
        {
            // An empty cast effect name skips both the cast effect and Delays[0], so the
            // projectile launches at once.
            if (!string.IsNullOrEmpty(effects[0]))
            {
                var castEffectObject =
                    _PoolManager.Spawn(effects[0], GetRootTrans(originalTrans, targetTrans, rootPos[0]));
                // Spawn returns something with a position here, so the parent stays the target
                // while the start point becomes the origin.
                if (rootPos[0] == 1)
                {
                    castEffectObject.position = originalTrans.position;
                }

                yield return WaitForSeconds(_effectData.Delays[0]);
            }


            // Unlike the cast and hit effects, the projectile name is not checked for empty.
            var projectileObject =
                _PoolManager.Spawn(effects[1], GetRootTrans(originalTrans, targetTrans, rootPos[1]));
            if (rootPos[1] == 1)
            {
                projectileObject.transform.position = originalTrans.position;
            }

            //生成移动轨迹
            yield return projectileObject.transform.DOMove(targetTrans.position, _effectData.Delays[1])
                .SetEase(Ease.InCubic)
                .WaitForCompletion();

            //然后执行回调
            callback?.Invoke();

            // The callback fires on arrival whether or not a hit effect follows; an empty name
            // also skips Delays[2].
            if (!string.IsNullOrEmpty(effects[2]))
            {
                _PoolManager.Spawn(effects[2], GetRootTrans(originalTrans, targetTrans, rootPos[2]));
                yield return WaitForSeconds(_effectData.Delays[2]);
            }
        }

        private Transform GetRootTrans(Transform original, Transform target, int pos)
        {
            return pos == 0 ? original : target;
        }

        /// <summary>
        /// A time of zero or less yields nothing, so the caller continues in the same frame instead
        /// of waiting.
        /// </summary>
        private IEnumerator WaitForSeconds(float time)
        {
            if (time > 0)
            {
                yield return new WaitForSeconds(time);
            }
        }

        /// <summary>
        /// Without a projectile, the hit effect and the callback come Delays[0] after the cast
        /// effect.
        /// </summary>
        protected IEnumerator TargetEffectCoroutine(Transform originalTrans, Transform targetTrans, string castEffect,
            string takenEffect, Action callback)
        {
            //产生攻击效果
            _PoolManager.Spawn(castEffect, originalTrans);

            //延迟
            yield return WaitForSeconds(_effectData.Delays[0]);

            //产生受击效果
            _PoolManager.Spawn(takenEffect, targetTrans);

            //执行回调
            callback?.Invoke();

            //延迟
            yield return WaitForSeconds(_effectData.Delays[1]);
        }

        protected IEnumerator SelfCastCoroutine()
        {
            // Uses only the first effect name and spawns it on the transform the override returns
            // for the caster.
            _PoolManager.Spawn(_effectData.EffectNames[0], GetEffectTarget(Effects.EffectTarget.Caster, null));

            //延迟
            yield return WaitForSeconds(_effectData.Delays[0]);
        }

        /// <summary>
        /// The effect coroutines are yielded directly, so the caller's coroutine resumes only after
        /// the chosen sequence ends. dynamicTarget is passed to GetEffectTarget for both ends, and
        /// callback is invoked only by the modes that have a target.
        /// </summary>
        protected IEnumerator CastParseEffect(Transform dynamicTarget = null, System.Action callback =  null)
        {
            switch (_effectData.Mode)
            {
                case Effects.EffectMode.None:
                    //不做播放
                    break;
                case Effects.EffectMode.CastEffect:
                {
                    var originalTrans = GetEffectTarget(_effectData.EffectTargets[0], dynamicTarget);
                    var targetTrans = GetEffectTarget(_effectData.EffectTargets[1], dynamicTarget);
                    yield return TargetEffectCoroutine(originalTrans, targetTrans,
                        _effectData.EffectNames[0], _effectData.EffectNames[1], callback);
                    break;
                }
                case Effects.EffectMode.Projectile:
                {
                    var originalTrans = GetEffectTarget(_effectData.EffectTargets[0], dynamicTarget);
                    var targetTrans = GetEffectTarget(_effectData.EffectTargets[1], dynamicTarget);

                    yield return ProjectileCoroutine(originalTrans, targetTrans,
                        _effectData.EffectNames[0], _effectData.EffectNames[1], _effectData.EffectNames[2], callback);
                    break;
                }
                case Effects.EffectMode.SelfCast:
                    yield return SelfCastCoroutine();
                    break;
                case Effects.EffectMode.TargetProjectile:
                {
                    var originalTrans = GetEffectTarget(_effectData.EffectTargets[0], dynamicTarget);
                    var targetTrans = GetEffectTarget(_effectData.EffectTargets[1], dynamicTarget);
                    yield return TargetProjectileCoroutine(originalTrans, targetTrans,
                        _effectData.EffectNames, new[] {1, 1, 1}, callback);
                    break;
                }
                case Effects.EffectMode.OriginTargetProject:
                {
                    var originalTrans = GetEffectTarget(_effectData.EffectTargets[0], dynamicTarget);
                    var targetTrans = GetEffectTarget(_effectData.EffectTargets[1], dynamicTarget);
                    yield return TargetProjectileCoroutine(originalTrans, targetTrans,
                        _effectData.EffectNames, new[] {0, 1, 1}, callback);
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The base returns null for every target, so the effect transforms depend entirely on a
        /// subclass override.
        /// </summary>
        protected virtual Transform GetEffectTarget(Effects.EffectTarget target, Transform dynamicTarget)
        {
            //do nothing
            return null;
        }
    
        /// <summary>
        /// defaultDesc must contain at least two SeparateMark marks. For "A@#B@#C" on round 3
        /// (odd), the result is "A&lt;color=#…&gt;B&lt;/color&gt;C"; on an even round C is wrapped
        /// instead. The marks are dropped when the parts are joined.
        /// </summary>
        public string GetOddEventDesc(string defaultDesc)
        {
            var aManager = GameManagerEntry.GetManager<AbilityManager>();
            var str = ColorUtility.ToHtmlStringRGBA(aManager.ConditionHighlightColor);
            var splits = defaultDesc.Split(new[] {SeparateMark}, StringSplitOptions.None);
            if (IsOddRound())
            {
                splits[1] = string.Format("<color=#{0}>{1}</color>", str, splits[1]);
            }
            else
            {
                splits[2] = string.Format("<color=#{0}>{1}</color>", str, splits[2]);
            }

            var sb = new StringBuilder();
            splits.ForEach((desc) => { sb.Append(desc); });
            return sb.ToString();
        }


        /// <summary>
        /// Wraps every percent sign in the highlight color, so "30%" becomes
        /// "30&lt;color=#…&gt;%&lt;/color&gt;", and then deletes all SeparateMark marks.
        /// </summary>
        protected string DealDescription(string desc)
        {
            var aManager = GameManagerEntry.GetManager<AbilityManager>();
            var str = ColorUtility.ToHtmlStringRGBA(aManager.HighlightColor);

            var result = desc.Replace("%", string.Format("<color=#{0}>%</color>", str));

            return result.Replace(SeparateMark, string.Empty);
        }
    }
}
