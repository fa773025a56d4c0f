/*
 * Deals physical damage to both sides once the dice on both sites together outnumber a threshold.
 * Any side that survives the first hit with no armor left takes a second hit. CastCoroutine starts
 * the caster-side effect and keeps its yield instruction, waits for the receiver-side effect, then
 * waits for the caster side and the cast animation. At or below the threshold it only removes the
 * highlight.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 当场上骰子总数大于X时，对双方造成伤害，无甲时追加伤害
    public class DiceAbility42 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility42;
        
        private int _countThreshold;
        private int _baseDamage;
        private int _addDamage;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            
            // Parameters are read in the order threshold, base damage, extra damage; the
            // float-to-int cast truncates, so 2.9 becomes 2.
            _countThreshold = (int) parameters[0];
            _baseDamage = (int) parameters[1];
            _addDamage = (int) parameters[2];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var count = caster.SiteDices.Count + receiver.SiteDices.Count;
            // The check is strictly greater: with a threshold of 5, three dice on each side (6 in
            // total) cast, while 5 in total do not.
            if (count > _countThreshold)
            {
                var animateCast = AnimateCast();
                // ToYieldInstruction starts this effect at once, so the caster's damage plays
                // alongside the receiver's instead of after it.
                var instruction = CastParseEffect(caster.UIForm.EffectRoot, () =>
                    {
                        var entity = caster;
                        caster.CastPhysicalEffect(entity, _baseDamage);
                        // The extra hit needs the target still alive after the base hit and at
                        // exactly zero armor; the caster is the damage source even when it hurts
                        // itself.
                        if (!entity.IsDead() && entity.RoleState.Armor == 0)
                        {
                            caster.CastPhysicalEffect(entity, _addDamage);
                        }
                    })
                    .ToYieldInstruction();
                
                yield return CastParseEffect(receiver.UIForm.EffectRoot, () =>
                {
                    var entity = receiver;
                    caster.CastPhysicalEffect(entity, _baseDamage);
                    if (!entity.IsDead() && entity.RoleState.Armor == 0)
                    {
                        caster.CastPhysicalEffect(entity, _addDamage);
                    }
                });
                
                yield return instruction;
                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }

        public override string Desc => ConstructDesc(_countThreshold, ToAbsInt(_baseDamage), ToAbsInt(_addDamage));
    }
}
