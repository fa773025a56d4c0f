/*
 * Maintains a role's battle deck as an ordered queue of PresetCardInfo, where index 0 is the next
 * card drawn. Reset must run first, because it creates the queue and the lookup tables. It fills
 * the deck from the role's card point data, or from learn-level data for a non-player role in a
 * learn level. The mutating methods keep three views in step: the queue, the per-loader-type
 * PresetCards lists in CardLoaderStats, and AbilityCounter, which counts cards per ability Id.
 * Changes to queue size are reported to the deck-change listener as (before, after) counts, while
 * the draw listener is deferred to the next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.BattleLearn;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle
{
    public class CardDeck
    {
        /// <summary>
        /// Where new cards go in the queue, used by AddTrapCard, AddCard and RecycleCards. Prepend
        /// puts the batch at index 0 in its own order, and Append puts it at the tail. Random
        /// inserts each card on its own, so the batch does not keep its order.
        /// </summary>
        public enum AddCardPos
        {
            Prepend,
            Append,
            Random
        }

        /// <summary>
        /// Chooses which non-Fourth cards ChangeToTrapCard converts. Front and Back take from the
        /// ends of the queue, Random picks at random, and the three type values take the earliest
        /// cards of one loader type.
        /// </summary>
        public enum ChangeCardAction
        {
            Front,
            Back,
            Random,
            FirstType,
            SecondType,
            ThirdType
        }

        /// <summary>
        /// One card in the deck. Id is the ability Id it carries, and 0 means no ability.
        /// PresetPoint defaults to -1 when no point is given.
        /// </summary>
        public class PresetCardInfo
        {
            public CardPointEntity CardType;
            public int Id;
            public DiceEntity DiceEntity;
            public int PresetPoint = -1;

            public PresetCardInfo(RoleEntity owner, CardPointEntity cardType, int id, int presetPoint = -1)
            {
                CardType = cardType;
                Id = id;
                PresetPoint = presetPoint;
                // The DiceEntity is built once here from the card type and Id at construction, so
                // later changes to CardType or Id do not rebuild it.
                DiceEntity = DiceEntity.Create(owner, id, cardType.LoaderType, cardType.EffectMin, cardType.EffectMax, PresetPoint, false);
            }
        }

        /// <summary>
        /// Per-loader-type record. PresetCards holds the cards of this loader type currently in the
        /// queue, and PreviewCard is a separate card that is not in the queue.
        /// </summary>
        public class CardLoaderStat
        {
            public CardPointEntity CardPointEntity;
            public PresetCardInfo PreviewCard;
            public List<PresetCardInfo> PresetCards = new List<PresetCardInfo>();

            public CardLoaderStat(CardPointEntity cardPointEntity, RoleEntity owner)
            {
                CardPointEntity = cardPointEntity;
                // The preview always carries the type's bound ability, whatever the queued cards
                // of this type carry.
                PreviewCard = new PresetCardInfo(owner, CardPointEntity, CardPointEntity.BindAbility);
            }
        }

        /// <summary>
        /// The draw queue. Index 0 is drawn by Next, and its order is the draw order.
        /// </summary>
        private List<PresetCardInfo> _cardInfoQueue;

        /// <summary>
        /// Maps an ability Id to the number of queued cards carrying it. Key 0 counts cards without
        /// an ability, and every DiceAbility of the owner has a key, even with a count of zero.
        /// </summary>
        private Dictionary<int, int> _abilityCounter;
        /// <summary>
        /// Cleared to 0 on each Reset.
        /// </summary>
        public int FatigueValue;
        /// <summary>
        /// Multicast handler called with (count before, count after) when the queue changes size.
        /// It is called with (0, 0) when a draw hits an empty deck.
        /// </summary>
        private Action<int, int> _deckChangeListener;
        public Action<PresetCardInfo, DrawCardType> DrawCardListener;
        private RoleEntity _owner;

        public Dictionary<int, int> AbilityCounter => _abilityCounter;
        public Dictionary<DiceLoaderType, CardLoaderStat> CardLoaderStats { get; private set; }


        /// <summary>
        /// Rebuilds all deck state for a role. Everything built before is dropped, including cards
        /// that were added or converted. Listeners stay registered and are told (count, count) at
        /// the end.
        /// </summary>
        public void Reset(RoleEntity roleEntity)
        {
            _owner = roleEntity;
            CardLoaderStats = new Dictionary<DiceLoaderType, CardLoaderStat>();
            _abilityCounter = new Dictionary<int, int>();
            var battleManager = GameManagerEntry.GetManager<BattleManager>();

            if (battleManager.IsLearnLevel && !_owner.RoleState.IsPlayer)
            {
                SetLearnCardDeck();
            }
            else
            {
                SetNormalCardDeck();
            }

            FatigueValue = 0;
            _deckChangeListener?.Invoke(_cardInfoQueue.Count, _cardInfoQueue.Count);
        }

        /// <summary>
        /// Builds one batch per CardPointEntity. Its first AttachNum cards carry the bound ability
        /// and the rest carry Id 0. Example: Amount 5 with AttachNum 3 gives Ids [a, a, a, 0, 0],
        /// so the counter gets a=3 and 0=2. With AttachNum 7, Take(5) gives five a.
        /// </summary>
        private void SetNormalCardDeck()
        {
            var tmpAbilityCounter = new List<int>();
            var tmpPresetInfos = new List<PresetCardInfo>();
            _owner.RoleState.CardPointDatas.ForEach(data =>
            {
                // Adding a second CardPointEntity with the same LoaderType makes Dictionary.Add
                // throw.
                CardLoaderStats.Add(data.LoaderType, new CardLoaderStat(data, _owner));
                var presetCardPoints = Enumerable.Repeat(data, data.Amount);
                Debug.Log($"Card {data.LoaderType} Bind Id:{data.BindAbility}");
                // First throws when the role has no DiceAbility whose Id matches BindAbility.
                var ability = _owner.RoleState.DiceAbilities.First(diceAbility => diceAbility.Id == data.BindAbility);
                List<int> abilities = Enumerable.Repeat(ability.Id, ability.AttachNum.Value).Take(data.Amount).ToList();
                if (abilities.Count < data.Amount) abilities.AddRange(Enumerable.Repeat(0, data.Amount - abilities.Count));
                tmpAbilityCounter.AddRange(abilities);
                // Zip pairs each repeated CardPointEntity with one Id. The padding in the step
                // above makes both sequences Amount long, so no card is dropped.
                var presetInfo = presetCardPoints.Zip(abilities, (cardPointRange, id) => new PresetCardInfo(_owner, cardPointRange, id)).ToList();
                Debug.Log($"Ability:{abilities.Print()}");
                tmpPresetInfos.AddRange(presetInfo);
                CardLoaderStats[data.LoaderType].PresetCards.AddRange(presetInfo);
            });

            // Scramble is applied only to the combined list that becomes the queue. The per-loader
            // PresetCards lists were filled above and keep their build order.
            tmpPresetInfos = tmpPresetInfos.Scramble();
            _cardInfoQueue = new List<PresetCardInfo>(tmpPresetInfos);
            tmpAbilityCounter.GroupBy(id => id).ForEach(grp => { _abilityCounter.Add(grp.Key, grp.Count()); });

            // Makes sure every owned ability has a counter key, so that later index lookups and
            // decrements find an entry.
            foreach (var diceAbility in _owner.RoleState.DiceAbilities)
                if (!_abilityCounter.ContainsKey(diceAbility.Id))
                    _abilityCounter.Add(diceAbility.Id, 0);
        }

        public bool HasCard() => Count() > 0;
        public int Count() => _cardInfoQueue.Count;
        /// <summary>
        /// Counts the queued cards of the Fourth loader type, which is the type AddTrapCard creates
        /// and ChangeToTrapCard converts to.
        /// </summary>
        public int TrapCardCount() => CardLoaderStats[DiceLoaderType.Fourth].PresetCards.Count;


        /// <summary>
        /// Draws from the front of the queue. It returns null and reports (0, 0) when the deck is
        /// empty.
        /// </summary>
        public PresetCardInfo Next(DrawCardType drawCardType)
        {
            return DrawCard(drawCardType, 0);
        }

        /// <summary>
        /// Removes the card at index from the queue and from its loader list, and decrements its
        /// ability count. The size change is reported at once, while DrawCardListener is delayed to
        /// the next frame with UniRx, so its handlers see the deck after the draw.
        /// </summary>
        private PresetCardInfo DrawCard(DrawCardType drawCardType, int index)
        {
            if (_cardInfoQueue.Count > 0)
            {
                var beforeCount = _cardInfoQueue.Count;
                var presetCardInfo = _cardInfoQueue[index];
                // PresetCardInfo does not override Equals, so Remove matches this exact instance,
                // not an equal-looking card.
                _cardInfoQueue.Remove(presetCardInfo);
                var removeResult = CardLoaderStats[presetCardInfo.CardType.LoaderType].PresetCards.Remove(presetCardInfo);
                if (!removeResult) Debug.LogError("Can't remove Card");
                _abilityCounter[presetCardInfo.Id]--;
                Observable.NextFrame().Subscribe(_ => { DrawCardListener?.Invoke(presetCardInfo, drawCardType); });
                _deckChangeListener?.Invoke(beforeCount, _cardInfoQueue.Count);
                return presetCardInfo;
            }

            _deckChangeListener?.Invoke(0, 0);
            return null;
        }

        /// <summary>
        /// Builds a fixed deck for a monster from BattleLearnDataCache. Each entry's x is an index
        /// into CardPointDatas and y is an effect flag: 0 gives no ability, any other value gives
        /// the bound ability. z is the preset point. The queue keeps the data order and is not
        /// scrambled.
        /// </summary>
        private void SetLearnCardDeck()
        {
            var tmpPresetCardInfos = new List<PresetCardInfo>();
            List<int> cards = null;
            List<int> effects = null;
            var tmpAbilityIds = new List<int>();
            var presetPoints = new List<int>();
            if (!_owner.RoleState.IsPlayer)
            {
                MonsterState monsterState = (MonsterState) _owner.RoleState;
                var dataManager = GameManagerEntry.GetManager<DataManager>();
                BattleLearnData battleLearnData = dataManager.BattleLearnDataCache[monsterState.Id];
                cards = battleLearnData.CardDatas.Select(data => data.x).ToList();
                effects = battleLearnData.CardDatas.Select(data => data.y).ToList();
                presetPoints = battleLearnData.CardDatas.Select(data => data.z).ToList();
            }

            for (var index = 0; index < cards.Count; index++)
            {
                var cardPointIndex = cards[index];
                var cardPointEntity = _owner.RoleState.CardPointDatas[cardPointIndex];
                var effect = effects[index];
                var abilityId = effect == 0 ? 0 : cardPointEntity.BindAbility;
                int presetPoint = -1;
                // Falls back to -1 when the list of preset points is shorter than the list of
                // cards.
                if (presetPoints.Count > index) presetPoint = presetPoints[index];
                PresetCardInfo presetCardInfo = new PresetCardInfo(_owner, cardPointEntity, abilityId, presetPoint);
                tmpAbilityIds.Add(presetCardInfo.Id);
                tmpPresetCardInfos.Add(presetCardInfo);
            }

            // Stats are created for every loader type of the role, even those with no learn cards,
            // so lookups by loader type in later calls do not throw.
            foreach (CardPointEntity data in _owner.RoleState.CardPointDatas)

                CardLoaderStats.Add(data.LoaderType, new CardLoaderStat(data, _owner));

            tmpPresetCardInfos.GroupBy(info => info.CardType).ForEach(grp =>
            {
                foreach (var presetCardInfo in grp)
                {
                    CardLoaderStats[grp.Key.LoaderType].PresetCards.Add(presetCardInfo);
                }
            });
            // Unlike the normal build, Ids here come from the data. Id 0 and bound ability Ids are
            // counted as they appear.
            tmpAbilityIds.GroupBy(ability => ability).ForEach(grp => { _abilityCounter.Add(grp.Key, grp.Count()); });
            _cardInfoQueue = new List<PresetCardInfo>(tmpPresetCardInfos);
            foreach (var diceAbility in _owner.RoleState.DiceAbilities)
                if (!_abilityCounter.ContainsKey(diceAbility.Id))
                    _abilityCounter.Add(diceAbility.Id, 0);
        }

        /// <summary>
        /// When count covers the whole queue, it draws from the front until the queue is empty.
        /// Otherwise it picks count cards and discards each by its current index, so the listeners
        /// fire once per card.
        /// </summary>
        public void RandomDiscard(int count)
        {
            if (_cardInfoQueue.Count <= count)
            {
                while (_cardInfoQueue.Count > 0)
                {
                    Next(DrawCardType.Discard);
                }

                return;
            }

            var beRemoveCards = _cardInfoQueue.RandomGetElements(count);
            foreach (var removeCard in beRemoveCards)
            {
                // The index is looked up again for each card because every removal shifts the
                // positions of the later cards.
                DrawCard(DrawCardType.Discard, _cardInfoQueue.IndexOf(removeCard));
            }
        }

        /// <summary>
        /// Creates count cards of the first Fourth-type CardPointEntity, all carrying
        /// diceAbilityId, registers them in the loader list and counter, then places them with
        /// addCardPos. First throws if the role has no Fourth-type entry.
        /// </summary>
        public void AddTrapCard(int count, int diceAbilityId, AddCardPos addCardPos)
        {
            var tmpAddCardInfos = new List<PresetCardInfo>();
            for (var i = 0; i < count; i++)
            {
                var cardPointEntity = _owner.RoleState.CardPointDatas.First(data => data.LoaderType == DiceLoaderType.Fourth);
                var presetCardInfo = new PresetCardInfo(_owner, cardPointEntity, diceAbilityId);
                CardLoaderStats[presetCardInfo.CardType.LoaderType].PresetCards.Add(presetCardInfo);
                if (AbilityCounter.ContainsKey(presetCardInfo.Id)) AbilityCounter[presetCardInfo.Id]++;
                else AbilityCounter.Add(presetCardInfo.Id, 1);
                tmpAddCardInfos.Add(presetCardInfo);
            }

            var beforeCount = _cardInfoQueue.Count;
            switch (addCardPos)
            {
                case AddCardPos.Prepend:
                    _cardInfoQueue.InsertRange(0, tmpAddCardInfos);
                    break;
                case AddCardPos.Append:
                    _cardInfoQueue.AddRange(tmpAddCardInfos);
                    break;
                case AddCardPos.Random:
                    foreach (var presetCardInfo in tmpAddCardInfos)
                    {
                        // Each insertion widens the range by one, because the queue grows as the
                        // batch is placed.
                        var insertPos = ZzRandom.Range(0, _cardInfoQueue.Count + 1);
                        _cardInfoQueue.Insert(insertPos, presetCardInfo);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(addCardPos), addCardPos, null);
            }

            _deckChangeListener?.Invoke(beforeCount, _cardInfoQueue.Count);
        }

        /// <summary>
        /// Selects up to count non-Fourth cards by changeCardAction and converts each one in place.
        /// When fewer cards qualify, only those are converted. Queue size does not change, so the
        /// deck-change listener is not called.
        /// </summary>
        public void ChangeToTrapCard(int count, int diceAbilityId, ChangeCardAction changeCardAction)
        {
            var tmpResolvePresetCardInfos = new List<PresetCardInfo>();
            var tmpResolveArea = _cardInfoQueue.Where(card => card.CardType.LoaderType != DiceLoaderType.Fourth).ToList();
            switch (changeCardAction)
            {
                case ChangeCardAction.Front:
                    tmpResolvePresetCardInfos.AddRange(tmpResolveArea.Take(count));
                    break;
                case ChangeCardAction.Back:
                    // Takes the last count candidates. Example: 6 candidates and count 2 skip 4,
                    // and count 10 clamps the skip to 0, so all 6 are taken.
                    tmpResolvePresetCardInfos.AddRange(tmpResolveArea.Skip(Math.Max(0, tmpResolveArea.Count()-count)));
                    break;
                case ChangeCardAction.Random:
                    tmpResolvePresetCardInfos.AddRange(tmpResolveArea.RandomGetElements(count));
                    break;
                case ChangeCardAction.FirstType:
                    tmpResolvePresetCardInfos.AddRange(tmpResolveArea.Where(dice => dice.CardType.LoaderType == DiceLoaderType.First).Take(count));
                    break;
                case ChangeCardAction.SecondType:
                    tmpResolvePresetCardInfos.AddRange(tmpResolveArea.Where(dice => dice.CardType.LoaderType == DiceLoaderType.Second).Take(count));
                    break;
                case ChangeCardAction.ThirdType:
                    tmpResolvePresetCardInfos.AddRange(tmpResolveArea.Where(dice => dice.CardType.LoaderType == DiceLoaderType.Thrid).Take(count));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(changeCardAction), changeCardAction, null);
            }
            
            foreach (var presetCardInfo in tmpResolvePresetCardInfos)
            {
                ChangeToTrapCard(presetCardInfo, diceAbilityId);
            }
        }

        /// <summary>
        /// Converts the card in place and keeps its queue position. Only loader membership and Id
        /// change. The DiceEntity built at construction is kept as is, and AbilityCounter moves
        /// one count from the old Id to the new Id.
        /// </summary>
        private void ChangeToTrapCard(PresetCardInfo presetCardInfo, int diceAbilityId)
        {
            // The old type is read before CardType is overwritten, so the card is removed from the
            // right loader list.
            var fromType = presetCardInfo.CardType.LoaderType;

            CardLoaderStats[fromType].PresetCards.Remove(presetCardInfo);
            presetCardInfo.CardType = CardLoaderStats[DiceLoaderType.Fourth].CardPointEntity;
            CardLoaderStats[DiceLoaderType.Fourth].PresetCards.Add(presetCardInfo);
            // The decrement must use the old Id, before it is replaced by diceAbilityId on the
            // next line.
            _abilityCounter[presetCardInfo.Id]--;
            presetCardInfo.Id = diceAbilityId;
            if (AbilityCounter.ContainsKey(presetCardInfo.Id)) AbilityCounter[presetCardInfo.Id]++;
            else AbilityCounter.Add(presetCardInfo.Id, 1);
        }

        /// <summary>
        /// Adds count cards of the first CardPointEntity whose LoaderType matches. Each card
        /// carries that entry's bound ability when attachAbility is true, and Id 0 otherwise. First
        /// throws when the role has no entry of that type.
        /// </summary>
        public void AddCard(int count, DiceLoaderType loaderType, bool attachAbility, AddCardPos addCardPos)
        {
            var tmpAddCardInfos = new List<PresetCardInfo>();
            for (var i = 0; i < count; i++)
            {
                var cardPointEntity = _owner.RoleState.CardPointDatas.First(data => data.LoaderType == loaderType);
                var presetCardInfo = new PresetCardInfo(_owner, cardPointEntity, attachAbility ? cardPointEntity.BindAbility : 0);
                CardLoaderStats[presetCardInfo.CardType.LoaderType].PresetCards.Add(presetCardInfo);
                if (AbilityCounter.ContainsKey(presetCardInfo.Id)) AbilityCounter[presetCardInfo.Id]++;
                else AbilityCounter.Add(presetCardInfo.Id, 1);
                tmpAddCardInfos.Add(presetCardInfo);
            }

            var beforeCount = _cardInfoQueue.Count;
            switch (addCardPos)
            {
                case AddCardPos.Prepend:
                    _cardInfoQueue.InsertRange(0, tmpAddCardInfos);
                    break;
                case AddCardPos.Append:
                    _cardInfoQueue.AddRange(tmpAddCardInfos);
                    break;
                case AddCardPos.Random:
                    foreach (var presetCardInfo in tmpAddCardInfos)
                    {
                        var insertPos = ZzRandom.Range(0, _cardInfoQueue.Count + 1);
                        _cardInfoQueue.Insert(insertPos, presetCardInfo);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(addCardPos), addCardPos, null);
            }

            _deckChangeListener?.Invoke(beforeCount, _cardInfoQueue.Count);
        }


        /// <summary>
        /// Add random normal cards to the tail of the deck
        /// </summary>
        /// <param name="count"> add amount </param>
        /// <param name="attachAbility"> attach the card's bound ability</param>
        public void RandomAddCard(int count, bool attachAbility)
        {
            var tmpAddCardInfos = new List<PresetCardInfo>();
            for (var i = 0; i < count; i++)
            {
                // Each card draws its own index into NormalCardPointDatas, so one batch can mix
                // types.
                var randomCardPoint = _owner.RoleState.NormalCardPointDatas[ZzRandom.Range(0, _owner.RoleState.NormalCardPointDatas.Count)];
                var abilityId = attachAbility ? randomCardPoint.BindAbility : 0;
                var presetCardInfo = new PresetCardInfo(_owner, randomCardPoint, abilityId);
                CardLoaderStats[presetCardInfo.CardType.LoaderType].PresetCards.Add(presetCardInfo);
                if (AbilityCounter.ContainsKey(presetCardInfo.Id)) AbilityCounter[presetCardInfo.Id]++;
                else AbilityCounter.Add(presetCardInfo.Id, 1);
                tmpAddCardInfos.Add(presetCardInfo);
            }

            var beforeCount = _cardInfoQueue.Count;
            _cardInfoQueue.AddRange(tmpAddCardInfos);
            _deckChangeListener?.Invoke(beforeCount, _cardInfoQueue.Count);
        }


        /// <summary>
        /// Registers a handler for (before, after) queue counts. With triggerHandler set, only the
        /// new handler is called once at once with (count, count).
        /// </summary>
        public void AddDeckChangeHandler(Action<int, int> deckChangeHandler, bool triggerHandler = false)
        {
            _deckChangeListener += deckChangeHandler;
            if (triggerHandler) deckChangeHandler(_cardInfoQueue.Count, _cardInfoQueue.Count);
        }

        public void RemoveDeckChangeHandler(Action<int, int> deckChangeHandler)
        {
            if (_deckChangeListener != null)
                _deckChangeListener -= deckChangeHandler;
        }

        public void RecycleCards(List<DiceEntity> diceEntities, AddCardPos addCardPos)
        {
            var tmpRecyclePresetCards = new List<PresetCardInfo>();
            foreach (var diceEntity in diceEntities)
            {
                // Each recycled card gets a new PresetCardInfo and a new DiceEntity, built from
                // the type of its loader and the ability Id of the spent die. OnRecycle and the
                // passive hooks run per die, before any card enters the queue. AbilityCounter is
                // incremented for each recycled card.
                var cardType = _owner.RoleState.CardPointDatas.First(cardType => cardType.LoaderType == diceEntity.LoaderType);
                var id = diceEntity.DiceAbility.Id;
                var presetCardInfo = new PresetCardInfo(_owner, cardType, id);
                tmpRecyclePresetCards.Add(presetCardInfo);
                CardLoaderStats[presetCardInfo.CardType.LoaderType].PresetCards.Add(presetCardInfo);
                if (AbilityCounter.ContainsKey(presetCardInfo.Id)) AbilityCounter[presetCardInfo.Id]++;
                else AbilityCounter.Add(presetCardInfo.Id, 1);
                diceEntity.DiceAbility.RuntimeAbility.OnRecycle();

                foreach (var passiveAbility in _owner.RoleState.PassiveAbilities)
                    passiveAbility.RaiseDeckRecycleCard(diceEntity);
            }

            // The deck-change listener fires once for the whole batch, after all passive hooks
            // have run.
            var beforeCount = _cardInfoQueue.Count;
            switch (addCardPos)
            {
                case AddCardPos.Prepend:
                    _cardInfoQueue.InsertRange(0, tmpRecyclePresetCards);
                    break;
                case AddCardPos.Append:
                    _cardInfoQueue.AddRange(tmpRecyclePresetCards);
                    break;
                case AddCardPos.Random:
                    foreach (var presetCardInfo in tmpRecyclePresetCards)
                    {
                        var insertPos = ZzRandom.Range(0, _cardInfoQueue.Count + 1);
                        _cardInfoQueue.Insert(insertPos, presetCardInfo);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(addCardPos), addCardPos, null);
            }

            _deckChangeListener?.Invoke(beforeCount, _cardInfoQueue.Count);
        }

        /// <summary>
        /// Moves the first count cards of the Fourth loader list to the head of the queue, in the
        /// order of that list rather than queue order. When there are fewer than count, it logs an
        /// error and changes nothing. Queue size is the same, so no deck-change event fires.
        /// </summary>
        public void MoveTrapCardToHead(int count)
        {
            var cardInfos = CardLoaderStats[DiceLoaderType.Fourth].PresetCards;
            var trapCardCount = cardInfos.Count;
            if (trapCardCount < count)
            {
                Debug.LogError($"Request Move {count} trap card, but only has {trapCardCount}");
                return;
            }

            var pickedTrapCards = cardInfos.GetRange(0, count);
            foreach (var pickedTrapCard in pickedTrapCards)
            {
                _cardInfoQueue.Remove(pickedTrapCard);
            }

            _cardInfoQueue.InsertRange(0, pickedTrapCards);
        }


        /// <summary>
        /// Coroutine that runs OnRoundEndInDeck for each queued card whose ability implements it,
        /// in queue order. It waits on each one, and stops once isAnyOneDead returns true after a
        /// card.
        /// </summary>
        public IEnumerator OnRoundEnd(Func<bool> isAnyOneDead)
        {
            // The loop goes over a snapshot, since round-end abilities can draw, discard or add
            // cards. Cards already removed from the live queue are skipped by the Contains check.
            var cardInfos = _cardInfoQueue.ToList();
            foreach (var cardInfo in cardInfos)
            {
                if (!_cardInfoQueue.Contains(cardInfo) || !cardInfo.DiceEntity.DiceAbility.RuntimeAbility.ImplementRoundEndInDeck) continue;
                yield return cardInfo.DiceEntity.DiceAbility.RuntimeAbility.OnRoundEndInDeck();
                if (isAnyOneDead()) break;
            }
        }
    }
}
