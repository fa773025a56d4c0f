/*
 * On even rounds, just before points are compared, this destroys each enemy site die whose point
 * is above a threshold. The owner then takes a percentage true effect once for each destroyed die.
 * The effects on all chosen dice start together and only the last one is awaited. After that the
 * dice are removed, the owner takes the effects, the enemy's site UI is refreshed and the cast
 * animation is awaited.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive55 : BasePassiveAbility
    {
        private int _pointThreshold;
        private float _hpPercent;
        public override PassiveAbilityType Type => PassiveAbilityType.Passive55;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _pointThreshold = (int)parameters[0];
            _hpPercent = parameters[1];
        }

        protected override IEnumerator BeforeComparePoint()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // An odd round count returns at once, so this only fires when RoundCount is even.
            if (battleManager.RoundCount % 2 != 0)
                yield break;

            // ToList makes a copy, so removing dice from the enemy site below does not change this
            // list. A die whose point equals the threshold is kept.
            var dices = Owner.Enemy.SiteDices.Where(dice => dice.Point > _pointThreshold).ToList();

            if (dices.Count > 0)
            {
                var castAnimation = PlayCastAnimation();

                var count = dices.Count;

                ObservableYieldInstruction<Unit> yieldInstruction = null;

                // The effect on each die is started, but the variable keeps only the last
                // instruction, so only that one is awaited.
                foreach (var diceEntity in dices)
                    yieldInstruction = CastParseEffect(diceEntity.GetEffectRoot()).ToYieldInstruction();

                yield return yieldInstruction;

                for (var i = 0; i < count; i++)
                {
                    Owner.Enemy.RemoveSiteDice(dices[i], DiceEntity.DiceConsumeType.Destroy);
                }

                // The percent effect is applied once per destroyed die. For example, three dice
                // give three separate applications of _hpPercent.
                for (var i = 0; i < count; i++)
                {
                    Owner.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
                }

                yield return Owner.Enemy.UIForm.UpdateSiteUI();

                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_pointThreshold, ToAbsPercent(_hpPercent));
    }
}
