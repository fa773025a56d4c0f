/*
 * At each round end this builds up energy from the enemy's total point. Once the energy reaches a
 * threshold, it freezes the owner or the enemy for a number of rounds scaled by how many times the
 * threshold was filled. The counter starts at zero each battle and is shown on the passive's tip
 * number. Any leftover energy carries over to later rounds.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive63 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private int _point;
        private int _energyThreshold;
        private int _freezeRound;
        
        private int _energyCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive63;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            _target = (AbilityTarget)(int)parameters[0];
            _point = (int)parameters[1];
            _energyThreshold = (int)parameters[2];
            _freezeRound = (int)parameters[3];
        }

        protected override void OnBattleStart()
        {
            _energyCounter = 0;
            UITipsPassiveAbility.SetNumTips(_energyCounter);
            UITipsPassiveAbility.ShowNumTips(true);
        }

        protected override IEnumerator OnRoundEnd()
        {
            var roleTarget = _target == AbilityTarget.Owner ? Owner : Owner.Enemy;

            // This always uses the enemy's total point, whatever the target is. It uses integer
            // division, so a TotalPoint of 17 with _point 5 gives 3, and _point must not be 0.
            var energy = Owner.Enemy.TotalPoint / _point;

            _energyCounter += energy;

            UITipsPassiveAbility.SetNumTips(_energyCounter);

            if (_energyCounter < _energyThreshold)
                yield break;

            var castAnimation = PlayCastAnimation();

            yield return new WaitForSeconds(0.5f);
            
            // A threshold of 4 with a counter of 9 gives multiple 2, leaves 1 in the counter and
            // adds 2 × _freezeRound rounds of freeze.
            var multiple = _energyCounter / _energyThreshold;

            _energyCounter %= _energyThreshold;

            UITipsPassiveAbility.SetNumTips(_energyCounter);

            roleTarget.Status.AddStatus(StatusName.Freeze, multiple * _freezeRound);
            
            yield return CastParseEffect();
            
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(_point, _energyThreshold, ToAbsInt(_freezeRound - 1));
    }
}
