/*
 * Lays out and animates one role's hand dice in a horizontal bar. Awake turns the "DiceRectArea"
 * child into a world-space rectangle divided into six slots. SetRoleEntity has to come before any
 * other public method, because they all read the role's HandDices and HandDiceChangeCache.
 * BindDiceInfo and UnbindDiceInfo take pooled "HandCard" views from the pool and give them back,
 * linking each view to a dice entity. UpdateDiceUI and UpdateDiceUIForRepatriate empty the change
 * cache, play the destroy, hide and show animations, recentre the row through
 * UpdateDicePositionCoroutine, and finally clear the role's LockSelectDice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIHandDiceSelectionBar : MonoBehaviour
    {
        /// <summary>
        /// Seconds each die takes to slide to its new X in UpdateDicePositionCoroutine.
        /// </summary>
        private const float _UpdatePositionDuration = 0.2f;
        [SerializeField] private float _showEffectDelay;
        [SerializeField] private float _hideEffectDelay;
        [SerializeField] private Transform _diceRepository;
        /// <summary>
        /// Multiplies every X offset in UpdateDicePositionCoroutine. Its sign sets which end of the
        /// row holds index 0, and a value of 0 stacks every die on the centre.
        /// </summary>
        [SerializeField] private int _direction;
        private RoleEntity _roleEntity;
        private Transform _poolRoot;
        private PoolManager _poolManager;
        private Transform _effectRoot;
        public Transform EffectRoot => _effectRoot;

        private void Awake()
        {
            var diceRectArea = transform.Find("DiceRectArea").GetComponent<RectTransform>();
            _effectRoot = diceRectArea;
            _diceRectArea = new DiceRectArea
            {
                Center = diceRectArea.position,
            };
            // GetWorldCorners returns bottom-left, top-left, top-right and bottom-right, so
            // corners 0→1 give the height and 1→2 the width. The width is split into six slots, so
            // a width of 3 gives a DiceWidth of 0.5.
            var corners = new Vector3[4];
            diceRectArea.GetWorldCorners(corners);
            var height = Vector3.Distance(corners[0], corners[1]);
            var width = Vector3.Distance(corners[1], corners[2]);
            _diceRectArea.Size = new Vector2(width, height);
            _diceRectArea.DiceWidth = width / 6;
            _poolRoot = transform.RecursiveFind("ObjectPool");
        }

        private void Start()
        {
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
            // After 0.1 s, every child whose name contains "HandCard" goes back to the pool; the
            // UniRx timer keeps Start from blocking.
            Observable.Timer(System.TimeSpan.FromSeconds(0.1f))
                .Subscribe(_ =>
                {
                    foreach (Transform child in transform)
                    {
                        if (child.name.Contains("HandCard"))
                        {
                            _poolManager.Despawn(child);
                        }
                    }
                });
        }

        public void SetRoleEntity(RoleEntity roleEntity)
        {
            _roleEntity = roleEntity;
        }

        /// <summary>
        /// Reaches only dice now in HandDices, and each one must already be bound, since UIHandDice
        /// is dereferenced.
        /// </summary>
        public void ActivateInteractable(bool activate)
        {
            foreach (var diceEntity in _roleEntity.HandDices)
            {
                diceEntity.UIHandDice.Interactable = activate;
            }
        }


        /// <summary>
        /// World-space geometry of the bar that Awake measures and the layout code reads.
        /// </summary>
        private class DiceRectArea
        {
            public Vector3 Center;
            public Vector2 Size;
            public float DiceWidth;
        }


        private DiceRectArea _diceRectArea;

        private Coroutine AnimateHideDice(UIHandDiceInfo diceInfo)
        {
            return StartCoroutine(AnimateHideDiceCoroutine(diceInfo));
        }

        private Coroutine AnimateShowDice(UIHandDiceInfo diceInfo, bool showReplenish)
        {
            return StartCoroutine(AnimateShowDiceCoroutine(diceInfo, showReplenish, _diceRepository.position,
                diceInfo.Root.position));
        }

        /// <summary>
        /// The effect fires on its own timer after _hideEffectDelay, separate from the animation.
        /// Calling Update(0) applies the "Disappear" state at once; the coroutine then waits one
        /// frame and any transition. After that it waits out the rest of the current loop and hides
        /// the die.
        /// </summary>
        public IEnumerator AnimateHideDiceCoroutine(UIHandDiceInfo diceInfo)
        {
            Observable.Timer(System.TimeSpan.FromSeconds(_hideEffectDelay))
                .Subscribe(_ => { diceInfo.ShowEffect(); });
            var animator = diceInfo.Animator;
            animator.Play("Disappear");
            animator.Update(0);
            yield return null;
            while (animator.IsInTransition(0))
            {
                yield return null;
            }

            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Remaining time in the current loop of the state. For example, a 0.8 s clip at
            // normalizedTime 1.25 has 0.25 done, so the wait is 0.8 × 0.75 = 0.6 s.
            var time = stateInfo.length * (1 - (stateInfo.normalizedTime % 1));
            yield return new WaitForSeconds(time);
            diceInfo.Show(false);
        }

        /// <summary>
        /// When showReplenish is set, a pooled "ReplenishDiceAnimation" is placed at startPos and
        /// moved to endPos over 0.5 s before the die appears. After that it follows the same
        /// appear-and-wait pattern as the hide coroutine.
        /// </summary>
        private IEnumerator AnimateShowDiceCoroutine(UIHandDiceInfo diceInfo, bool showReplenish, Vector3 startPos,
            Vector3 endPos)
        {
            if (showReplenish)
            {
                var replenishDiceAnimation = _poolManager.Spawn("ReplenishDiceAnimation", _poolRoot);
                var replenishDiceTransform = replenishDiceAnimation.transform;
                replenishDiceTransform.position = startPos;
                yield return replenishDiceTransform.DOMove(endPos, 0.5f).SetEase(Ease.OutQuad)
                    .WaitForCompletion();
            }

            diceInfo.Show();
            Observable.Timer(System.TimeSpan.FromSeconds(_showEffectDelay))
                .Subscribe(_ => { diceInfo.ShowEffect(); });
            var animator = diceInfo.Animator;
            animator.Play("Appear");
            animator.Update(0);
            yield return null;
            while (animator.IsInTransition(0))
            {
                yield return null;
            }

            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            var time = stateInfo.length * (1 - (stateInfo.normalizedTime % 1));
            yield return new WaitForSeconds(time);
        }

        /// <summary>
        /// The new view is hidden at once, so it becomes visible only through AnimateShowDice or
        /// UpdateDiceVisibility.
        /// </summary>
        public void BindDiceInfo(DiceEntity diceEntity)
        {
            var uiHandDice = _poolManager.Spawn("HandCard", transform);
            var diceInfo = uiHandDice.GetComponentInChildren<UIHandDiceInfo>();
            diceEntity.UIHandDice = diceInfo;
            diceInfo.DiceEntity = diceEntity;
            diceInfo.ShowImmediate(false);
            Debug.Log($"Bind:{diceEntity.Id} to {diceEntity.UIHandDice.Root.name}");
        }

        /// <summary>
        /// UIHandDice is read before it is nulled. The click handler and both links are cleared so
        /// the pooled view keeps no stale entity.
        /// </summary>
        public void UnbindDiceInfo(DiceEntity diceEntity)
        {
            Debug.Log($"Unbind:{diceEntity.Id} to {diceEntity.UIHandDice.Root.name}");
            _poolManager.Despawn(diceEntity.UIHandDice.Root);
            diceEntity.UIHandDice.OnClick = null;
            diceEntity.UIHandDice.DiceEntity = null;
            diceEntity.UIHandDice = null;
        }


        /// <summary>
        /// Consumes only the Add entries and flies each new die from its site-dice position. All
        /// show coroutines are merged and awaited together. LockSelectDice is cleared even when
        /// nothing was added.
        /// </summary>
        public IEnumerator UpdateDiceUIForRepatriate()
        {
            // The list is copied before the cache is cleared, so clearing does not empty the
            // working list.
            var addDices = _roleEntity.HandDiceChangeCache[DiceChangeAction.Add].ToList();
            _roleEntity.HandDiceChangeCache[DiceChangeAction.Add].Clear();

            if (addDices.Count > 0)
            {
                RefreshDiceInfo();
                yield return UpdateDicePositionCoroutine();
                IObservable<Unit> observable = Observable.Empty<Unit>();
                foreach (var dice in addDices)
                {
                    observable = observable
                        .Merge(AnimateShowDiceCoroutine(dice.UIHandDice, true, dice.UISiteDice.Root.position,
                            dice.UIHandDice.Root.position).ToObservable());
                }

                yield return observable.ToYieldInstruction();
                addDices.Clear();
            }

            _roleEntity.LockSelectDice = false;
        }


        /// <summary>
        /// Empties all three caches and handles them in order: Destroy first, then Remove and Add.
        /// When both Remove and Add are present, the removed dice are hidden and unbound, the row
        /// is refreshed and recentred, and then the added dice are shown.
        /// </summary>
        public IEnumerator UpdateDiceUI(bool showReplenish, bool updatePosition)
        {
            Debug.Log("Update Hand Dice UI Start");
            var removeDices = _roleEntity.HandDiceChangeCache[DiceChangeAction.Remove].ToList();
            var addDices = _roleEntity.HandDiceChangeCache[DiceChangeAction.Add].ToList();
            var destroyDices = _roleEntity.HandDiceChangeCache[DiceChangeAction.Destroy].ToList();

            _roleEntity.HandDiceChangeCache[DiceChangeAction.Remove].Clear();
            _roleEntity.HandDiceChangeCache[DiceChangeAction.Add].Clear();
            _roleEntity.HandDiceChangeCache[DiceChangeAction.Destroy].Clear();


            if (destroyDices.Count != 0)
            {
                Coroutine coroutine = null;
                foreach (var dice in destroyDices)
                {
                    if (dice.UIHandDice.Animator.isActiveAndEnabled == false)
                        Debug.LogError(("HandDice:" + dice.UIHandDice.Root.name + " is deactive"));
                    coroutine = dice.UIHandDice.AnimateDestroy();
                }

                // Only the last coroutine started is awaited. All of them start in the same frame,
                // so this holds only while their animations last equally long.
                yield return coroutine;
                // The row is recentred before the destroyed views go back to the pool.
                yield return UpdateDicePositionCoroutine();
                foreach (var dice in destroyDices)
                {
                    UnbindDiceInfo(dice);
                }

                destroyDices.Clear();
            }

            if (removeDices.Count != 0 && addDices.Count != 0)
            {
                Debug.LogWarning("has Remove and Add at same time");
                Coroutine coroutine = null;
                foreach (var dice in removeDices)
                {
                    coroutine = AnimateHideDice(dice.UIHandDice);
                }

                yield return coroutine;

                foreach (var dice in removeDices)
                {
                    UnbindDiceInfo(dice);
                }

                RefreshDiceInfo();
                yield return UpdateDicePositionCoroutine();

                foreach (var dice in addDices)
                {
                    coroutine = AnimateShowDice(dice.UIHandDice, showReplenish);
                }

                yield return coroutine;
                addDices.ForEach(dice => dice.SetReady());
                removeDices.Clear();
            }
            else if (removeDices.Count > 0)
            {
                Coroutine coroutine = null;
                foreach (var dice in removeDices)
                {
                    coroutine = AnimateHideDice(dice.UIHandDice);
                }

                yield return coroutine;
                // updatePosition has an effect only in this remove-only branch; the other branches
                // always recentre.
                if (updatePosition)
                {
                    yield return UpdateDicePositionCoroutine();
                }

                foreach (var dice in removeDices)
                {
                    UnbindDiceInfo(dice);
                }

                removeDices.Clear();
            }
            else if (addDices.Count > 0)
            {
                RefreshDiceInfo();
                yield return UpdateDicePositionCoroutine();

                Coroutine coroutine = null;
                foreach (var dice in addDices)
                {
                    coroutine = AnimateShowDice(dice.UIHandDice, showReplenish);
                }

                yield return coroutine;
                addDices.ForEach(dice => dice.SetReady());
            }
            else
            {
                // With nothing cached, the views are only refreshed.
                RefreshDiceInfo();
            }

            // Every added die gets OnCardDraw, but only the last one's observable is awaited. With
            // no added dice the instruction stays null, so the yield waits a single frame.
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            foreach (var diceEntity in addDices)
            {
                yieldInstruction = diceEntity.OnCardDraw().ToYieldInstruction();
            }

            yield return yieldInstruction;
            addDices.Clear();
            _roleEntity.LockSelectDice = false;
            Debug.Log("Update Hand Dice UI End");
        }

        public void RefreshDiceInfo()
        {
            for (int i = 0; i < _roleEntity.HandDices.Count; i++)
            {
                _roleEntity.HandDices[i].UIHandDice.Refresh();
            }
        }

        /// <summary>
        /// Centres the row around the bar's X. With 4 dice, DiceWidth 0.5, a centre of 0 and
        /// _direction 1, the start is -1 and the targets are -0.75, -0.25, 0.25 and 0.75. Only X is
        /// tweened, and the wait is on the last tweener, since all share one duration. An empty
        /// hand returns without waiting.
        /// </summary>
        public IEnumerator UpdateDicePositionCoroutine()
        {
            var diceEntities = _roleEntity.HandDices;
            var startPositionX = (_diceRectArea.Center.x) -
                                 _direction * _diceRectArea.DiceWidth * diceEntities.Count(a => true) * .5f;
            var nextPositions = new List<float>();
            for (var i = 0; i < diceEntities.Count; i++)
            {
                var positionX =
                    startPositionX + _direction * (_diceRectArea.DiceWidth * i + _diceRectArea.DiceWidth * .5f);
                nextPositions.Add(positionX);
            }


            if (diceEntities.Count != 0)
            {
                Tweener tweeners = null;
                for (var i = 0; i < diceEntities.Count; i++)
                {
                    tweeners = diceEntities[i].UIHandDice.Root.DOMoveX(nextPositions[i], _UpdatePositionDuration);
                }

                yield return tweeners.WaitForCompletion();
            }
        }

        /// <summary>
        /// Shows every bound hand view at once, with no animation.
        /// </summary>
        public void UpdateDiceVisibility()
        {
            var handDices = _roleEntity.HandDices;
            foreach (var diceEntity in handDices)
            {
                diceEntity.UIHandDice.ShowImmediate();
            }
        }
    }
}
