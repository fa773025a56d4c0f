/*
 * Enters the defeated state: it shows the player's confirm-die button and tweens the battle camera
 * toward a blurred, desaturated, darkened look. Blur and colour components are fetched from the
 * battle camera in OnInit. The action never calls EndAction itself, so it stays running until the
 * state machine leaves it.
 */
using Colorful;
using DG.Tweening;
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureStayInDead : BaseBattleProcedure
    {
        private Camera _battleCamera;
        private GaussianBlur _gaussianBlur;
        private HueSaturationValue _hueSaturationValue;

        protected override string OnInit()
        {
            // The base OnInit is called first because _battleManager and _player, used here and in
            // OnExecute, come from the base class.
            base.OnInit();
            _battleCamera = _battleManager.UIFormBattle.BattleCamera;
            _gaussianBlur = _battleCamera.GetComponent<GaussianBlur>();
            _hueSaturationValue = _battleCamera.GetComponent<HueSaturationValue>();
            return null;
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureStayInDead");
            _player.BattlePlayerController.UIFormPlayerController.ShowConfirmDieButton(true);
            // Each tween runs 0.5 seconds: blur amount to 0.3, then master saturation and master
            // value both to -30.
            DOTween.To(() => _gaussianBlur.Amount, value => _gaussianBlur.Amount = value, 0.3f, 0.5f);

            DOTween.To(() => _hueSaturationValue.MasterSaturation, value => _hueSaturationValue.MasterSaturation = value,
                -30, 0.5f);
            DOTween.To(() => _hueSaturationValue.MasterValue, value => _hueSaturationValue.MasterValue = value,
                -30, 0.5f);
        }
    }
}
