/*
 * On death, queues a number of extra monsters for the battle, each picked at random from a
 * configured id list. When the monster is switched, it shows that count in a tip. ParseParameters
 * reads the count and the id list, and OnDead adds the picks to the battle manager's monster list.
 * OnSwitchMonster spawns a tip on the owner's HUD that shows the same count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive77 : BasePassiveAbility
    {
        private int _count;

        private List<int> _monsterIds;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive77;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParametersRatherThan(2);
            _count = (int) parameters[0];
            // SkipWhile stops at the first index that is not 0, so this drops only the count and
            // keeps every later value as an id: parameters {2, 10, 11} give ids 10 and 11.
            _monsterIds = parameters.SkipWhile((id, index) => index == 0).Select(id => (int) id).ToList();
            Debug.Log("Passive 77 monster Id:" + ArrayUtility.PrintInt(_monsterIds));
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips();
            UITipsPassiveAbility.SetNumTips(_count);
        }

        protected override IEnumerator OnDead()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // Runs _count times, so a count of 0 queues nothing.
            for (var i = 0; i < _count; i++)
            {
                // Each pick is made separately, so the same id can appear more than once in
                // BattleMonsters.
                var select = _monsterIds[ZzRandom.Range(0, _monsterIds.Count)];
                battleManager.BattleMonsters.Add(select);
            }

            yield break;
        }

        public override IEnumerator OnSwitchMonster()
        {
            var castAnimation = PlayCastAnimation();
            var poolManager = GameManagerEntry.GetManager<PoolManager>();
            var uiDivision = poolManager.Spawn("DivisionTips", Owner.UIHud.transform);
            uiDivision.GetComponentInChildren<UIDivisionTips>().SetDivisionNum(_count);
            // The tip stays up for one second before the cast animation is awaited.
            yield return new WaitForSeconds(1f);
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(_count);
    }
}
