/*
 * Before the fight, shows the current monster's tip text in the player's dialogue box when
 * learning tips are turned on. Otherwise, or when the text is blank, it ends at once.
 */
using NodeCanvas.Framework;
using UnityEngine;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureBattleTips : BaseBattleProcedure
    {
        protected override void OnExecute()
        {
            Debug.Log("ProcedureBattleTips");
            if (!ShouldShowTips() || string.IsNullOrWhiteSpace(_monster.MonsterState.Tips))
            {
                EndAction();
                return;
            }

            _player.UIForm.ShowDialogue(true);
            _player.UIForm.SetDialogueContent(_monster.MonsterState.Tips);
            _player.UIForm.SetDialogueClickListener(()=>
            {
                // The listener removes itself before hiding, so extra clicks during the hide
                // animation do not start the hide again.
                _player.UIForm.SetDialogueClickListener(null);
                _player.UIForm.AnimateHideDialogue(CheckAndEndAction);
            });
        }

        private bool ShouldShowTips()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so tips stay off until the value
            // stored is 1.
            var value = PlayerPrefs.GetInt("ShowLearnTips");
            return value == 1;
        }
    }
}
