/*
 * AI condition that is true when the chosen side holds at least one hand dice whose LoaderType
 * equals the configured one. An empty hand gives false.
 */
using System;
using System.Linq;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    public class HasSpecificCard : BaseAICondition
    {
        public RoleType RoleType;
        public DiceLoaderType LoaderType;

        protected override bool OnCheck()
        {
            switch (RoleType)
            {
                case RoleType.Player:
                    return _playerEntity.HandDices.Any(dice => dice.LoaderType == LoaderType);
                case RoleType.Monster:
                    return _monsterEntity.HandDices.Any(dice => dice.LoaderType == LoaderType);
                default:
                    // A RoleType other than Player or Monster throws instead of returning false.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override string info => $"{RoleType} 有 {LoaderType} 手牌";
    }
}
