/*
 * While the card sits in the deck at round end, costs the owner a share of its attack through a
 * physical effect, and shows a pooled trap effect with this ability's icon on the deck UI.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility208 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility208;

        public override bool ImplementRoundEndInDeck => true;

        private float _atkPercent;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _atkPercent = parameters[0];
        }

        public override IEnumerator OnRoundEndInDeck()
        {
            // The cast truncates toward zero: attack 5 at 0.1 gives -0.5, which becomes 0 and is
            // raised to -1 below, so a small result still costs one point.
            int damage = (int)(-Owner.RoleState.Attack * _atkPercent);
            if (damage == 0)
            {
                damage = -1;
            }

            Owner.TakePhysicalEffect(damage);
            UnityEngine.Transform effect = _PoolManager.Spawn("TrapEffect", Owner.UIForm.UITipsCardDeck.EffectRoot);
            effect.RecursiveFind("ItemIcon").GetComponent<UnityEngine.SpriteRenderer>().sprite = Icon;
            // The coroutine only completes 0.4 seconds after the effect is spawned.
            yield return new UnityEngine.WaitForSeconds(0.4f);
        }
        public override string Desc => ConstructDesc(ToAbsPercent(_atkPercent));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility208 = other as DiceAbility208;
            return ConstructDesc(CompareAbsPercent(type, _atkPercent, diceAbility208._atkPercent));
        }
    }
}
