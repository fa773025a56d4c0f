/*
 * Counts the hand dice of one loader type held by either the player or the monster. It writes the
 * count into the Count blackboard parameter and ends at once.
 */
using System;
using System.Linq;
using NodeCanvas.Framework;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class ReturnSpecificCard : BaseAIAction
    {
        public RoleType RoleType;
        public DiceLoaderType LoaderType;
        public BBParameter<int> Count;

        protected override void OnExecute()
        {
            base.OnExecute();
            var count = 0;
            switch (RoleType)
            {
                case RoleType.Player:
                    // Counts all HandDices, not only the usable ones.
                    count = _playerEntity.HandDices.Count(dice => dice.LoaderType == LoaderType);
                    break;
                case RoleType.Monster:
                    count = _monsterEntity.HandDices.Count(dice => dice.LoaderType == LoaderType);
                    break;
                default:
                    // Any RoleType other than Player or Monster throws here, before Count is
                    // written.
                    throw new ArgumentOutOfRangeException();
            }

            Count.value = count;
            EndAction();
        }
    }
}
