/*
 * Passive ability that, for the whole battle, listens for "PlayCard" messages and sets each played
 * dice's base point to its minimum on odd rounds and its maximum on other rounds.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using UnityEngine;
using com.ootii.Messages;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive70 : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.Passive70;

        protected override void OnBattleStart()
        {
            Debug.Log("Register Passive 70");
            // The listener is added at battle start and removed in OnBattleEnd with the same
            // handler, so it is only active while the battle runs.
            MessageDispatcher.AddListenerImmediate("PlayCard", HandlePlayCard);
            PlayPersistAnimation();
        }

        protected override void OnBattleEnd()
        {
            Debug.Log("Unregister Passive 70");
            MessageDispatcher.RemoveListenerImmediate("PlayCard", HandlePlayCard);
        }

        private void HandlePlayCard(IMessage message)
        {
            Debug.Log("Passive70 Handle Player Card");
            // The message data is cast straight to DiceEntity, so any "PlayCard" sender must pass
            // the played dice.
            var card = (DiceEntity) message.Data;
            // Odd rounds set the point to MinPoint and every other round sets it to MaxPoint,
            // overriding the dice's normal range.
            if (IsOddRound())
            {
                card.SetBasePoint(card.MinPoint);
            }
            else
            {
                card.SetBasePoint(card.MaxPoint);
            }
        }

        protected override string RuntimeDesc => ConstructSpecialDesc(GetOddEventDesc());
    }
}
