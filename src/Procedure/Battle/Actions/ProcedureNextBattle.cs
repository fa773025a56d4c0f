/*
 * Swaps the current monster for the next one in the battle's queue without leaving the battle. The
 * coroutine first stops and tears down the current monster: dice on both sides are tossed, its
 * abilities and buffs get their battle-end calls, its passive abilities are uninstalled, and its
 * model and state are released. It then takes the next id from BattleMonsters and builds the new
 * monster through SetMonster with the board's additional level. Next it rebinds UI and ability
 * listeners and starts its buffs and passive abilities. Finally it waits for the switch animation
 * and deals the new monster's opening dice.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureNextBattle : BaseBattleProcedure
    {
        public BBParameter<bool> IsBattleWin;

        private IDisposable _disposable;

        protected override void OnExecute()
        {
            Debug.Log("ProcedureNextBattle");
            _disposable = ExecuteCoroutine().ToObservable().DoOnCompleted(CheckAndEndAction).Subscribe();
        }

        protected override IEnumerator ExecuteCoroutine()
        {
            Debug.Log("Next Battle");
            // Teardown Current Monster
            IsBattleWin.value = false;
            _monster.EnableBattle = false;
            _monster.StopAI();
            // Waits one frame after stopping the AI before any teardown starts.
            yield return null;

            _monster.UIHud.PlayIdleAnima();

            // Passive Ability: Switch Monster
            foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
            {
                // Each passive ability's switch handler is waited on in turn, before any dice are
                // removed.
                yield return passiveAbility.RaiseSwitchMonster();
            }

            // These loops run from the last index down, so removing a die doesn't shift the ones
            // still to be visited; the player's hand dice are left alone.
            for (int i = _player.SiteDices.Count - 1; i >= 0; i--)
            {
                _player.RemoveSiteDice(_player.SiteDices[i], DiceEntity.DiceConsumeType.Toss);
            }

            for (int i = _monster.SiteDices.Count - 1; i >= 0; i--)
            {
                _monster.RemoveSiteDice(_monster.SiteDices[i], DiceEntity.DiceConsumeType.Toss);
            }

            for (int i = _monster.HandDices.Count - 1; i >= 0; i--)
            {
                _monster.RemoveHandDice(_monster.HandDices[i], DiceEntity.DiceConsumeType.Toss);
            }

            _monster.RoundTaskManager.Clear();
            
            var playerSiteDiceUIToss = _player.UIForm.UpdateSiteUI();
            var monsterSiteDiceUIToss = _monster.UIForm.UpdateSiteUI();
            // The three UI updates are requested first and then waited on one after another.
            var monsterHandDiceUIToss = _monster.UpdateHandDicesUI();

            yield return playerSiteDiceUIToss;
            yield return monsterSiteDiceUIToss;
            yield return monsterHandDiceUIToss;

            // The animation handle is kept and only waited on at the end, after the new monster is
            // set up.
            var switchAnimation = _monster.SwitchMonsterAnimator.PlayAnimation("Switch");

            // Active Ability: Switch Monster
            foreach (BaseActiveAbility activeAbility in _monster.RoleState.ActiveAbilities)
            {
                activeAbility.OnBattleEnd();
            }

            // Buff Switch Monster
            _monster.Status.ClearStatuses();
            _monster.RoleState.CallBuffBattleEnd();
            _monster.RoleState.SetBuffRoleEntity(null);
            _monster.RoleState.CleanTmpDiceAbilities();
            foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
            {
                // AbilityFuncEndRoundIfMonsterDiceTypeMatch 骰子类型匹配结束战斗，不解绑会出现协程游离在外
                passiveAbility.RaiseBattleEnd();
            }

            // Backwards for the same reason as the dice loops: each ability is uninstalled while
            // the list is being walked.
            for (int i = _monster.RoleState.PassiveAbilities.Count - 1; i >= 0; i--)
            {
                var passiveAbility = _monster.RoleState.PassiveAbilities[i];
                passiveAbility.UnbindDiceListener();
                passiveAbility.UnbindAttributeListener();
                _monster.RoleState.UninstallPassiveAbility(passiveAbility);
            }
            _monster.UIForm.UnbindAttributeListener();
            _monster.UIForm.UnbindDiceAmountListener();
            _monster.RoleState.ClearRoundEffect();
            _monster.UnbindAttributeListener();
            _monster.ResetAllDice();
            
            _monster.UnloadModel();
            _monster.RoleState.Release();
            _monster.SetRole(null);

            // The head of BattleMonsters is the next monster to fight; removing it shrinks the
            // queue, and UpdateMobCount shows the new count.
            int currentMonsterId = _battleManager.BattleMonsters[0];
            _battleManager.BattleMonsters.RemoveAt(0);
            _battleManager.UIFormBattle.UpdateMobCount();

            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            MonsterData monsterData = dataManager.GetMonsterData(currentMonsterId);

            Mode cmode = (Mode)SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode;
            int additionalLevel = 0;
            BoardManager boardManager = GameManagerEntry.GetManager<BoardManager>();
            additionalLevel = boardManager.GetAdditionalLevel();

            // SetMonster receives the board's additional level along with the monster data; the
            // steps below then build the new monster in place of the old one.
            _battleManager.SetMonster(monsterData, additionalLevel);
            // New Monster
            _monster.LoadModel();
            _monster.LoadAI();

            _monster.ResetAIRecord();

            _monster.RoleState.ResetState();
            _monster.RoleState.InitDiceAbility();

            _monster.ResetEnterBattle();
            _monster.ResetArmor();

            _monster.UIForm.Init(_monster);
            _monster.UIForm.BindAttributeListener();
            _monster.UIForm.BindDiceAmountListener();
            _monster.UIHandDiceBar.SetRoleEntity(_monster);
            _monster.UIForm.UISiteDiceShowBar.SetRoleEntity(_monster);
            _monster.UIForm.ShowDialogue(false);

            // Every ability gets its role before any of its listeners is bound.
            foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
            {
                // Tear TARGET
                passiveAbility.SetRole(_monster);
                passiveAbility.BindDiceListener();
            }

            foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
            {
                // 在这里绑定的话 任务成就中的回合结束监听会在其他监听之前受到大回合结束的消息处理错误
                passiveAbility.BindAttributeListener();
            }

            // The dice supply is rebuilt from the new monster's DrawCards before the deck and dice
            // are reset.
            _monster.DiceSupplier.Init(_monster.MonsterState.DrawCards);
            _monster.CardDeck.Reset(_monster);

            // Reset Monster Dices
            _monster.ResetAllDice();

            _monster.UIHud.SetRoleEntity(_monster);
            _monster.UIHud.PlayIdleAnima();


            _monster.UIForm.UISiteDiceShowBar.UpdateDiceVisibility();
            _monster.UIHandDiceBar.UpdateDiceVisibility();

            _monster.UIForm.TextTotalPoint.Highlight(false);
            _monster.UIForm.ShowDefense(false, true);
            _battleManager.UIFormBattle.UIRewardPage.Hide();

            // Tear TARGET
            _monster.RoleState.SetBuffRoleEntity(_monster);
            // The buff owner is set on the line above, so battle-start buffs act on the new
            // monster.
            _monster.RoleState.CallBuffBattleStart();

            _monster.BindAttributeListener();

            _monster.ResetSkipRound();
            foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
            {
                passiveAbility.RaiseBattleStart();
            }

            // Battle is re-enabled before the final waits, so the new monster is live while the
            // switch animation plays and dice are dealt.
            _monster.EnableBattle = true;
            yield return switchAnimation;
            yield return _monster.FullFillDices(DrawCardType.Normal);
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }
    }
}
