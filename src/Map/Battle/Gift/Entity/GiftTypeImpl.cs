/*
 * Three gift behaviours, each configured by one integer percentage parameter that is checked and
 * read in OnParseParameters. Gift0 hooks attacks, Gift1 hooks defense and Gift2 hooks critical
 * hits.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Gift.Entity {
public class Gift0 : BaseGift {
    public override GiftType GiftType => GiftType.Gift0;

    /// <summary>
    /// 触发概率%值
    /// </summary>
    private int _probNum;

    protected override void OnParseParameters() {
        CheckParameters(1);
        _probNum = Parameters[0];
    }

    protected override void OnCastDamage(DamageInfo damageInfo) {
        // The roll succeeds when the random value is at most the percentage divided by 100; for
        // example, 30 gives a 0.3 threshold.
        if (ZzRandom.Value <= _probNum / 100f) {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // Adds the negated player attack to the damage, which lowers it by the player's
            // current attack.
            damageInfo.Damage += -battleManager.PlayerEntity.RoleState.Attack;
        }
    }
}

public class Gift1 : BaseGift {
    public override GiftType GiftType => GiftType.Gift1;

    /// <summary>
    /// 逃脱概率
    /// </summary>
    private int _probNum;

    protected override void OnParseParameters() {
        CheckParameters(1);
        _probNum = Parameters[0];
    }

    protected override IEnumerator OnDefense() {
        if (ZzRandom.Value <= _probNum / 100f) {
            var playerEntity = BattleManager.PlayerEntity;
            // Blocks HP loss right away, and the one-round countdown task below clears the lock
            // again.
            playerEntity.RoleState.LockHpDown = true;
            var roundTaskManager = playerEntity.RoundTaskManager;
            RoundTask task = new RoundTask(1, UnlockHp, () => {
                playerEntity.RoleState.LockHpDown = false;
            }, RoundTaskType.CountDown, RoundTaskExecuteTime.Tick);
            roundTaskManager.AddTask(task);
            // 施放特效
            yield return CastEffect(EffectMode.CastEffect, 
                new EffectTarget[] {EffectTarget.Owner},
                new string[] {"PassiveAbility_9_c"},
                new float[] {.5f},
                null);
        }
    }

    private IEnumerator UnlockHp() {
        BattleManager.PlayerEntity.RoleState.LockHpDown = false;
        yield break;
    }
}

public class Gift2 : BaseGift {
    public override GiftType GiftType => GiftType.Gift2;

    /// <summary>
    /// 攻击力%值
    /// </summary>
    private int _atkPercentNum;

    protected override void OnParseParameters() {
        CheckParameters(1);
        _atkPercentNum = Parameters[0];
    }

    protected override void OnCrit() {
        var playerEntity = BattleManager.PlayerEntity;
        RoleAttribute roleAttribute = playerEntity.RoleState.GetAttribute(AttributeName.Attack);
        // The bonus is a truncated share of the current attack; for example, attack 25 with 20
        // percent adds 5, kept as a Round modifier.
        int addValue = (int)(playerEntity.RoleState.Attack * (_atkPercentNum / 100f));
        AttributeModifier modifier = new AttributeModifier(addValue, 0, Modifier.Persistent);
        roleAttribute.AddModifier(ModifierType.Round, modifier);
    }
}
}
