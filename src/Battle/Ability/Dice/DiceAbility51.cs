/*
 * Listens for PlayCard messages from creation until this dice is tossed. When the dice in a
 * message has the configured loader type, this dice's maximum point rises by the set amount and a
 * parse effect plays.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using com.ootii.Messages;
using RensaNix.SyreTia.Role;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 与【X】卡牌一起打出使最大值+X
    public class DiceAbility51 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility51;

        private DiceLoaderType _loaderType;
        private int _point;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _loaderType = (DiceLoaderType) (int) parameters[0];
            _point = (int) parameters[1];
        }

        public override void OnCreate()
        {
            MessageDispatcher.AddListenerImmediate("PlayCard", HandlePlayCard);
        }

        public override void AfterDiceToss(RoleEntity role, DiceEntity diceEntity)
        {
            // Once the dice is tossed the listener is removed, so only cards played before the
            // toss count.
            MessageDispatcher.RemoveListenerImmediate("PlayCard", HandlePlayCard);
        }
        
        public override void OnDestroy()
        {
            // The listener is also removed on destroy, which covers a dice destroyed without being
            // tossed.
            MessageDispatcher.RemoveListener("PlayCard", string.Empty, HandlePlayCard, true);
        }

        private void HandlePlayCard(IMessage message)
        {
            // The message data is cast directly to DiceEntity, so every PlayCard message must
            // carry one.
            var receivedDiceEntity = (DiceEntity) message.Data;
            if (receivedDiceEntity.LoaderType == _loaderType)
            {
                _diceEntity.MaxPoint += _point;
                // The effect is started but not awaited, since a message handler cannot yield.
                // Each matching card adds again, so two matching cards with _point 2 add 4.
                CastParseEffect(null, null).ToYieldInstruction();
            }
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType), ToAbsInt(_point));
    }
}
