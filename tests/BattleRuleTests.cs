using System;
using System.Collections.Generic;
using System.Linq;
using Player;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>The rules the battle rests on, each group checked inside a real battle (GoBattle from a new run at level 0,
    /// lessons off) through the game's own classes, with the round driven by the player's commands.</summary>
    public class BattleRuleTests
    {
        private const string Controller = "BattleCanvas/UIFormBattle/PlayerController";
        private const string HandCard = Controller + "/HandDiceBar/HandCard(Clone)";

        private static BattleManager Battle => GameManagerEntry.GetManager<BattleManager>();
        private static PlayerEntity Player => Battle.PlayerEntity;
        private static EnemyEntity Enemy => Battle.EnemyEntity;

        /// <summary>A new run (both generators from seed 0, lessons off); before GoBattle, the player's role is set up
        /// on the board (passives, rewards, gifts, as the game adds them there) and the items put in the pack.</summary>
        private static Commands ToPlayersTurn(Action<RoleState> onBoard = null, params int[] items)
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 0);
            Assert.Equal("Main: Idle", Game.State());
            onBoard?.Invoke(GameManagerEntry.GetManager<ChristinaManager>().Player);
            GameManagerEntry.GetManager<PackListUIManager>().Load(items.ToList());
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            Game.Until(commands, Game.PlayersTurn);
            Assert.True(Game.PlayersTurn(), Game.State());
            // No crit unless a test asks for one: the chance stays below zero for many rolls.
            Player.RoleState.CritCalc.CurrentCrit = -10f;
            Enemy.RoleState.CritCalc.CurrentCrit = -10f;
            return commands;
        }

        /// <summary>Installs passives (id, parameters...) as equipment installs them.</summary>
        private static Action<RoleState> Passives(params float[][] passives)
        {
            return role =>
            {
                foreach (float[] passive in passives)
                {
                    var data = new PassiveAbilityValueData {Id = (int) passive[0], Parameters = passive.Skip(1).ToArray()};
                    BasePassiveAbility ability = BasePassiveAbility.Create(data, data.Parameters, BasePassiveAbility.PassiveAbilityAttachType.Equip);
                    ability.IsEffective = true;
                    role.InstallPassiveAbility(ability);
                }
            };
        }

        /// <summary>Gives the hand die the ability as the data makes it, rolled as when the die enters the hand.</summary>
        private static DiceEntity WithAbility(int index, int id, params float[] parameters)
        {
            DiceEntity dice = Player.HandDices[index];
            dice.ChangeAbility(DiceAbility.Create(DiceAbility.AttachType.Equip, id, parameters));
            dice.DiceAbility.RuntimeAbility.RaiseAddHand();
            return dice;
        }

        /// <summary>Taps the first hand card n times, each die tossed to the site.</summary>
        private static void Toss(Commands commands, int n)
        {
            for (int i = 0; i < n; i++)
            {
                Game.Run(commands, $"tap {HandCard}", "wait 1.5");
            }
        }

        [Fact]
        public void EachDamageTypeTakesItsOwnModifiersAndOnlyPhysicalDamageIsTakenByTheArmorFirst()
        {
            ToPlayersTurn();
            RoleState role = Player.RoleState;
            int hp = role.Hp, armor = role.Armor;
            Assert.Equal(2, armor);
            role.GetAttribute(AttributeName.PhysicalDamageTaken).AddModifier(ModifierType.Round, new AttributeModifier(2));
            role.GetAttribute(AttributeName.MagicDamageTaken).AddModifier(ModifierType.Round, new AttributeModifier(0, 0.5f));
            // True damage: neither modifier, no armor.
            Assert.Equal(-3, Player.TakeTrueEffect(-3));
            Assert.Equal((hp -= 3, armor), (role.Hp, role.Armor));
            // Magic damage: its own modifier (+50%), past the armor.
            Assert.Equal(-6, Player.TakeMagicEffect(-4));
            Assert.Equal((hp -= 6, armor), (role.Hp, role.Armor));
            // Physical damage: modified first (+2 taken less), then the armor takes what it can; the rest goes to HP.
            Assert.Equal(-5, Player.TakePhysicalEffect(-7));
            Assert.Equal((hp -= 3, 0), (role.Hp, role.Armor));
            // A modifier larger than the hit leaves nothing, never a heal.
            Assert.Equal(0, Player.TakePhysicalEffect(-1));
            Assert.Equal(hp, role.Hp);
            // While HP loss is locked, damage leaves HP as it is; healing stops at the maximum.
            role.LockHpDown = true;
            Player.TakeTrueEffect(-5);
            Assert.Equal(hp, role.Hp);
            role.LockHpDown = false;
            Assert.Equal(100, Player.TakeTrueEffect(100));
            Assert.Equal(role.MaxHp, role.Hp);
            // Armor gained goes through the armor-gain modifiers; a loss stops at zero.
            role.GetAttribute(AttributeName.ArmorGain).AddModifier(ModifierType.Round, new AttributeModifier(0, 0.5f));
            Assert.Equal(6, Player.GainArmor(4));
            Assert.Equal(6, role.Armor);
            Assert.Equal(-6, Player.GainArmor(-10));
            Assert.Equal(0, role.Armor);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ModifiersAddTheirValuesThenScaleByTheirPercentsAndRoundOnesRunOutWithTheirRounds()
        {
            Commands commands = ToPlayersTurn();
            RoleAttribute attack = Player.RoleState.GetAttribute(AttributeName.Attack);
            Assert.Equal(4, Player.RoleState.Attack);
            var equipment = new AttributeModifier(0, 1f);
            attack.AddModifier(ModifierType.Equipment, equipment);
            Player.ModifyAttack(3, 1);
            Player.ModifyAttack(1, 2);
            // (4 + 3 + 1) * (1 + 100%).
            Assert.Equal(16, Player.RoleState.Attack);
            equipment.SetPercent(0.5f);
            Assert.Equal(12, Player.RoleState.Attack);
            // A strength attribute never goes below its minimum (0 for attack).
            var drop = new AttributeModifier(-100);
            attack.AddModifier(ModifierType.Equipment, drop);
            Assert.Equal(0, Player.RoleState.Attack);
            attack.RemoveModifier(ModifierType.Equipment, drop);

            // The turn ended with no dice on the site defends: the hit taken this round is 25% less (class 0).
            int before = Player.RoleState.Hp + Player.RoleState.Armor, enemyAttack = Enemy.RoleState.Attack;
            Assert.True(Enemy.TotalPoint > 0);
            // One round later the one-round modifier is gone; the two-round one and the equipment one are left.
            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Battle.RoundCount == 2 && Game.PlayersTurn());
            Assert.Equal(2, Battle.RoundCount);
            Assert.Equal((4 + 1) * 1.5f, attack.MaxValue);
            Assert.Equal((int) (enemyAttack * 0.75f), before - Player.RoleState.Hp - Player.RoleState.Armor);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void DiceAbilitiesDrawAndDestroyDiceHurtTheirOwnerHealAndGuardAtTheTurnsEndAndChangeTheTotalsAtTheRoundsEnd()
        {
            Commands commands = ToPlayersTurn();
            // Round 1 (the monster first): Refill (2 dice drawn), Shatter Hand (2 of the enemy's hand), Shatter Site (1 of
            // the enemy's site): the data's ids 8, 6, 7.
            WithAbility(0, 8, 1f, 2);
            WithAbility(1, 6, 1f, 2);
            WithAbility(2, 7, 1f, 1);
            Toss(commands, 3);
            int hand = Player.HandDices.Count, deck = Player.CardDeck.Count();
            int enemyHand = Enemy.HandDices.Count, enemySite = Enemy.SiteDices.Count;
            Assert.True(enemyHand >= 2 && enemySite >= 1, $"{enemyHand} {enemySite}");

            commands.Run($"tap {Controller}/ButtonConfirm");
            bool drawn = false, handDestroyed = false, siteDestroyed = false;
            Game.Until(commands, () =>
            {
                drawn |= Player.HandDices.Count == hand + 2 && Player.CardDeck.Count() == deck - 2;
                handDestroyed |= Enemy.HandDices.Count == enemyHand - 2;
                siteDestroyed |= Enemy.SiteDices.Count == enemySite - 1;
                return Game.State() == "Main: Battle/CheckRoundResult";
            });
            Assert.True(drawn && handDestroyed && siteDestroyed, $"{drawn} {handDestroyed} {siteDestroyed}");

            // Round 2 (the player first): Backlash (-3 physical to its owner), Mend (+4 HP), Guard (+5 armor), as the
            // data's ids 1, 2 and 34, cast from the site as the player's turn ends.
            Game.Until(commands, () => Battle.RoundCount == 2 && Game.PlayersTurn());
            WithAbility(0, 1, 1f, -3);
            WithAbility(1, 2, 1f, 4);
            WithAbility(2, 34, 1f, 5);
            Player.TakeTrueEffect(-10);
            int hp = Player.RoleState.Hp, armor = Player.RoleState.Armor;
            int enemyHp = Enemy.RoleState.Hp;
            Toss(commands, 3);
            // A die left in the hand does nothing at the turn's end.
            WithAbility(0, 2, 1f, 4);

            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Game.State() == "Main: Battle/PlayerActionEnd");
            Game.Until(commands, () => Game.State() != "Main: Battle/PlayerActionEnd");
            Assert.Equal(hp + 4 - Math.Max(3 - armor, 0), Player.RoleState.Hp);
            Assert.Equal(armor - Math.Min(3, armor) + 5, Player.RoleState.Armor);
            Assert.Equal(enemyHp, Enemy.RoleState.Hp);

            // Round 3 (the monster first): Boost (+3 to the owner's total), Drain (-2 to the enemy's), Rage (+2 attack):
            // the data's ids 15, 16 and 3, cast at the round's end, before the totals are compared.
            Game.Until(commands, () => Battle.RoundCount == 3 && Game.PlayersTurn());
            DiceEntity boost = WithAbility(0, 15, 1f, 3), drain = WithAbility(1, 16, 1f, -2), rage = WithAbility(2, 3, 1f, 2);
            Toss(commands, 3);
            Assert.Equal(new[] {boost, drain, rage}, Player.SiteDices);
            int site = Player.SiteDices.Sum(dice => dice.Point), enemy = Enemy.TotalPoint;
            Assert.Equal(site, Player.TotalPoint);

            commands.Run($"tap {Controller}/ButtonConfirm");
            bool boosted = false, drained = false, raged = false;
            Game.Until(commands, () =>
            {
                boosted |= Player.TotalPoint == site + 3;
                drained |= Enemy.TotalPoint == Math.Max(enemy - 2, 0) && Enemy.RoleState.TotalPointPlusMinus == -2;
                raged |= Player.RoleState.Attack == 4 + 2;
                return Game.State() == "Main: Battle/CheckRoundResult";
            });
            Assert.True(boosted && drained && raged, $"{boosted} {drained} {raged}");
            // The boost and the rage last the round.
            Game.Until(commands, () => Battle.RoundCount == 4 && Game.PlayersTurn());
            Assert.Equal((0, 4), (Player.RoleState.TotalPointPlusMinus, Player.RoleState.Attack));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void DamagePassivesChangeWhatIsDealtAndTakenAndSecondWindHealsAfterAWonCompare()
        {
            // Sharp Edge (-3: deals 3 more), Iron Hide (+2: takes 2 less), Second Wind (+5 HP after a won compare).
            Commands commands = ToPlayersTurn(Passives(new[] {30f, -3}, new[] {31f, 2}, new[] {11f, 5}));
            Assert.Empty(Enemy.RoleState.PassiveAbilities);
            Player.TakeTrueEffect(-10);
            int hp = Player.RoleState.Hp, enemyHp = Enemy.RoleState.Hp;
            // Dealt: modified first, then multiplied by a crit: (-1 - 3) * 1.5.
            Player.RoleState.CritCalc.CurrentCrit = 1f;
            Assert.Equal(-6, Player.CastPhysicalEffect(Enemy, -1));
            Assert.Equal(enemyHp -= 6, Enemy.RoleState.Hp);
            // Taken: -5 + 2, of which the armor (2) takes 2.
            Assert.Equal(-3, Enemy.CastPhysicalEffect(Player, -5));
            Assert.Equal((hp -= 1, 0), (Player.RoleState.Hp, Player.RoleState.Armor));
            Player.RoleState.CritCalc.CurrentCrit = -10f;

            // The settle's hit takes Sharp Edge too (4 + 3), and the winner heals 5 right after the compare.
            while (Player.TotalPoint <= Enemy.TotalPoint && Player.HandDices.Count > 0)
            {
                Toss(commands, 1);
            }
            Assert.True(Player.TotalPoint > Enemy.TotalPoint);
            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Battle.RoundCount == 2 && Game.PlayersTurn());
            Assert.Equal(enemyHp - 7, Enemy.RoleState.Hp);
            Assert.Equal(hp + 5, Player.RoleState.Hp);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void LostComparePassivesHealTheLoserAndStrikeBack()
        {
            // Thick Skin (+3 HP at round end after a lost compare), Close Call (gap under 100: -4 to the enemy),
            // Riposte (gap over 0 with dice on the site: attack x site dice to the enemy).
            Commands commands = ToPlayersTurn(Passives(new[] {16f, 3}, new[] {48f, 100, -4}, new[] {14f, 0}));
            Player.TakeTrueEffect(-10);
            Toss(commands, 1);
            Assert.True(Player.TotalPoint < Enemy.TotalPoint);
            int hp = Player.RoleState.Hp, armor = Player.RoleState.Armor, enemyHp = Enemy.RoleState.Hp;
            int attack = Player.RoleState.Attack, enemyAttack = Enemy.RoleState.Attack;
            Assert.Equal(0, Enemy.RoleState.Armor);

            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Battle.RoundCount == 2 && Game.PlayersTurn());
            Assert.Equal(hp - Math.Max(enemyAttack - armor, 0) + 3, Player.RoleState.Hp);
            Assert.Equal(enemyHp - 4 - attack * 1, Enemy.RoleState.Hp);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RewardBuffsAddToTheTotalTakeFromTheDamageTakenAndRaiseTheCritMultiple()
        {
            // Rewards 1 (+1 total), 10 (+1 total a site die), 4 (physical damage taken less), 6 (crit multiple up),
            // 2 and 3 (+1 to the dice's max and min points), won before this battle.
            var rewards = new List<RewardEntity>();
            Commands commands = ToPlayersTurn(role =>
            {
                var data = GameManagerEntry.GetManager<DataManager>().RewardDataCache;
                foreach (int id in new[] {1, 10, 4, 6, 2, 3})
                {
                    rewards.Add(RewardEntity.ToEntity(data[id], id));
                    role.AddReward(rewards.Last(), true);
                }
            });
            float less = rewards[2].BuffValueDatas[0].Parameters[0], crit = rewards[3].BuffValueDatas[0].Parameters[0];
            Assert.InRange(less, 1, 2);
            Assert.InRange(crit, 0.1f, 0.2f);
            // Class 0's dice are 1-3, 2-5 and 4-6.
            Assert.All(Player.HandDices, dice => Assert.Contains((dice.MinPoint, dice.MaxPoint), new[] {(2, 4), (3, 6), (5, 7)}));
            Assert.All(Player.HandDices, dice => Assert.InRange(dice.Point, dice.MinPoint, dice.MaxPoint));
            Assert.Equal(1, Player.TotalPoint);
            Toss(commands, 2);
            Assert.Equal(Player.SiteDices.Sum(dice => dice.Point) + 1 + 2, Player.TotalPoint);

            Assert.Equal(-5 + (int) less, Enemy.CastPhysicalEffect(Player, -5));
            Player.RoleState.CritCalc.CurrentCrit = 1f;
            Assert.Equal((int) (-4 * (1.5f + crit)), Player.CheckCritical(-4).Damage);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void EndlessGiftsAddTheAttackToHitsRaiseItOnCritsAndLockTheHpOnDefense()
        {
            // Gifts 0 (100%: a hit deals the attack more), 1 (100%: a defended round takes no HP), 2 (a crit: +50% attack).
            Commands commands = ToPlayersTurn(role =>
            {
                role.AddGift(0, new[] {100});
                role.AddGift(1, new[] {100});
                role.AddGift(2, new[] {50});
            });
            int enemyHp = Enemy.RoleState.Hp;
            Player.RoleState.CritCalc.CurrentCrit = 1f;
            // -1 * 1.5 toward zero, then the attack (4) more; the crit then adds 50% of the attack.
            Assert.Equal(-5, Player.CastPhysicalEffect(Enemy, -1));
            Assert.Equal(enemyHp - 5, Enemy.RoleState.Hp);
            Assert.Equal(6, Player.RoleState.Attack);

            // The turn ends with no dice (a defense): the lost round's hit takes neither HP nor armor; the lock goes with the round.
            int hp = Player.RoleState.Hp, armor = Player.RoleState.Armor;
            Assert.True(Enemy.TotalPoint > 0);
            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Battle.RoundCount == 2 && Game.PlayersTurn());
            Assert.Equal((hp, armor), (Player.RoleState.Hp, Player.RoleState.Armor));
            Assert.False(Player.RoleState.LockHpDown);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BattlePropsAddArmorAndAShareOfItHealAShareOfTheMaxHpAndThinTheEnemysDeck()
        {
            // Props 3403 (+5 armor) and 3401 (+50% of the armor held) in the two battle slots.
            Commands commands = ToPlayersTurn(null, 3403, 3401);
            Assert.Equal(2, Player.RoleState.Armor);
            Game.Run(commands, $"tap {Controller}/BattleItems/Item0", "wait 1.5");
            Assert.Equal(7, Player.RoleState.Armor);
            Game.Run(commands, $"tap {Controller}/BattleItems/Item1", "wait 1.5");
            Assert.Equal(10, Player.RoleState.Armor);

            // Props 3201 (+30% of max HP) and 3602 (2 dice of the enemy's deck discarded) in the emptied slots, which
            // take them as a battle's start does.
            GameManagerEntry.GetManager<PackListUIManager>().Load(new List<int> {3201, 3602});
            var controller = Engine.Find(Controller).GetComponent<UIFormPlayerController>();
            controller.UIBattleItems.ForEach(item => item.EnterBattle());
            controller.ActivateControllerUI();
            Player.TakeTrueEffect(-20);
            int hp = Player.RoleState.Hp, deck = Enemy.CardDeck.Count();
            Game.Run(commands, $"tap {Controller}/BattleItems/Item0", "wait 1.5");
            Assert.Equal(hp + 12, Player.RoleState.Hp);
            Game.Run(commands, $"tap {Controller}/BattleItems/Item1", "wait 1.5");
            Assert.Equal(deck - 2, Enemy.CardDeck.Count());
            Assert.Empty(Engine.Exceptions);
        }
    }
}
