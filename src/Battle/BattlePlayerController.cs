/*
 * Turns player input during battle into actions on the PlayerEntity on the same object. Start
 * wires the runaway and active ability buttons. EnterBattle binds the UI, crit tips and ability
 * events, and LeaveBattle removes the crit listener and notifies the battle items. Activate and
 * Deactivate open and close the player's turn. Dice clicks go through SelectDice, which forwards
 * to SelectDiceEventListener only while the controller is active and selection is unlocked. The
 * default handler plays the dice and pings a throttled subject; after a quiet period, that subject
 * runs the hand bar's reposition coroutine with selection locked.
 */
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle
{
    public class BattlePlayerController : MonoBehaviour
    {
        /// <summary>
        /// This is the number of seconds without further selections before the hand bar
        /// repositions. Awake reads it once, so changing it afterwards does not affect the
        /// throttle.
        /// </summary>
        public float SelectUpdateDuration;

        private UIFormPlayerController _uiFormPlayerController;
        private PlayerEntity _playerEntity;

        /// <summary>
        /// Set with = in SetDefaultSelectDiceHandle, which replaces any previous handler rather
        /// than adding another.
        /// </summary>
        private event System.EventHandler<DiceEntity> SelectDiceEventListener;
        private BattleManager _battleManager;

        /// <summary>
        /// True while a reposition coroutine runs or after Deactivate; SelectDice ignores clicks
        /// while it is set.
        /// </summary>
        private bool _lockHandDiceSelect;
        private bool _activeController;

        private Subject<Unit> _selectDiceSubject;

        public UIFormPlayerController UIFormPlayerController => _uiFormPlayerController;

        public bool ActiveController => _activeController;

        #region MonoBehaviours Callbacks

        private void Awake()
        {
            _selectDiceSubject = new Subject<Unit>();
            // Throttle emits only after SelectUpdateDuration passes with no new selection, so
            // several quick plays produce a single reposition.
            _selectDiceSubject
                .Throttle(System.TimeSpan.FromSeconds(SelectUpdateDuration))
                .Subscribe((_) =>
                    {
                        // The lock is raised before the coroutine starts and dropped when it
                        // completes. If it completes after Deactivate, the lock drops, but
                        // SelectDice still refuses because _activeController is false.
                        _lockHandDiceSelect = true;
                        _playerEntity.UIHandDiceBar.UpdateDicePositionCoroutine()
                            .ToObservable()
                            .DoOnCompleted(() => _lockHandDiceSelect = false)
                            .Subscribe();
                    }
                );
        }

        private void OnDestroy()
        {
            // Completing the subject ends the throttled subscription created in Awake.
            _selectDiceSubject.OnCompleted();
        }

        private void Start()
        {
            // These references are only set here, so EnterBattle, Activate and the dice handler
            // need Start to have run.
            _playerEntity = GetComponent<PlayerEntity>();
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _uiFormPlayerController = _battleManager.UIFormBattle.UIFormPlayerController;

            _uiFormPlayerController.ButtonRunaway.OnClick = RunAway;

            for (int i = 0; i < _uiFormPlayerController.ActiveAbilityButtons.Count; i++)
            {
                // Copying the loop variable gives each lambda its own index instead of the final
                // value of i.
                int index = i;
                _uiFormPlayerController.ActiveAbilityButtons[i].OnClick =
                    () => CastActiveAbility(index);
            }
        }

        #endregion

        #region Enter & Leave

        public void EnterBattle()
        {
            _uiFormPlayerController.BindPlayer(_playerEntity);
            // Confirm stays disabled until the default handler successfully plays a dice.
            _uiFormPlayerController.ButtonConfirm.Interactable = false;
            _uiFormPlayerController.ButtonConfirm.EnableHighLight = false;

            var christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            // The runaway button shows when the debug toggle allows it or ChristinaManager reports
            // that an escape is possible.
            UpdateRunawayButtonVisible(_battleManager.CanAlwaysRunaway ||
                                       christinaManager.IfAbleToEscape());
            BindActiveAbility();

            _uiFormPlayerController.RefreshActiveAbilitiesUI();
            SetDefaultSelectDiceHandle();

            _uiFormPlayerController.EnablePlayerStateTips(_playerEntity.RoleState
                .RewardEntities.Any());
            // Subscribed with +=, so LeaveBattle must remove it; otherwise a later EnterBattle
            // would attach the tip handler twice.
            _playerEntity.RoleState.CritCalc.CritChangeListener += _uiFormPlayerController
                .SetCritTips;
            _uiFormPlayerController.UIBattleItems.ForEach(battleItem => battleItem.EnterBattle());

            // Every battle starts with controls unblocked.
            BlockControl(false);
        }

        public void BlockControl(bool enable)
        {
            Debug.Log($"BlockControl:{enable}");
            _uiFormPlayerController.EnableBlockControl(enable);
        }


        public void LeaveBattle()
        {
            _uiFormPlayerController.UIBattleItems.ForEach(battleItem => battleItem.LevelBattle());
            _playerEntity.RoleState.CritCalc.CritChangeListener -= _uiFormPlayerController
                .SetCritTips;
        }

        /// <summary>
        /// Ability i drives ActiveAbilityButtons[i], so there must be at least as many buttons as
        /// abilities. Assigning with = replaces listeners left from a previous battle.
        /// </summary>
        private void BindActiveAbility()
        {
            var abilities = _playerEntity.RoleState.ActiveAbilities;

            for (int i = 0; i < abilities.Count; i++)
            {
                int index = i;
                abilities[i].CanActivateEventListener = (sender, ability) =>
                {
                    _uiFormPlayerController.ActiveAbilityButtons[index].Interactable =
                        ability.CanActivate;
                    _uiFormPlayerController.ActiveAbilityButtons[index].RefreshInteractable();
                };
                abilities[i].UsageEventListener = (sender, ability) =>
                {
                    _uiFormPlayerController.ActiveAbilityButtons[index].RefreshUI();
                };
            }
        }

        private void UpdateRunawayButtonVisible(bool ableToRunaway)
        {
            _uiFormPlayerController.ButtonRunaway.gameObject.SetActive(ableToRunaway);
        }

        /// <summary>
        /// The flag is always applied, but the Active or Idle animation plays only when the button
        /// is visible.
        /// </summary>
        public void UpdateRunawayButtonInteractable(bool interactable)
        {
            _uiFormPlayerController.ButtonRunaway.Interactable = interactable;
            if (_uiFormPlayerController.ButtonRunaway.IsVisible())
            {
                if (interactable)
                {
                    _uiFormPlayerController.ButtonRunaway.PlayAnimation("Active");
                }
                else
                {
                    _uiFormPlayerController.ButtonRunaway.PlayAnimation("Idle");
                }
            }
        }
        #endregion

        public void Activate()
        {
            Debug.Log("Activate Player Controller");
            _activeController = true;
            // Confirm ends the turn, dice click handlers are rebound to the current hand, and
            // selection is unlocked.
            _uiFormPlayerController.ButtonConfirm.OnClick = EndTurn;

            UpdateDicePanelListener();
            _lockHandDiceSelect = false;

            _playerEntity.UIHandDiceBar.ActivateInteractable(true);

            _uiFormPlayerController.ActivateControllerUI();
            _playerEntity.UIForm.SetPassiveInteractable(true);
            UpdateRunawayButtonInteractable(true);
        }

        public void Deactivate()
        {
            Debug.Log("Deactivate Player Controller");
            _activeController = false;
            // Clearing Confirm and locking selection stop late clicks from acting once the turn is
            // over.
            _uiFormPlayerController.ButtonConfirm.OnClick = null;
            _lockHandDiceSelect = true;


            _playerEntity.UIHandDiceBar.ActivateInteractable(false);

            _uiFormPlayerController.DeactivateControllerUI();
            _playerEntity.UIForm.SetPassiveInteractable(false);
            UpdateRunawayButtonInteractable(false);
        }

        private void EndTurn()
        {
            _playerEntity.EndTurn();
        }

        /// <summary>
        /// Click handlers are rebound first so dice newly added to the hand are selectable. The
        /// returned coroutine runs on this component, so callers can yield on it.
        /// </summary>
        public Coroutine UpdateHandDicesUI(bool showReplenish = true, bool updatePosition = true)
        {
            UpdateDicePanelListener();
            return StartCoroutine(_uiFormPlayerController.HandDiceSelectionBar
                .UpdateDiceUI(showReplenish, updatePosition));
        }

        private void UpdateDicePanelListener()
        {
            foreach (var diceEntity in _playerEntity.HandDices)
            {
                var uiHandDiceInfo = diceEntity.UIHandDice;
                // Captures the foreach variable, which C# scopes per iteration, so each click
                // selects its own dice.
                uiHandDiceInfo.OnClick = (() => SelectDice(diceEntity));
            }
        }

        /// <summary>
        /// Returns true whenever the click is forwarded, even if the handler then declines the
        /// dice, for example because the player cannot toss.
        /// </summary>
        public bool SelectDice(DiceEntity diceEntity)
        {
            if (!_lockHandDiceSelect && _activeController)
            {
                SelectDiceEventListener?.Invoke(this, diceEntity);
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless the player can toss and SelectDiceByHand accepts the dice. On
        /// success, it records the play for achievements, refreshes the UI, updates Confirm and
        /// pings the reposition throttle.
        /// </summary>
        private void DefaultSelectDiceHandle(object sender, DiceEntity diceEntity)
        {
            if (!_playerEntity.CanTossDice())
            {
                return;
            }

            bool successful = _playerEntity.SelectDiceByHand(diceEntity);
            if (successful)
            {
                var achievementManager =
                    GameManagerEntry.GetManager<BattleAchievementManager>();
                achievementManager.RaisePlayCard(diceEntity);
                _playerEntity.UpdateUIAfterSelectDice();
                
                

                if (_playerEntity.SiteDices.Count >= BattleConfig.MinDiceSelectedAmount)
                {
                    _uiFormPlayerController.ButtonConfirm.Interactable = true;
                }
                else
                {
                    _uiFormPlayerController.ButtonConfirm.Interactable = false;
                }

                _selectDiceSubject.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Restores both the default dice handler and the Confirm action; EnterBattle calls this so
        /// each battle begins with them.
        /// </summary>
        public void SetDefaultSelectDiceHandle()
        {
            SelectDiceEventListener = DefaultSelectDiceHandle;
            _uiFormPlayerController.ButtonConfirm.OnClick = EndTurn;
        }

        #region 按钮逻辑

        /// <summary>
        /// Sends the RunAway event and then consumes an escape item, unlike the debug RunAway on
        /// BattleManager.
        /// </summary>
        private void RunAway()
        {
            var mainProcedureManager = GameManagerEntry.GetManager<MainProcedureManager>();
            mainProcedureManager.ProcedureOwner.SendEvent("RunAway");
            GameManagerEntry.GetManager<ChristinaManager>().UseEscapeItem();

        }

        /// <summary>
        /// The button index picks the ability at the same position, and the cast always targets the
        /// battle's enemy entity.
        /// </summary>
        private void CastActiveAbility(int index)
        {
            var ability = _playerEntity.RoleState.ActiveAbilities[index];
            Debug.Log($"Cast Ability:{ability.Id}");
            ability.Cast(_battleManager.EnemyEntity);
        }

        #endregion
    }
}
