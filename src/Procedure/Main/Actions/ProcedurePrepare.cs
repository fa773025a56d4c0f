/*
 * Preparation action at game start. It mutes sound effects, clears every pending message and
 * listener from the MessageDispatcher, and applies the saved GameSpeed preference to
 * Time.timeScale before ending.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Utility;
using com.ootii.Messages;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedurePrepare : ActionTask<FSMOwner>
    {
        protected override void OnExecute()
        {
            var am = GameManagerEntry.GetManager<AudioManager>();
            am.MuteEffects(true);
            Debug.Log("游戏开始暂停2s音效");
            
            // Clearing listeners as well as messages drops every subscription made before this
            // point. Any subscriber must therefore register after this action runs.
            MessageDispatcher.ClearMessages();
            MessageDispatcher.ClearListeners();
            
            // Defaults to 1, normal speed, when no GameSpeed preference is stored.
            var gameSpeed = PlayerPrefs.GetFloat("GameSpeed", 1f);
            Time.timeScale = gameSpeed;
            Debug.Log("Game Speed:" + gameSpeed);
            
            EndAction();
        }
    }
}
