/*
 * Player-side battle entity that links the shared role logic to the player's battle controller and
 * battle UI. The controller is fetched in Awake and then drives activation, hand-dice UI updates
 * and battle entry. The death check applies the defense reduction for the length of one
 * evaluation, and the merged reward tips are cached until the entity is reset for a new battle.
 */
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.MainUI.Component;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
    public class PlayerEntity : RoleEntity
    {

        private BattlePlayerController _battlePlayerController;

        private string _rewardTips;

        public override UIFormRole UIForm => _battleManager.UIFormBattle.UIFormPlayer;

        public override UIFormHud UIHud => _battleManager.UIFormBattle.PlayerHud;

        public override UIHandDiceSelectionBar UIHandDiceBar => _battlePlayerController.UIFormPlayerController.HandDiceSelectionBar;

        public BattlePlayerController BattlePlayerController => _battlePlayerController;

        protected override void Awake()
        {
            base.Awake();
            // Every member that uses the controller depends on this lookup, so the component must
            // sit on the same GameObject.
            _battlePlayerController = GetComponent<BattlePlayerController>();
        }

        public void ActivateController()
        {
            _battlePlayerController.Activate();
        }

        public void DeactivateController()
        {
            _battlePlayerController.Deactivate();
        }

        /// <summary>
        /// Death is predicted as evaluated effect + Hp + Armor &lt;= 0, so damage must come back
        /// negative: with Hp 10 and Armor 3, an evaluated -13 counts as dead.
        /// </summary>
        public override bool IsDeadEvaluateDamage(int effect)
        {
            if (CanDefense())
            {
                RoleAttribute attr = _roleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                // A Round modifier built from DefenseDamageTaken is added to PhysicalDamageTaken
                // only for this evaluation and then removed, so when the role can defend the
                // prediction uses the reduced damage and the attribute ends unchanged.
                AttributeModifier modifier = new AttributeModifier(0f, _roleState.DefenseDamageTaken, ModifierApplyType.AdditionAndMultiplication);
                attr.AddModifier(ModifierType.Round, modifier);
                bool res = _roleState.EvaluatePhysicalEffect(effect) + _roleState.Hp + _roleState.Armor <= 0;
                attr.RemoveModifier(ModifierType.Round, modifier);
                return res;
            }

            return _roleState.EvaluatePhysicalEffect(effect) + _roleState.Hp + _roleState.Armor <= 0;
        }

        public override Coroutine UpdateHandDicesUI(bool showReplenish = true, bool updatePosition = true)
        { 
            return _battlePlayerController.UpdateHandDicesUI(showReplenish, updatePosition);
        }

        public override bool IsRoleFirstHand(int round)
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            if (battleManager.AlwaysMonsterFirst)
            {
                return false;
            }
            // Unless monsters always go first, the player goes first on even rounds: rounds 0 and
            // 2 yes, rounds 1 and 3 no.
            return round % 2 == 0;
        }

        public void InitPlayerControllerWhenBattleStart()
        {
            _battlePlayerController.EnterBattle();
        }

        public override void EndTurn()
        {
            UnityEngine.Debug.Log("EndTurn");
            MainProcedureManager mainProcedureManager = GameManagerEntry.GetManager<MainProcedureManager>();
            // Ends the turn through the main procedure's event, not directly, so the procedure
            // state machine controls what comes next.
            mainProcedureManager.ProcedureOwner.SendEvent("EndPlayerTurn");
        }

        public override void ResetEnterBattle()
        {
            base.ResetEnterBattle();
            // Clearing the cache makes the next GetMergeRewardTips rebuild the tips for the new
            // battle.
            _rewardTips = null;
        }

        public string GetMergeRewardTips()
        {
            // Null means not yet built; the tips are computed once and reused until
            // ResetEnterBattle clears them.
            if (_rewardTips == null)
            {
                _rewardTips = _roleState.GetMergeRewardTips();
            }
            return _rewardTips;
        }
    }
}
