/*
 * Runs one side of a dice-card battle: it holds two observable dice collections, a hand and a site
 * (the table), and routes damage, armor and ability hooks through the assigned RoleState. Drawing
 * goes from the CardDeck into the hand through AddHandDice. Playing a die (SelectDice) removes it
 * from the hand as a toss, fires buff and ability hooks, then tosses it onto the site. Outgoing
 * damage is worked out on the attacker in a Cast* method, then applied on the enemy in the
 * matching Take* method, and negative effect values are treated as damage. Awake builds the
 * collections and change caches and Start fetches the managers. SetRole must run before any member
 * that reads _roleState, and Enemy must be set before the settle comparisons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using com.ootii.Messages;
using DG.Tweening;
using Sirenix.Utilities;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.Battle.Buff.Entity;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Role
{
    /// <summary>
    /// Subclasses supply the UI handles, death prediction, the hand UI refresh and the first-hand
    /// rule that the shared dice and damage logic below calls into.
    /// </summary>
    public abstract class RoleEntity : MonoBehaviour
    {
        /// <summary>
        /// Assigned only through SetRole; nearly every member dereferences it, so SetRole has to
        /// run first.
        /// </summary>
        protected RoleState _roleState;
        /// <summary>
        /// Its CollectionChanged is wired in Awake to NotifyHandDicesChange, so any add, remove or
        /// clear raises HandDicesChangeListener with the new count.
        /// </summary>
        private ObservableCollection<DiceEntity> _handDices;
        /// <summary>
        /// Its CollectionChanged is wired to NotifySiteDicesChangeEvent, which also fills the site
        /// Add cache and binds site UI on adds.
        /// </summary>
        private ObservableCollection<DiceEntity> _siteDices;
        private Transform _modelHolder;
        private RoleModel _roleModel;
        /// <summary>
        /// Resolved in Start, so it is still null while any Awake runs.
        /// </summary>
        protected BattleManager _battleManager;
        private RoleEntity _enemy;
        /// <summary>
        /// Holds one list per DiceChangeAction value, created in Awake, so indexing by any action
        /// never misses a key; this class only appends to these lists.
        /// </summary>
        private Dictionary<DiceChangeAction, List<DiceEntity>> _handDiceChangeCache;
        private Dictionary<DiceChangeAction, List<DiceEntity>> _siteDiceChangeCache;

        //EventArgs是要传的参数
        public event EventHandler<int> HandDicesChangeListener;
        /// <summary>
        /// Raised with the site count after every site collection change, whatever its kind.
        /// </summary>
        public event EventHandler<int> SiteDicesChangeListener;
        /// <summary>
        /// Not tied to collection events; raised explicitly through NotifyDicesChange with
        /// TotalDice (hand plus site).
        /// </summary>
        public event EventHandler<int> DicesChangeListener;
        /// <summary>
        /// Raised only when NotifyReadyHandCardChange is called.
        /// </summary>
        public event Action ReadyHandDiceListener;

        public RoleModel RoleModel => _roleModel;

        /// <summary>
        /// Only reset here, by ResetSkipRound.
        /// </summary>
        public int SkipRound { get; set; }
        public RoleEntity Enemy
        {
            get => _enemy;
            set => _enemy = value;
        }
 

        public IReadOnlyList<DiceEntity> HandDices => _handDices;
        /// <summary>
        /// Each access builds a new filtered list, so callers get a snapshot that later hand
        /// changes do not affect.
        /// </summary>
        public List<DiceEntity> ReadyHandDices => _handDices.Where(dice => dice.IsReady).ToList();
        public List<DiceEntity> UsableHandDices => _handDices.Where(dice => dice.CanUse).ToList();

        public Dictionary<DiceChangeAction, List<DiceEntity>> HandDiceChangeCache => _handDiceChangeCache;


        public IReadOnlyList<DiceEntity> SiteDices => _siteDices;

        public Dictionary<DiceChangeAction, List<DiceEntity>> SiteDiceChangeCache => _siteDiceChangeCache;

        public RoleState RoleState => _roleState;


        public RoleStatus Status { get; private set; }

        /// <summary>
        /// Sums the current Point of every site die, adds the role's TotalPointPlusMinus, and
        /// floors the result at zero; site dice 3 and 5 with a plus-minus of -10 give -2, which is
        /// returned as 0.
        /// </summary>
        public int TotalPoint
        {
            get
            {
                var totalPoint = 0;
                foreach (var dice in _siteDices)
                {
                    totalPoint += dice.Point;
                }

                totalPoint += _roleState.TotalPointPlusMinus;
                totalPoint = totalPoint < 0 ? 0 : totalPoint;
                return totalPoint;
            }
        }

        public int TotalDice => _handDices.Count + _siteDices.Count;

  

        /// <summary>
        /// Uses each hand die's MaxPoint rather than its rolled Point, giving the best case for the
        /// hand.
        /// </summary>
        public int HandDiceTotalPoint
        {
            get
            {
                int point = 0;
                foreach (var dice in _handDices)
                {
                    point += dice.MaxPoint;
                }

                return point;
            }
        }

        /// <summary>
        /// An Amount-weighted average of EffectMax over the role's card point data, rounded to an
        /// int; EffectMax 6 with Amount 2 and EffectMax 3 with Amount 1 give (12 + 3) / 3 = 5.
        /// </summary>
        public int HandDiceExpectedPoint
        {
            get
            {
                float totalEffect = 0;
                foreach (var data in _roleState.CardPointDatas)
                {
                    totalEffect += data.EffectMax * data.Amount;
                }

                int totalAmount = _roleState.CardPointDatas.Sum(data => data.Amount);

                totalEffect /= totalAmount;

               return Mathf.RoundToInt(totalEffect);
            }
        }

        /// <summary>
        /// Expected total of the next replenish: ReplenishAmount dice, each valued at
        /// HandDiceExpectedPoint.
        /// </summary>
        public int NextSupplyDiceExpectedTotalPoint => _diceSupplier.ReplenishAmount * HandDiceExpectedPoint;

        public DiceSupplier DiceSupplier => _diceSupplier;
        public CardDeck CardDeck => _cardDeck;

       
        /// <summary>
        /// SelectDiceByHand refuses while this is true, and SelectDice overwrites it with its
        /// lockSelect argument, so a locked selection blocks further hand selections until a later
        /// SelectDice call passes false.
        /// </summary>
        public bool LockSelectDice
        {
            get => _lockSelectDice;
            set => _lockSelectDice = value;
        }

        public bool EnableBattle
        {
            get => _enableBattle;
            set => _enableBattle = value;
        }

        private bool _lockSelectDice;

        public RoundTaskManager RoundTaskManager { get; private set; }

        private DiceSupplier _diceSupplier;
        private CardDeck _cardDeck;
        private bool _enableBattle;
        private Animator _animator;
        private AnimationEventTrigger _animationEventTrigger;
        private Transform _damageTakenRoot;
        private PoolManager _poolManager;


        /// <summary>
        /// UIForm must be valid before any site die is added or removed, because binding and
        /// unbinding go through its site bar.
        /// </summary>
        public abstract UIFormRole UIForm { get; }
        public abstract UIFormHud UIHud { get; }

        public abstract UIHandDiceSelectionBar UIHandDiceBar { get; }

        public abstract bool IsDeadEvaluateDamage(int effect);

        /// <summary>
        /// Returns a Coroutine that ReplenishDices and the UI update coroutines yield on, so they
        /// wait for the hand layout to finish.
        /// </summary>
        public abstract Coroutine UpdateHandDicesUI(bool showReplenish = true, bool updatePosition = true);

        public abstract bool IsRoleFirstHand(int round);


        /// <summary>
        /// The order matters: both collections get their handlers before anything can add dice, and
        /// both change caches are filled before any add or remove indexes them.
        /// </summary>
        protected virtual void Awake()
        {
            _handDices = new ObservableCollection<DiceEntity>();
            _handDices.CollectionChanged += NotifyHandDicesChange;
            _siteDices = new ObservableCollection<DiceEntity>();
            _siteDices.CollectionChanged += NotifySiteDicesChangeEvent;

            // Requires a direct child named ModelHolder; if it is absent, Find returns null and
            // the GetComponent call throws.
            _modelHolder = transform.Find("ModelHolder");
            _roleModel = _modelHolder.GetComponent<RoleModel>();

            _diceSupplier = new DiceSupplier();
            _cardDeck = new CardDeck();
            Status = new RoleStatus();
            Status.BindEntity(this);

            RoundTaskManager = new RoundTaskManager();

            _animator = GetComponentInChildren<Animator>();
            _animationEventTrigger = GetComponentInChildren<AnimationEventTrigger>();

            // The parent transform that PlayDamageTakenParticle and PlayCritDamageTakenParticle
            // spawn pooled effects under.
            _damageTakenRoot = transform.RecursiveFind("DamageTakenEffect");

            _handDiceChangeCache = new Dictionary<DiceChangeAction, List<DiceEntity>>();

            // One empty list for each enum value, so later code can index any action without a key
            // check.
            foreach (DiceChangeAction action in Enum.GetValues(typeof(DiceChangeAction)))
            {
                _handDiceChangeCache.Add(action, new List<DiceEntity>());
            }

            _siteDiceChangeCache = new Dictionary<DiceChangeAction, List<DiceEntity>>();

            foreach (DiceChangeAction action in Enum.GetValues(typeof(DiceChangeAction)))
            {
                _siteDiceChangeCache.Add(action, new List<DiceEntity>());
            }
        }


        /// <summary>
        /// Managers are looked up here rather than in Awake; the particle methods need
        /// _poolManager, so they must not run before Start.
        /// </summary>
        private void Start()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
        }


        public void SetRole(RoleState role)
        {
            _roleState = role;
        }

        /// <summary>
        /// Clears statuses only; dice, armor and change caches are left as they are.
        /// </summary>
        public virtual void ResetEnterBattle()
        {
            Status.ClearStatuses();
        }


        /// <summary>
        /// Tops the hand up to BattleConfig.MaxHandDiceAmount; with a maximum of 5 and 2 dice in
        /// hand it asks for 3, and a full hand asks for 0, which ReplenishDices exits on at once.
        /// </summary>
        public IEnumerator FullFillDices(DrawCardType drawCardType)
        {
            var amount = BattleConfig.MaxHandDiceAmount - _handDices.Count;
            yield return ReplenishDices(amount,drawCardType);
        }

        /// <summary>
        /// Draws up to amount cards into the hand and treats the part that would overflow the hand
        /// limit as discards. Each draw that fails adds fatigue. After the hand UI has refreshed,
        /// queued fatigue damage is applied one hit at a time. The optional cards list and action
        /// callback receive every die actually added.
        /// </summary>
        public IEnumerator ReplenishDices(int amount, DrawCardType drawCardType, bool discard = false, List<DiceEntity> cards = null, Action<DiceEntity> action = null)
        {
            Debug.Log("Replenish:" + amount);

            int count = 0;
            var damages = new List<int>();
            // Nothing is drawn and no fatigue is counted when zero dice are requested.
            if (amount == 0)
            {
                yield break;
            }

            // With a full hand and discard off, the call does nothing at all, not even fatigue.
            if (IsFullHandDice()&&discard==false)
            {
                yield break;
            }

            // The overflow becomes discardAmount and the rest is drawn; with a limit of 5, 3 in
            // hand and amount 4, discardAmount is 2 and replenishAmount is 2.
            var discardAmount = HandDices.Count + amount - BattleConfig.MaxHandDiceAmount;
            discardAmount = discardAmount >= 0 ? discardAmount : 0;
            var replenishAmount = amount - discardAmount;

            for (int i = 0; i < replenishAmount; i++)
            {
                // A null result means the deck could not supply a card; that counts as fatigue
                // instead of a draw.
                CardDeck.PresetCardInfo cardInfo = _cardDeck.Next(drawCardType);
                if (cardInfo != null)
                {
                    DiceEntity diceEntity = cardInfo.DiceEntity;
                    AddHandDice(diceEntity);
                    cards?.Add(diceEntity);
                    action?.Invoke(diceEntity);
                    count++;
                }
                else
                {
                    TakeFatigue(damages);
                }
            }


            Debug.Log("Discard Amount:" + discardAmount);

            // Each overflow slot is resolved against the hand size at that moment. With a full
            // hand and discard on, one card is pulled and dropped, and fatigue counts only if the
            // pull fails. With a full hand and discard off, the slot is skipped. Below the limit,
            // a card is pulled without being added and fatigue is counted.
            for (int i = 0; i < discardAmount; i++)
            {
                if (HandDices.Count == BattleConfig.MaxHandDiceAmount)
                {
                    if (discard)
                    {
                        var cardInfo = _cardDeck.Next(drawCardType);
                        if (cardInfo == null)
                        {
                            TakeFatigue(damages);
                        }

                        continue;
                    }
                }
                else
                {
                    _cardDeck.Next(drawCardType);
                    TakeFatigue(damages);
                }
            }

            // The hand layout is awaited before any fatigue damage, so new dice are on screen
            // before the hits land.
            yield return UpdateHandDicesUI();
            Debug.Log("UpdateHandDicesUI");


            // If the role is already dead, the queued fatigue hits are dropped.
            if (IsDead())
            {
                yield break;
            }


            // Hits are applied in queue order with a 1.2 second pause between them. If a hit kills
            // the role, the achievement manager is told of a fatigue death and the loop ends
            // without the pause.
            foreach (var damage in damages)
            {
                DealFatigueDamage(damage);

                UIForm.UITipsCardDeck.TriggerDrawCardEffect();

                if (IsDead())
                {
                    var achievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
                    achievementManager.RaiseRoleFatigueDead(this);
                    break;
                }

                yield return new WaitForSeconds(1.2f);
            }

            Debug.Log("Replenish Finifsh");
        }

        /// <summary>
        /// FatigueValue grows on every call. A damage entry is queued only when the role has
        /// TriggerFatigue, and it is the new value negated, so successive fatigue hits escalate: a
        /// FatigueValue of 2 before the call queues -3.
        /// </summary>
        private void TakeFatigue(List<int> damages)
        {
            _cardDeck.FatigueValue++;
            if (_roleState.TriggerFatigue)
            {
                damages.Add(-_cardDeck.FatigueValue);
            }
        }

        /// <summary>
        /// A zero entry is ignored. Otherwise every passive ability may rewrite the value by ref,
        /// in list order, each one seeing the previous result. The final value is applied as true
        /// damage with the Fatigue HUD style.
        /// </summary>
        private void DealFatigueDamage(int damage)
        {
            Debug.Log("DealFatigueDamage:" + damage);

            if (damage != 0)
            {
                int fatigue = damage;
                foreach (var passiveAbility in _roleState.PassiveAbilities)
                {
                    passiveAbility.RaiseTakeFatigue(ref fatigue);
                }
                TakeTrueEffect(fatigue, true, UIFormHud.HudEffectType.Fatigue);
            }
        }


        /// <summary>
        /// Searches the permanent dice abilities first, then the temporary ones; First throws
        /// InvalidOperationException if neither list has the id.
        /// </summary>
        public DiceAbility GetSpecificDiceAbility(int id)
        {
            var result = _roleState.DiceAbilities.FirstOrDefault(ability => ability.Id == id);
            if (result == null)
            {
                result = _roleState.TmpDiceAbilities.First(ability => ability.Id == id);
            }

            return result;
        }

        /// <summary>
        /// 从Hand选择骰子加入Site
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool SelectDiceByHand(int index, bool lockSelect = false)
        {
            // The player path honours the selection lock; an index outside the hand throws from
            // the indexer.
            if (LockSelectDice)
            {
                Debug.Log("Select Dice Action is Locked");
                return false;
            }

            return SelectDice(_handDices[index], lockSelect);
        }

        /// <summary>
        /// The same locked player path, addressed by die instead of by index.
        /// </summary>
        public bool SelectDiceByHand(DiceEntity diceEntity, bool lockSelect = false)
        {
            if (LockSelectDice)
            {
                Debug.Log("Select Dice Action is Locked");
                return false;
            }

            Debug.Log("SelectDiceByHand:" + diceEntity.Id);

            return SelectDice(diceEntity, lockSelect);
        }


        /// <summary>
        /// Programmatic selection skips the lock check and passes lockSelect false, so a successful
        /// call also clears LockSelectDice.
        /// </summary>
        public bool SelectDiceByProgram(int index) =>
            SelectDice(_handDices[index], false);

        public bool SelectDiceByProgram(DiceEntity diceEntity) => SelectDice(diceEntity, false);

        /// <summary>
        /// 从Hand里移除骰子
        /// </summary>
        /// <param name="index"></param>
        public void RemoveHandDice(int index, DiceEntity.DiceConsumeType consumeType) =>
            RemoveHandDice(_handDices[index], consumeType);

        /// <summary>
        /// The die leaves the hand only if DetermineDiceConsume agrees for this consume type;
        /// otherwise the call has no effect.
        /// </summary>
        public void RemoveHandDice(DiceEntity diceEntity, DiceEntity.DiceConsumeType consumeType)
        {
            bool consume = diceEntity.DetermineDiceConsume(consumeType);
            if (consume)
            {
                RemoveHandDiceNative(diceEntity, consumeType);
            }
        }

        /// <summary>
        /// Performs the removal once consumption is decided. A Toss keeps the die alive, without
        /// OnDestroy or a total-count notice, because it is moving to the site; every other type
        /// destroys it. Every type runs AfterDiceConsume. Destroy also broadcasts "DiceDestroy" and
        /// goes into the Destroy cache, and all other types, Toss included, go into the Remove
        /// cache.
        /// </summary>
        private void RemoveHandDiceNative(DiceEntity diceEntity, DiceEntity.DiceConsumeType consumeType)
        {
            Debug.Log($"Remove HandDice, id:{diceEntity.Id}, UI:{diceEntity.UIHandDice?.name}");

            _handDices.Remove(diceEntity);
            if (consumeType != DiceEntity.DiceConsumeType.Toss)
            {
                NotifyDicesChange();
                diceEntity.OnDestroy();
            }

            diceEntity.DiceAbility.RuntimeAbility.AfterDiceConsume(consumeType);
            if (consumeType == DiceEntity.DiceConsumeType.Destroy)
            {
                MessageDispatcher.SendMessage(this, "DiceDestroy", diceEntity, 0f);
                _handDiceChangeCache[DiceChangeAction.Destroy].Add(diceEntity);
            }
            else
            {
                _handDiceChangeCache[DiceChangeAction.Remove].Add(diceEntity);
            }
        }

        /// <summary>
        /// Walks backwards so each removal does not shift the indices still to visit; dice whose
        /// consume check fails stay in the hand.
        /// </summary>
        public void ClearHandDices(DiceEntity.DiceConsumeType consumeType)
        {
            for (int i = _handDices.Count - 1; i >= 0; i--)
            {
                RemoveHandDice(_handDices[i], consumeType);
            }
        }

        /// <summary>
        /// Walks backwards for the same index-shift reason as ClearHandDices; dice that refuse
        /// consumption remain on the site.
        /// </summary>
        public void ClearSiteDices(DiceEntity.DiceConsumeType consumeType)
        {
            for (int i = _siteDices.Count - 1; i >= 0; i--)
            {
                RemoveSiteDice(_siteDices[i], consumeType);
            }
        }

        /// <summary>
        /// 从Site里移除骰子
        /// </summary>
        /// <param name="index"></param>
        public void RemoveSiteDice(int index, DiceEntity.DiceConsumeType consumeType) =>
            RemoveSiteDice(_siteDices[index], consumeType);

        /// <summary>
        /// Unlike the hand version, this reports whether the die was actually consumed and removed.
        /// </summary>
        public bool RemoveSiteDice(DiceEntity diceEntity, DiceEntity.DiceConsumeType consumeType)
        {
            bool consume = diceEntity.DetermineDiceConsume(consumeType);
            if (consume)
            {
                RemoveSiteDiceNative(diceEntity, consumeType);
            }

            return consume;
        }

        /// <summary>
        /// Site removal always destroys the die, with no Toss exception. The site bar is unbound
        /// here because the site collection handler has no Remove case.
        /// </summary>
        private void RemoveSiteDiceNative(DiceEntity diceEntity, DiceEntity.DiceConsumeType consumeType)
        {
            _siteDices.Remove(diceEntity);
            NotifyDicesChange();
            diceEntity.OnDestroy();
            UIForm.UISiteDiceShowBar.UnbindDiceInfo(diceEntity);


            diceEntity.DiceAbility.RuntimeAbility.AfterDiceConsume(consumeType);
            if (consumeType == DiceEntity.DiceConsumeType.Destroy)
            {
                MessageDispatcher.SendMessage(this, "DiceDestroy", diceEntity, 0f);
                _siteDiceChangeCache[DiceChangeAction.Destroy].Add(diceEntity);
            }
            else
            {
                _siteDiceChangeCache[DiceChangeAction.Remove].Add(diceEntity);
            }
        }


        /// <summary>
        /// Site UI binding and the Add cache entry come from the collection handler fired by Add,
        /// not from this method.
        /// </summary>
        public void AddSiteDice(DiceEntity diceEntity)
        {
            _siteDices.Add(diceEntity);
            diceEntity.PositionType = DiceEntity.DicePositionType.Site;
            NotifyDicesChange();
        }

        /// <summary>
        /// The die is registered in the Add cache and bound to the hand bar before its runtime
        /// ability is re-evaluated and the add-hand hook runs; the total-count notice comes last.
        /// </summary>
        public void AddHandDice(DiceEntity diceEntity)
        {
            _handDices.Add(diceEntity);
            _handDiceChangeCache[DiceChangeAction.Add].Add(diceEntity);
            UIHandDiceBar.BindDiceInfo(diceEntity);
            diceEntity.PositionType = DiceEntity.DicePositionType.Hand;
            diceEntity.DiceAbility.RuntimeAbility.NondeterminacyEvaluate();
            diceEntity.DiceAbility.RuntimeAbility.RaiseAddHand();
            NotifyDicesChange();
        }


        /// <summary>
        /// Plays a hand die. It rejects the die when the site is at MaxSiteDiceAmount or the die
        /// cannot be used. It then counts the toss, sets the lock, removes the die from the hand as
        /// a Toss, and runs buff BeforeTossDice and active ability BeforePlayCard. Next it tosses
        /// the die, with a callback that adds it to the site. Passive toss hooks run once Toss
        /// returns; whether the die is on the site by then depends on when Toss invokes the
        /// callback. A "PlayCard" message goes out at the end. A true result means the play
        /// started.
        /// </summary>
        private bool SelectDice(DiceEntity diceEntity, bool lockSelect = false)
        {
            if (SiteDices.Count >= BattleConfig.MaxSiteDiceAmount)
            {
                Debug.Log("Site Dice is Full");
                return false;
            }

            if (!diceEntity.CanUse)
            {
                return false;
            }

            Debug.Log("Draw Card:" + _handDices.IndexOf(diceEntity));

            DiceSupplier.TossCounter++;

            LockSelectDice = lockSelect;
            var selectedDice = diceEntity;
            RemoveHandDice(selectedDice, DiceEntity.DiceConsumeType.Toss);

            foreach (var buffs in _roleState.BuffCacheDict.Values)
            {
                buffs.ForEach(buff => { buff.BeforeTossDice(selectedDice); });
            }

            foreach (var ability in _roleState.ActiveAbilities)
            {
                ability.RaiseBeforePlayCard(selectedDice);
            }

            selectedDice.Toss(() => { AddSiteDice(selectedDice); });

            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.RaiseDiceToss(selectedDice);
            }

            MessageDispatcher.SendMessage(this, "PlayCard", selectedDice);
            return true;
        }


        /// <summary>
        /// 重投Site场地骰子
        /// </summary>
        /// <param name="index"></param>
        public void RetoosDice(int index)
        {
            // Rerolls a site die in place, without capacity or CanUse checks, then runs every
            // passive toss hook; an index outside the site throws.
            _siteDices[index].Toss();
            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.RaiseDiceToss(_siteDices[index]);
            }
        }

        /// <summary>
        /// A die that is not on the site is logged as an error and ignored.
        /// </summary>
        public void RetoosDice(DiceEntity diceEntity)
        {
            if (!_siteDices.Contains(diceEntity))
            {
                Debug.LogError("Retoos Dice don't exists");
                return;
            }

            diceEntity.Toss();
            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.RaiseDiceToss(diceEntity);
            }
        }

        /// <summary>
        /// Unlike ClearSiteDices, this skips consume checks, AfterDiceConsume and the change
        /// caches. Clear raises a Reset event, which drops every site bar binding at once.
        /// </summary>
        public void ResetSiteDices()
        {
            foreach (var dices in _siteDices)
            {
                dices.OnDestroy();
            }

            _siteDices.Clear();
            NotifyDicesChange();
        }


        public bool IsDead()
        {
            return _roleState.IsDead();
        }


        /// <summary>
        /// TakeEffect returns an array; for magic and true effects, element 0 is both shown on the
        /// HUD and returned.
        /// </summary>
        public int TakeMagicEffect(int effect)
        {
            var result = _roleState.TakeEffect(effect, DamageType.Magic);
            UIHud.ShowEffect(result[0]);
            return result[0];
        }

        public int TakeTrueEffect(int effect) => TakeTrueEffect(effect, true, UIFormHud.HudEffectType.Normal);

        /// <summary>
        /// Applies the value as true damage; showHud false changes the role without any HUD popup.
        /// </summary>
        public int TakeTrueEffect(int effect, bool showHud, UIFormHud.HudEffectType type)
        {
            Debug.Log($"{gameObject.name} take true effect {effect}");
            var result = _roleState.TakeEffect(effect, DamageType.True);

            if (showHud)
            {
                UIHud.ShowEffect(result[0], false, type);
            }

            return result[0];
        }

        public int TakeTrueEffectPercent(float percent, bool showHud, UIFormHud.HudEffectType type = UIFormHud.HudEffectType.Normal)
        {
            var result = _roleState.TakeTrueEffectPercent(percent);
            if (showHud)
            {
                UIHud.ShowEffect(result[0], false, type);
            }

            return result[0];
        }

        /// <summary>
        /// Only negative values, meaning damage, are scaled by this role's magic damage evaluation;
        /// healing or zero passes unchanged, and magic never crits.
        /// </summary>
        public int CastMagicEffect(RoleEntity enemy, int effect)
        {
            var newEffect = effect;
            if (effect < 0)
                newEffect = _roleState.EvaluateMagicDamage(effect);
            return enemy.TakeMagicEffect(newEffect);
        }

        /// <summary>
        /// Crit is rolled only for damage, meaning negative values. The multiplier result is cast
        /// to int, which truncates toward zero: -5 with a 1.5 multiplier gives -7.5, stored as -7.
        /// </summary>
        public DamageInfo CheckCritical(int damage)
        {
            var isCrit = false;
            if (damage < 0)
            {
                isCrit = _roleState.CheckCrit();
            }

            var multiple = !isCrit ? 1f : _roleState.CritMultiple;
            var afterCritDamage = (int) (damage * multiple);

            var damageInfo = new DamageInfo();
            damageInfo.Damage = afterCritDamage;
            damageInfo.IsCritical = isCrit;

            return damageInfo;
        }

        /// <summary>
        /// The sequence is fixed: scale outgoing damage, roll crit, fire RaiseCastDamage only if
        /// the result is still damage, apply it on the enemy, and fire RaiseCrit only after the hit
        /// has landed.
        /// </summary>
        public int CastPhysicalEffect(RoleEntity enemy, int damage)
        {
            Debug.Log($"{gameObject.name} deal {damage} to {enemy.gameObject.name}");

            if (damage < 0)
            {
                damage = _roleState.EvaluatePhysicalDamage(damage);
            }

            var info = CheckCritical(damage);
            if (info.Damage < 0)
            {
                _roleState.RaiseCastDamage(info);
            }


            Debug.Log($"Final {gameObject.name} deal {info.Damage} to {enemy.gameObject.name}");
            var result = enemy.TakePhysicalEffect(info);

            if (info.IsCritical)
            {
                _roleState.RaiseCrit();
            }

            return result;
        }

        /// <summary>
        /// Predicts the magic result without applying it: this role's outgoing scaling, then the
        /// enemy's taken scaling; non-negative values come back unchanged.
        /// </summary>
        public int EvaluateCastMagicEffect(RoleEntity enemy, int effect)
        {
            if (effect >= 0)
                return effect;
            var newEffect = _roleState.EvaluateMagicDamage(effect);
            return enemy.RoleState.EvaluateMagicDamageTaken(newEffect);
        }

        /// <summary>
        /// The physical counterpart of the prediction above; it uses no crit roll, so it gives the
        /// non-critical figure.
        /// </summary>
        public int EvaluateCastPhysicalEffect(RoleEntity enemy, int effect)
        {
            if (effect >= 0)
                return effect;
            var newEffect = _roleState.EvaluatePhysicalDamage(effect);
            return enemy.RoleState.EvaluatePhysicalDamageTaken(newEffect);
        }

        /// <summary>
        /// The physical result array is read by index: element 1 goes to passive abilities and
        /// round tasks, and element 2 is shown and returned. Each passive's result is turned into a
        /// yield instruction but not awaited, so this method does not wait for it.
        /// </summary>
        public int TakePhysicalEffect(DamageInfo info)
        {
            Debug.Log($"{gameObject.name} take effect {info.Damage}");
            var result = _roleState.TakeEffect(info.Damage, DamageType.Physical);

            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.RaiseTakePhysicalEffect(result[1]).ToYieldInstruction();
            }

            RoundTaskManager.RaiseTakeDamage(result[1]);


            UIHud.ShowEffect(result[2], info.IsCritical);

            return result[2];
        }

        /// <summary>
        /// Wraps a raw value as a non-critical hit.
        /// </summary>
        public int TakePhysicalEffect(int effect)
        {
            var info = new DamageInfo();
            info.Damage = effect;
            info.IsCritical = false;
            return TakePhysicalEffect(info);
        }


        /// <summary>
        /// Spawns from the pool under the DamageTakenEffect transform found in Awake.
        /// </summary>
        public void PlayDamageTakenParticle()
        {
            _poolManager.Spawn("DamageTakenEffect", _damageTakenRoot);
        }

        public void PlayCritDamageTakenParticle()
        {
            _poolManager.Spawn("CritDamageTakenEffect", _damageTakenRoot);
        }


        /// <summary>
        /// Virtual; the base version only applies the role state's image to the model.
        /// </summary>
        public virtual void LoadModel()
        {
            _roleModel.SetSurface(_roleState.Image);
        }

        public void UnloadModel()
        {
        }


        public Coroutine UpdateUIAfterSelectDice(bool updatePosition = true)
        {
            return StartCoroutine(UpdateUIAfterSelectDiceCoroutine(updatePosition));
        }

        /// <summary>
        /// The hand refresh is started but never awaited. Site UI starts 0.3 seconds later, and the
        /// coroutine ends 0.2 seconds after that, so it always lasts about 0.5 seconds.
        /// </summary>
        protected IEnumerator UpdateUIAfterSelectDiceCoroutine(bool updatePosition = true)
        {
            var updateHandDicesUI = UpdateHandDicesUI(true,updatePosition);
            yield return new WaitForSeconds(0.3f);
            var updateSiteUI = UIForm.UpdateSiteUI();
            yield return new WaitForSeconds(0.2f);
        }


        /// <summary>
        /// A delay flag means that part waits for the other. Hand delay alone refreshes the site
        /// first, then the hand; site delay alone does the reverse. Both or neither start the two
        /// refreshes together.
        /// </summary>
        public Coroutine UpdateAllUI(bool handDiceDelay, bool siteDiceDelay)
        {
            if (!siteDiceDelay && handDiceDelay)
            {
                return StartCoroutine(UpdateAllUIHandDiceDelayCoroutine());
            }

            if (siteDiceDelay && !handDiceDelay)
            {
                return StartCoroutine(UpdateAllUISiteDiceDelayCoroutine());
            }

            return StartCoroutine(UpdateAllUICoroutine());
        }


        /// <summary>
        /// Both refreshes start before either is yielded on, so they run at the same time and this
        /// waits for both.
        /// </summary>
        private IEnumerator UpdateAllUICoroutine()
        {
            var updateHandDicesUI = UpdateHandDicesUI();
            var updateSiteInfo = UIForm.UpdateSiteUI();

            yield return updateHandDicesUI;
            yield return updateSiteInfo;
        }

        private IEnumerator UpdateAllUIHandDiceDelayCoroutine()
        {
            var updateSiteInfo = UIForm.UpdateSiteUI();


            yield return updateSiteInfo;
            var updateHandDicesUI = UpdateHandDicesUI();
            yield return updateHandDicesUI;
        }

        private IEnumerator UpdateAllUISiteDiceDelayCoroutine()
        {
            var updateHandDicesUI = UpdateHandDicesUI();
            yield return updateHandDicesUI;
            var updateSiteInfo = UIForm.UpdateSiteUI();
            yield return updateSiteInfo;
        }


        public void ResetAllDice()
        {
            ResetSiteDices();
            ResetHandDices();
        }

        /// <summary>
        /// Dice are destroyed and unbound from the hand bar before Clear, since the list is empty
        /// afterwards. Consume hooks and change caches are bypassed.
        /// </summary>
        public void ResetHandDices()
        {
            foreach (var dices in _handDices)
            {
                dices.OnDestroy();
            }

            _handDices.ForEach(dice => UIHandDiceBar.UnbindDiceInfo(dice));
            _handDices.Clear();

            NotifyDicesChange();
        }

        private void NotifyHandDicesChange(object sender, NotifyCollectionChangedEventArgs args)
        {
            HandDicesChangeListener?.Invoke(this, _handDices.Count);
        }

        public void NotifyReadyHandCardChange()
        {
            ReadyHandDiceListener?.Invoke();
        }

        private void NotifyDicesChange()
        {
            DicesChangeListener?.Invoke(this, TotalDice);
        }

        /// <summary>
        /// Add events record the new dice in the site Add cache and bind them to the site bar.
        /// Reset drops all bindings. Other actions only raise the listener, which fires after every
        /// change.
        /// </summary>
        private void NotifySiteDicesChangeEvent(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    var list = args.NewItems.Cast<DiceEntity>();
                    _siteDiceChangeCache[DiceChangeAction.Add].AddRange(list);
                    foreach (var diceParameter in list)
                    {
                        UIForm.UISiteDiceShowBar.BindDiceInfo(diceParameter);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    UIForm.UISiteDiceShowBar.ClearAllBinding();
                    break;
            }

            SiteDicesChangeListener?.Invoke(this, _siteDices.Count);
        }


        /// <summary>
        /// Feeds the BattleManager's current RoundCount into the subclass rule.
        /// </summary>
        public bool IsRoleFirstHand()
        {
            var round = GameManagerEntry.GetManager<BattleManager>().RoundCount;
            return IsRoleFirstHand(round);
        }


        /// <summary>
        /// Both highlight hooks do nothing unless a subclass overrides them.
        /// </summary>
        public virtual void HighlightSelectedDice(int index)
        {
        }

        public virtual void UnHighlightSelectedDice(int index)
        {
        }


        /// <summary>
        /// Statuses tick before the role state does.
        /// </summary>
        public void TickRound()
        {
            Status.TickRound();
            _roleState.TickRound();
        }


        public Coroutine PlayAnimation(string animationName)
        {
            return _animator.PlayAnimation(animationName);
        }

        /// <summary>
        /// Listeners are set on the shared trigger before playing, and they stay set. This overload
        /// leaves any SecondEventListener from an earlier call in place.
        /// </summary>
        public Coroutine PlayAnimation(string animationName, Action firstEventListener)
        {
            _animationEventTrigger.FirstEventListener = firstEventListener;
            return _animator.PlayAnimation(animationName);
        }

        public Coroutine PlayAnimation(string animationName, Action firstEventListener, Action secondEventListener)
        {
            _animationEventTrigger.FirstEventListener = firstEventListener;
            _animationEventTrigger.SecondEventListener = secondEventListener;
            return _animator.PlayAnimation(animationName);
        }

        /// <summary>
        /// The role's Attack is negated into damage and sent by DiceBattleAttackType; True deals
        /// nothing here. This role's passive dice-battle attack hooks run whatever the type.
        /// </summary>
        public void CastDiceBattleEffect(RoleEntity enemy, bool showParticle)
        {
            switch (_roleState.DiceBattleAttackType)
            {
                case DamageType.True:
                    break;
                case DamageType.Magic:
                    CastBattleMagicEffect(enemy, -_roleState.Attack, showParticle);
                    break;
                case DamageType.Physical:

                    CastBattlePhysicalEffect(enemy, -_roleState.Attack, showParticle);
                    break;

            }

            OnTakeDiceBattleAttack();
        }

        /// <summary>
        /// Same scaling as CastMagicEffect, but with the optional particle and no return value.
        /// </summary>
        private void CastBattleMagicEffect(RoleEntity enemy, int effect, bool showParticle)
        {
            var newEffect = effect;
            if (effect < 0)
                newEffect = _roleState.EvaluateMagicDamage(effect);
            enemy.TakeBattleMagicEffect(newEffect, showParticle);
        }

        private int TakeBattleMagicEffect(int effect, bool showParticle)
        {
            var result = _roleState.TakeEffect(effect, DamageType.Magic);
            UIHud.ShowEffect(result[0]);

            if (showParticle)
            {
                PlayDamageTakenParticle();
            }

            return result[0];
        }

        /// <summary>
        /// Starts non-critical. For damage it scales the value, rolls crit and always fires
        /// RaiseCastDamage. RaiseCrit runs after the enemy has taken the hit.
        /// </summary>
        private void CastBattlePhysicalEffect(RoleEntity enemy, int effect, bool showParticle)
        {
            var info = new DamageInfo();
            info.Damage = effect;
            info.IsCritical = false;


            if (effect < 0)
            {
                info.Damage = _roleState.EvaluatePhysicalDamage(info.Damage);
                info = CheckCritical(info.Damage);
                _roleState.RaiseCastDamage(info);
            }

            Debug.Log($"{gameObject.name} deal Battle Damage {info.Damage} to {enemy.gameObject.name}");
            enemy.TakeBattlePhysicalEffect(info, showParticle);

            if (info.IsCritical)
            {
                _roleState.RaiseCrit();
            }
        }

        /// <summary>
        /// Mirrors TakePhysicalEffect: element 1 feeds passives and round tasks, and element 2 is
        /// displayed and returned. The particle, when requested, is the crit or normal version to
        /// match the hit.
        /// </summary>
        private int TakeBattlePhysicalEffect(DamageInfo info, bool showParticle)
        {
            var result = _roleState.TakeEffect(info.Damage, DamageType.Physical);

            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.RaiseTakePhysicalEffect(result[1]).ToYieldInstruction();
            }


            RoundTaskManager.RaiseTakeDamage(result[1]);
            UIHud.ShowEffect(result[2], info.IsCritical);

            if (showParticle)
            {
                if (info.IsCritical)
                {
                    PlayCritDamageTakenParticle();
                }
                else
                {
                    PlayDamageTakenParticle();
                }
            }

            return result[2];
        }


        /// <summary>
        /// Min throws InvalidOperationException when the role has no card point data.
        /// </summary>
        public int GetCardTypeMinPoint()
        {
            return _roleState.CardPointDatas.Min(data => data.EffectMax);
        }

        public int RandomGetHandDiceIndex()
        {
            return ZzRandom.Range(0, _handDices.Count);
        }

        public virtual void EndTurn()
        {
        }

        private void OnTakeDiceBattleAttack()
        {
            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.RaiseTakeDiceBattleAttack();
            }
        }

        /// <summary>
        /// Yields each passive's result in turn, so one passive finishes before the next starts.
        /// </summary>
        public IEnumerator OnTakeDiceBattleEffect()
        {
            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseTakeDiceBattleEffect();
            }
        }


        /// <summary>
        /// Positive means this role is ahead; 12 against the enemy's 9 returns 3. Enemy must be
        /// assigned.
        /// </summary>
        public int GetComparePoint()
        {
            return TotalPoint - _enemy.TotalPoint;
        }

        /// <summary>
        /// For any pair of totals, exactly one of win, lose and draw holds.
        /// </summary>
        public bool IsSettleWin()
        {
            return TotalPoint > _enemy.TotalPoint;
        }

        public bool IsSettleLose()
        {
            return TotalPoint < _enemy.TotalPoint;
        }

        public bool IsSettleDraw()
        {
            return TotalPoint == _enemy.TotalPoint;
        }

        /// <summary>
        /// Ticks every hand die, then every site die.
        /// </summary>
        public void TickAction()
        {
            foreach (var dice in _handDices)
            {
                dice.TickAction();
            }

            foreach (var dice in _siteDices)
            {
                dice.TickAction();
            }
        }


        /// <summary>
        /// Dice with a positive RoundCount count as triggerable; the result is a fresh list.
        /// </summary>
        public List<DiceEntity> GetTriggerableHandDice()
        {
            return _handDices.Where(dice => dice.RoundCount > 0).ToList();
        }

        public List<DiceEntity> GetTriggerableSiteDice()
        {
            return _siteDices.Where(dice => dice.RoundCount > 0).ToList();
        }

        public int GetSiteDiceAveragePoint()
        {
            int point = 0;
            foreach (var dice in _siteDices)
            {
                point += dice.Point;
            }

            return point;
        }

        /// <summary>
        /// Sums hand MaxPoint and halves with integer division, so a sum of 7 returns 3.
        /// </summary>
        public int GetHandDiceAveragePoint()
        {
            int point = 0;
            foreach (var dice in _handDices)
            {
                point += dice.MaxPoint;
            }

            return point / 2;
        }

        /// <summary>
        /// Adds a Round-type modifier to Attack; the round argument, -1 by default, is handed to
        /// AttributeModifier unchanged.
        /// </summary>
        public void ModifyAttack(int attack, int round = -1)
        {
            var attr = RoleState.GetAttribute(AttributeName.Attack);
            var modifier = new AttributeModifier(attack, 0, round);
            attr.AddModifier(ModifierType.Round, modifier);
        }


        /// <summary>
        /// Hand dice evaluations are included only on request; site dice and passive abilities are
        /// always added in.
        /// </summary>
        public AbilityEvaluation GetEvaluation(bool includeHandDice)
        {
            var result = new AbilityEvaluation();

            if (includeHandDice)
            {
                foreach (var dice in _handDices)
                {
                    result.Add(dice.DiceAbility.RuntimeAbility.Evaluation);
                }
            }

            foreach (var dice in _siteDices)
            {
                result.Add(dice.DiceAbility.RuntimeAbility.Evaluation);
            }

            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                result.Add(passiveAbility.Evaluation);
            }

            return result;
        }

        public void EvaluateWin()
        {
            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.EvaluateWin();
            }
        }

        public void EvaluateFail()
        {
            foreach (var passiveAbility in _roleState.PassiveAbilities)
            {
                passiveAbility.EvaluateFail();
            }
        }

        /// <summary>
        /// Combines the current site total with the evaluation from site dice and passives only.
        /// </summary>
        public int GetEvaluateSiteTotalPoint()
        {
            var evaluation = GetEvaluation(false);

            return TotalPoint + evaluation.Point;
        }

        /// <summary>
        /// Starts from the best-case hand total (MaxPoint) and adds the evaluation from hand dice,
        /// site dice and passives.
        /// </summary>
        public int GetEvaluateHandTotalPoint()
        {
            var evaluation = GetEvaluation(true);
            return HandDiceTotalPoint + evaluation.Point;
        }

        /// <summary>
        /// 手牌加上评价期望值
        /// </summary>
        /// <returns></returns>
        public int EvaluateHandTotalPointWithReplenish()
        {
            // Expected replenish points count only while the hand has room; a full hand returns
            // the plain evaluated hand total.
            if (HandDices.Count < BattleConfig.MaxHandDiceAmount)
            {
                return GetEvaluateHandTotalPoint() + NextSupplyDiceExpectedTotalPoint;
            }

            return GetEvaluateHandTotalPoint();
        }

        /// <summary>
        /// Always uses physical scaling of Attack, then adds the negated SelfAttack evaluation.
        /// With Attack 5 scaled to -5 and SelfAttack 2, the result is -7.
        /// </summary>
        public int EvaluateBattleDamage(bool includeHandDice)
        {
            var reform = -GetEvaluation(includeHandDice).SelfAttack;
            var realEffect = _roleState.EvaluatePhysicalDamage(-_roleState.Attack);
            return realEffect + reform;
        }

        /// <summary>
        /// All three must hold: some hand die can be used, the site has space, and the supplier
        /// allows a toss.
        /// </summary>
        public bool CanTossDice()
        {
            return UsableHandDices.Count > 0 && _siteDices.Count < BattleConfig.MaxSiteDiceAmount && _diceSupplier.CanToss();
        }

        /// <summary>
        /// 是否可以从卡牌放入场地
        /// </summary>
        /// <returns></returns>
        public bool CanPlayCardByAbility()
        {
            // Looser than CanTossDice: any hand die counts, and neither CanUse nor the supplier is
            // checked.
            return _handDices.Count > 0 && _siteDices.Count < BattleConfig.MaxSiteDiceAmount;
        }

        /// <summary>
        /// 获得最终护盾数量
        /// </summary>
        /// <param name="armorNum"></param>
        /// <returns></returns>
        public int GainArmor(int armorNum)
        {
            // Zero or negative amounts go to ReduceArmor. Otherwise the amount becomes ArmorGain's
            // base, the modified MaxValue is clamped at zero and added to armor. A gain of 4 that
            // modifiers turn into 6 adds and returns 6.
            if (armorNum <= 0)
            {
                return ReduceArmor(armorNum);
            }

            var gain = _roleState.GetAttribute(AttributeName.ArmorGain);
            gain.BaseValue = armorNum;
            var armorAttr = _roleState.GetAttribute(AttributeName.Armor);
            var finalValue = Mathf.Clamp((int) gain.MaxValue, 0, int.MaxValue);
            armorAttr.BaseValue += finalValue;
            return finalValue;
        }

        /// <summary>
        /// The base value never drops below zero. The return is the change in current armor, so
        /// base 3 hit by -5 ends at 0 and reports the resulting drop.
        /// </summary>
        private int ReduceArmor(int armor)
        {
            var armorAttr = _roleState.GetAttribute(AttributeName.Armor);
            var before = (int) armorAttr.CurrentValue;
            armorAttr.BaseValue = Mathf.Max((int) armorAttr.BaseValue + armor, 0);

            return (int) armorAttr.CurrentValue - before;
        }


        /// <summary>
        /// Sets armor's base straight to InitArmor's modified MaxValue, replacing whatever armor
        /// was left.
        /// </summary>
        public void ResetArmor()
        {
            var armorAttr = _roleState.GetAttribute(AttributeName.Armor);
            var initArmor = _roleState.GetAttribute(AttributeName.InitArmor);
            var value = initArmor.MaxValue;
            armorAttr.BaseValue = value;
        }

        /// <summary>
        /// Waits die by die until layer 0 of its UI animator reaches normalizedTime 1, hand before
        /// site. Neither collection may change while this runs, or the enumerator throws on its
        /// next step.
        /// </summary>
        public IEnumerator WaitAllDiceAnimation()
        {
            Debug.Log("Wait Dice Animation");

            foreach (var handDice in _handDices)
            {
                var stateInfo = handDice.UIHandDice.Animator.GetCurrentAnimatorStateInfo(0);
                while (stateInfo.normalizedTime < 1)
                {
                    yield return null;
                    stateInfo = handDice.UIHandDice.Animator.GetCurrentAnimatorStateInfo(0);
                }
            }

            foreach (var siteDice in _siteDices)
            {
                var stateInfo = siteDice.UISiteDice.Animator.GetCurrentAnimatorStateInfo(0);
                while (stateInfo.normalizedTime < 1)
                {
                    yield return null;
                    stateInfo = siteDice.UISiteDice.Animator.GetCurrentAnimatorStateInfo(0);
                }
            }

            Debug.Log("Wait Dice Animation Finish");
        }

        /// <summary>
        /// Each HP change triggers a death check; pair it with UnbindAttributeListener so the
        /// handler is not left attached.
        /// </summary>
        public void BindAttributeListener()
        {
            var hp = _roleState.GetAttribute(AttributeName.Hp);
            hp.AddListener(HandleHpChangeEvent, true);
        }

        public void UnbindAttributeListener()
        {
            var hp = _roleState.GetAttribute(AttributeName.Hp);
            hp.RemoveListener(HandleHpChangeEvent);
        }

        private void HandleHpChangeEvent(object sender, AttributeChangeEventArgs attributeChangeEventArgs)
        {
            CheckRoleDead();
        }

        /// <summary>
        /// When dead, sends "Die" to the main procedure owner; every call while dead sends it
        /// again.
        /// </summary>
        public void CheckRoleDead()
        {
            if (IsDead())
            {
                var procedureManager = GameManagerEntry.GetManager<MainProcedureManager>();
                procedureManager.ProcedureOwner.SendEvent("Die");
            }
        }

        public void ResetSkipRound()
        {
            SkipRound = 0;
        }

        /// <summary>
        /// Defending is allowed only while the site is empty.
        /// </summary>
        public bool CanDefense()
        {
            return _siteDices.Count == 0;
        }

        /// <summary>
        /// A frozen role cannot defend. Otherwise a Round-type modifier built from
        /// DefenseDamageTaken goes onto PhysicalDamageTaken for the current round, and the defense
        /// UI is shown.
        /// </summary>
        public void Defense()
        {
            if (Status.IsInStatus(StatusName.Freeze))
            {
                return;
            }

            var modifier =
                new AttributeModifier(0, _roleState.DefenseDamageTaken, Modifier.CurrentRound);
            var tmpDefense = _roleState.GetAttribute(AttributeName.PhysicalDamageTaken);
            tmpDefense.AddModifier(ModifierType.Round, modifier);
            UIForm.ShowDefense();
        }

        public bool CanAddHandCard()
        {
            return MaxCountAddHandCard() > 0;
        }

        /// <summary>
        /// The result is negative if the hand is somehow over the limit, in which case
        /// CanAddHandCard is false.
        /// </summary>
        public int MaxCountAddHandCard()
        {
            return BattleConfig.MaxHandDiceAmount - HandDices.Count;
        }

        /// <summary>
        /// Compares for equality only, so a hand above the limit is not reported as full.
        /// </summary>
        public bool IsFullHandDice()
        {
            return HandDices.Count == BattleConfig.MaxHandDiceAmount;
        }

        public bool IsFullSiteCard()
        {
            return SiteDices.Count == BattleConfig.MaxSiteDiceAmount;
        }

        /// <summary>
        /// Logs each site point, the plus-minus adjustment and the clamped TotalPoint for
        /// debugging.
        /// </summary>
        public void PrintTotalPoint()
        {
            var str = new StringBuilder();
            foreach (var dice in _siteDices)
            {
                str.Append($"<{dice.Point}>,");
            }

            str.Append($" PlusMinus:{_roleState.TotalPointPlusMinus}");
            str.Append($" Total:{TotalPoint}");
            Debug.Log("Print Total:" + str);
        }
    }
}
