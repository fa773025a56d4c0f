/*
 * Manages a fixed set of dice slot UIs that sit as children of this object and binds them to a
 * role's site dice. Awake wraps each child whose name contains SiteDice in a UISiteDiceInfo, puts
 * it in the unused list and records its world position as a preset slot. BindDiceInfo and
 * UnbindDiceInfo move infos between the used and unused lists. AnimateUpdateUI drains the role's
 * change cache of added, removed and destroyed dice; it plays destroy, appear or disappear
 * animations, slides dice along the presets and calls the total point callback. UpdateUIImmediate
 * and UpdateDiceVisibility apply the same state without animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UISiteDiceShowBar : MonoBehaviour
    {
        /// <summary>
        /// Seconds between the start of an appear and the spawn of the slot effect;
        /// _hideEffectDelay does the same for disappear.
        /// </summary>
        [SerializeField] private float _showEffectDelay;
        [SerializeField] private float _hideEffectDelay;
        private List<UISiteDiceInfo> _siteDiceInfos;
        private List<UISiteDiceInfo> _unusedSiteDiceInfos;
        private RoleEntity _roleEntity;
        /// <summary>
        /// World positions of the slots in child order. A dice with list position or SiteIndex i is
        /// placed at entry i.
        /// </summary>
        private List<Vector3> _presetDicePosition;
        private Transform _poolRoot;

        public List<UISiteDiceInfo> SiteDiceInfos => _siteDiceInfos;
        public List<UISiteDiceInfo> UnusedSiteDiceInfos => _unusedSiteDiceInfos;

        public Transform PoolRoot => _poolRoot;

        private void Awake()
        {
            _siteDiceInfos = new List<UISiteDiceInfo>();
            _unusedSiteDiceInfos = new List<UISiteDiceInfo>();
            _presetDicePosition = new List<Vector3>();
            foreach (Transform child in transform)
            {
                if (!child.name.Contains("SiteDice")) continue;
                var diceInfo = new UISiteDiceInfo(child);
                _unusedSiteDiceInfos.Add(diceInfo);
                _presetDicePosition.Add(child.position);
            }

            _poolRoot = transform.RecursiveFind("ObjectPool");
        }

        public void SetRoleEntity(RoleEntity roleEntity)
        {
            _roleEntity = roleEntity;
            // Only infos that are unused at this moment receive the role and enabled tips.
            foreach (var siteDiceInfo in _unusedSiteDiceInfos)
            {
                siteDiceInfo.UITipsSiteDice.Role = roleEntity;
                siteDiceInfo.UITipsSiteDice.enabled = true;
            }
        }

        public void UnbindDiceInfo(DiceEntity diceEntity)
        {
            // The info goes to the end of the unused list, and its visuals are not hidden here.
            _unusedSiteDiceInfos.Add(diceEntity.UISiteDice);
            _siteDiceInfos.Remove(diceEntity.UISiteDice);
        }

        /// <summary>
        ///     对骰子进行绑定UI
        /// </summary>
        public void BindDiceInfo(DiceEntity diceEntity)
        {
            // Takes the first free info. With none left, the list indexer throws
            // ArgumentOutOfRangeException.
            diceEntity.UISiteDice = _unusedSiteDiceInfos[0];
            // Index records the slot the info currently stands in, and UpdateDicePositionCoroutine
            // later builds its slide path from it.
            diceEntity.UISiteDice.Index = diceEntity.SiteIndex;
            _siteDiceInfos.Add(diceEntity.UISiteDice);
            _unusedSiteDiceInfos.Remove(diceEntity.UISiteDice);
            // Reset zeroes the point so the first refresh counts up from zero.
            diceEntity.UISiteDice.Reset();
        }

        private void RefreshDiceInfo()
        {
            for (var i = 0; i < _roleEntity.SiteDices.Count; i++)
                _roleEntity.SiteDices[i].UISiteDice.Refresh();
        }

        public void ClearAllBinding()
        {
            // Every bound info returns to the unused list, while the dice keep their UISiteDice
            // references.
            _unusedSiteDiceInfos.AddRange(_siteDiceInfos);
            _siteDiceInfos.Clear();
        }

        public IEnumerator AnimateUpdateUI(Action updateTotalPointAction)
        {
            // The changes are copied and the cache cleared up front, so changes made while this
            // coroutine waits are left for the next call.
            var addDices = _roleEntity.SiteDiceChangeCache[DiceChangeAction.Add].ToList();
            var removeDices = _roleEntity.SiteDiceChangeCache[DiceChangeAction.Remove].ToList();
            var destroyDices = _roleEntity.SiteDiceChangeCache[DiceChangeAction.Destroy].ToList();
            _roleEntity.SiteDiceChangeCache[DiceChangeAction.Add].Clear();
            _roleEntity.SiteDiceChangeCache[DiceChangeAction.Remove].Clear();
            _roleEntity.SiteDiceChangeCache[DiceChangeAction.Destroy].Clear();
            // A batch holding both adds and removes is logged and dropped, and its cache entries
            // are already cleared by then.
            if (addDices.Count != 0 && removeDices.Count != 0)
            {
                Debug.LogError("Error, check situation");
                yield break;
            }

            if (destroyDices.Count != 0)
            {
                Coroutine coroutine = null;
                // All destroy animations start together, but only the coroutine of the last one
                // started is awaited.
                foreach (var diceEntity in destroyDices) coroutine = diceEntity.UISiteDice.AnimateDestroy();
                yield return coroutine;
                updateTotalPointAction();
                yield return StartCoroutine(UpdateDicePositionCoroutine());
                destroyDices.Clear();
            }

            if (addDices.Count != 0)
            {
                // Existing dice slide to their new slots first; then every dice is refreshed and
                // the new ones appear.
                yield return StartCoroutine(UpdateDicePositionCoroutine());
                RefreshDiceInfo();
                Coroutine coroutine = null;
                foreach (var diceEntity in addDices)
                    coroutine = StartCoroutine(AnimateShowDiceCoroutine(diceEntity.UISiteDice));
                // The total point updates 0.6 seconds after the appears start, without waiting for
                // them to finish.
                Observable.Timer(TimeSpan.FromSeconds(0.6f)).Subscribe(_ => { updateTotalPointAction(); });
                yield return coroutine;
            }
            else if (removeDices.Count != 0)
            {
                Coroutine coroutine = null;
                foreach (var diceEntity in removeDices)
                {
                    // Infos that are already hidden are skipped. If every one is hidden, coroutine
                    // stays null and the yield only waits one frame.
                    if (!diceEntity.UISiteDice.IsVisible()) continue;
                    coroutine = StartCoroutine(AnimateHideDiceCoroutine(diceEntity.UISiteDice));
                }

                yield return coroutine;
                updateTotalPointAction();
                yield return StartCoroutine(UpdateDicePositionCoroutine());
            }
            else
            {
                // With no structural change, only points, icons and highlights are refreshed.
                RefreshDiceInfo();
                updateTotalPointAction();
            }
        }

        private IEnumerator AnimateShowDiceCoroutine(UISiteDiceInfo diceInfo)
        {
            diceInfo.Show(true);
            diceInfo.ShowParticleToTotalPoint();
            Observable
                .Timer(TimeSpan.FromSeconds(_showEffectDelay)).Subscribe(_ => { diceInfo.ShowEffect(); });
            var animator = diceInfo.Animator;
            animator.Play("Appear");
            // Update(0) applies the Play at once, so the state info read after the transitions
            // reflects Appear.
            animator.Update(0);
            yield return null;
            while (animator.IsInTransition(0)) yield return null;
            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Time left in the current loop. For example, length 1.2 s at normalized time 0.25
            // leaves 1.2 × 0.75 = 0.9 s.
            var time = stateInfo.length * (1 - stateInfo.normalizedTime % 1);
            yield return new WaitForSeconds(time);
        }

        public IEnumerator AnimateHideDiceCoroutine(UISiteDiceInfo siteDiceInfo)
        {
            Observable.Timer(TimeSpan.FromSeconds(_hideEffectDelay))
                .Subscribe(_ => { siteDiceInfo.ShowEffect(); });
            var animator = siteDiceInfo.Animator;
            animator.Play("Disappear");
            animator.Update(0);
            yield return null;
            while (animator.IsInTransition(0)) yield return null;
            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            var time = stateInfo.length * (1 - stateInfo.normalizedTime % 1);
            yield return new WaitForSeconds(time);
            // The root is hidden only after Disappear has played out.
            siteDiceInfo.Show(false);
            yield return null;
        }

        /// <summary>
        ///     按预设UI位置依次排列骰子
        /// </summary>
        private void UpdateDicePositionByPreset()
        {
            // Dice are placed by their position in SiteDices, not by SiteIndex.
            for (var i = 0; i < _roleEntity.SiteDices.Count; i++)
            {
                var diceEntity = _roleEntity.SiteDices[i];
                diceEntity.UISiteDice.Root.position = _presetDicePosition[i];
                diceEntity.UISiteDice.Show(true);
            }
        }

        /// <summary>
        ///     动画移动骰子UI位置
        /// </summary>
        private IEnumerator UpdateDicePositionCoroutine()
        {
            var siteDices = _roleEntity.SiteDices;
            if (siteDices.Count == 0) yield break;
            Tweener tweener = null;
            for (var i = 0; i < siteDices.Count; i++)
            {
                var diceEntity = siteDices[i];
                // The path takes the preset slots from SiteIndex up to the old Index, adds the
                // current position and reverses the list. The dice then runs from where it is,
                // through each slot, to its new one; for example, SiteIndex 1 and Index 3 give
                // current, p3, p2, p1.
                var posList = _presetDicePosition.GetRange(diceEntity.SiteIndex,
                    diceEntity.UISiteDice.Index - diceEntity.SiteIndex + 1);
                posList.Add(diceEntity.UISiteDice.Root.position);
                posList.Reverse();
                diceEntity.UISiteDice.Index = diceEntity.SiteIndex;
                tweener = diceEntity.UISiteDice.Root.DOPath(posList.ToArray(), 0.2f, PathType.CatmullRom,
                    PathMode.Ignore);
            }

            // Every tween lasts 0.2 seconds, so waiting on the last one created waits about as
            // long as all of them.
            yield return tweener.WaitForCompletion();
        }


        public void UpdateUIImmediate()
        {
            RefreshDiceInfo();
            UpdateDicePositionByPreset();
            // Unused infos are hidden and the whole change cache is emptied, so a later
            // AnimateUpdateUI replays nothing.
            foreach (var info in _unusedSiteDiceInfos) info.Show(false);
            foreach (var dices in _roleEntity.SiteDiceChangeCache.Values) dices.Clear();
        }

        public void UpdateDiceVisibility()
        {
            // ShowImmediate also bumps each info's request counter, cancelling any hide that is
            // still waiting.
            foreach (var diceInfo in _siteDiceInfos) diceInfo.ShowImmediate(true);
            foreach (var diceInfo in _unusedSiteDiceInfos) diceInfo.ShowImmediate(false);
        }
    }
}
