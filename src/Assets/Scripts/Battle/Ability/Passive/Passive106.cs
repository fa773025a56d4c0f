/*
 * Whenever the owner's current HP rises while the enemy is alive, casts a physical effect on the
 * enemy sized by the rise times the configured percent. It runs through the CurrentHp
 * attribute-change hook, so any increase of that attribute triggers it.
 */
using UnityEngine;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 8.每当玩家治疗时，会受到治疗量%每点伤害。（玩家专属）率
    // 参数1 -> 治疗量%每点伤害
    public class Passive106 : BasePassiveAbility
    {
        private float _percent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive106;

        protected override AttributeName[] FocusedAttributes { get; } = { AttributeName.CurrentHp };

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _percent = parameters[0];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // diff is the size of the rise; decreases and unchanged values are ignored.
            var diff =  args.CurrentValue - args.LastValue;
            if (diff > 0 &&  !Enemy.IsDead())
            {
                PlayCastAnimation();
                // ToYieldInstruction subscribes right away, so the effect runs even though this
                // synchronous handler does not wait for it.
                CastParseEffect(null, () =>
                {
                    // Negated and truncated: a rise of 10 with percent 0.5 passes -5.
                    Owner.CastPhysicalEffect(Enemy, (int)(-diff * _percent));
                }).ToYieldInstruction();
            }
        }

        #region 文本模板

        public override string Description => ConstructDesc(
            ToAbsPercent(_percent));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive106)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _percent, o._percent));
        }

        #endregion

    }
}
