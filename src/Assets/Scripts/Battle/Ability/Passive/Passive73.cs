/*
 * Before points are compared, checks the enemy's site dice for any dice with the configured loader
 * type. If none is found, it plays its cast animation and effect and replenishes one dice for its
 * owner with DrawCardType.Ability.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive73 : BasePassiveAbility
    {
        private DiceLoaderType _loaderType;


        public override PassiveAbilityType Type => PassiveAbilityType.Passive73;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // The float parameter is truncated to int before the enum cast.
            _loaderType = (DiceLoaderType) (int) parameters[0];
        }

        protected override IEnumerator BeforeComparePoint()
        {
            int count = Owner.Enemy.SiteDices.Count(dice => dice.LoaderType == _loaderType);

            // A single matching enemy dice cancels the ability for this comparison.
            if (count > 0) yield break;

            var castAnimation = PlayCastAnimation();
            yield return CastParseEffect();
            // The draw is awaited before the cast animation so the new dice arrives while the cast
            // is still showing.
            yield return Owner.ReplenishDices(1, DrawCardType.Ability, false).ToYieldInstruction();
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(GetLoaderTypeDesc(_loaderType));
    }
}
