/*
 * At battle start, picks _count random passives from the enemy and records whether each one was
 * effective. At every round start, those same abilities are switched off on even rounds and on on
 * odd rounds, and their UI tips are locked. At battle end, the recorded flags put each ability
 * back as it was at the start. _passiveStatRecords is the shared state; it is built in
 * OnBattleStart, so the round and end hooks rely on that call having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive87 : BasePassiveAbility
    {
        private int _count;
        /// <summary>
        /// Keys are the chosen enemy abilities; values are their IsEffective state at battle start
        /// and are used only for restoring.
        /// </summary>
        private Dictionary<BasePassiveAbility, bool> _passiveStatRecords;
        
        private PassiveAbilityType _type = PassiveAbilityType.Passive87;
        public override PassiveAbilityType Type => _type;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _count = (int) parameters[0];
        }

        protected override void OnBattleStart()
        {
            Debug.Log("Passive87 Random State:" + Random.state);
            _passiveStatRecords=new Dictionary<BasePassiveAbility, bool>();
            var abilities = RandomUtility.RandomGetElements(Owner.Enemy.RoleState.PassiveAbilities, _count);
            foreach (var ability in abilities)
            {
                _passiveStatRecords.Add(ability, ability.IsEffective);
            }
        }

        protected override void OnRoundStart()
        {
            if (IsEvenRound())
            {
                DeactivateAbilities();
            }
            else
            {
                ActivateAbilities();
            }
        }

        private void DeactivateAbilities()
        {
            foreach (var ability in _passiveStatRecords.Keys)
            {
                if (ability.IsEffective)
                {
                    ability.Deactivate();
                    // The UI refresh is needed only when the state actually changed, but the lock
                    // is applied to every chosen ability each round.
                    ability.UITipsPassiveAbility.RefreshPassiveUI();
                }
                ability.UITipsPassiveAbility.LockInteractable = true;
            }
        }

        private void ActivateAbilities()
        {
            foreach (var ability in _passiveStatRecords.Keys)
            {
                if (ability.IsEffective==false)
                {
                    ability.Activate();
                    ability.UITipsPassiveAbility.RefreshPassiveUI();
                }
                ability.UITipsPassiveAbility.LockInteractable = true;
            }
        }

        protected override void OnBattleEnd()
        {
            // Only abilities whose current state differs from the recorded one are toggled;
            // LockInteractable keeps the value set during the rounds.
            foreach (var entry in _passiveStatRecords)
            {
                if (entry.Value)
                {
                    if (entry.Key.IsEffective==false)
                    {
                        entry.Key.Activate();
                    }
                }
                else
                {
                    if (entry.Key.IsEffective)
                    {
                        entry.Key.Deactivate();
                    }
                }
            }
        }

        protected override string RuntimeDesc => ConstructSpecialDesc(GetOddEventDesc(),_count);
        public override string Description => ConstructDesc(_count);
    }
}
