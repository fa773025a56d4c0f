using System;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Data.Base
{
    /// <summary>
    /// Serialized form of a CardPointEntity: how many cards of one loader type a role draws from,
    /// the point range of those cards, and the dice ability bound to them. Class, monster and role
    /// data author it, and role saves store it.
    /// </summary>
    [Serializable]
    public class CardPointData
    {
        public DiceLoaderType LoaderType;

        public int MinPoint;

        public int MaxPoint;

        /// <summary>
        /// 卡牌数量
        /// </summary>
        public int Amount;

        /// <summary>
        /// Id of the dice ability the cards carry; 0 means no bound ability.
        /// </summary>
        [LinkDiceAbility]
        public int BindAbility;

        /// <summary>
        /// Builds the runtime entity with the raw values, the reverse of
        /// CardPointEntity.ToCardPointData. Each call gives a new entity, so changes made in a
        /// battle do not reach the data.
        /// </summary>
        public CardPointEntity ToPointAmountValue()
        {
            return new CardPointEntity(LoaderType, MaxPoint, MinPoint, Amount, BindAbility);
        }
    }
}
