/*
 * With a chance set by Prob, shows Message in the monster's dialogue box and hides it again after
 * Duration seconds. The action ends right away in either case.
 */
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.AI.Actions;
using UniRx;
using System;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class ShowDialogue : BaseAIAction
    {
        public string Message;
        public float Duration;
        public float Prob;
        
        protected override void OnExecute()
        {
            base.OnExecute();
            // A roll above Prob skips the dialogue, so a higher Prob shows it more often.
            if (ZzRandom.Value>Prob)
            {
                EndAction();
                return;
            }
            _monsterEntity.UIForm.ShowDialogue(true);
            _monsterEntity.UIForm.SetDialogueContent(Message);
            // The timer subscription is not kept, so stopping the node does not cancel the hide.
            Observable.Timer(TimeSpan.FromSeconds(Duration)).DoOnError(Debug.LogError).Subscribe(_=>{
                _monsterEntity.UIForm.AnimateHideDialogue(null);
            });
            EndAction();
        }
    }
}
