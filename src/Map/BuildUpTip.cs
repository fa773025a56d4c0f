/*
 * Drives an ability slot on the build screen. A long press lights the slot and shows a Description
 * panel whose text depends on BuildUpUIManager's IfDead and CanUpdateAbilityId results, and
 * release hides both. A completed tap, honoured only while CanUpdateAbilityId is true, replays the
 * parent's switch animation, advances the ability id and cleans the ability. Both gesture
 * recognizers are optional components on this object.
 */
using UnityEngine;
using DigitalRubyShared;
using I2.Loc;
using RensaNix.SyreTia.GameFramework.Base;
using UnityEngine.UI;
using TMPro;
using System.ComponentModel;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 建设界面tooltip，点击和长按打开详情界面和技能校验
    /// </summary>
    public class BuildUpTip : MonoBehaviour
    {
        private Transform _light;
        private Transform _description;
        private Animator _anim;
        private BuildUpUIManager _buildUIM;
        // Use this for initialization
        void Awake()
        {
            // The Animator and the Description panel belong to the parent; Light is a child of
            // this object.
            _anim = transform.parent.GetComponent<Animator>();
            _light = transform.Find("Light");
            _description = transform.parent.Find("Description");
            _light.gameObject.SetActive(false);
            _description.gameObject.SetActive(false);
            if (GetComponent<LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnLongTap);
            }
            if (GetComponent<TapGestureRecognizerComponentScript>() != null)
            {
                GetComponent<TapGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<TapGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }

        }
        void Start()
        {
            // The manager is fetched in Start, so both gesture handlers depend on Start having run
            // before the first press.
            _buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
        }
        public void OnLongTap(GestureRecognizer gesture)
        {
            if (gesture.State == GestureRecognizerState.Began)
            {
                _light.gameObject.SetActive(true);
                // The description text is the second child of the Description panel.
                var descText = _description.GetChild(1).GetComponent<TextMeshProUGUI>();
                // While IfDead is false a fixed text is shown; otherwise the text states whether
                // the ability can be unlocked now.
                if (!_buildUIM.IfDead())
                {
                    descText.text =ScriptLocalization.UI_Map_BuildUp.AbilityInBuildNext;
                }
                else
                {
                    descText.text = _buildUIM.CanUpdateAbilityId() ?
                     ScriptLocalization.UI_Map_BuildUp.AbilityDescriptionUnlock : ScriptLocalization.UI_Map_BuildUp.AbilityDescription;
                }
                _description.transform.position = GameDef.SetScreenCenter(_buildUIM.CanvasIns) + GameDef.Get.BuiidAbiDescPos;
                Debug.Log($"#pos# GameDef.SetScreenCenter(_buildUIM.CanvasIns):{GameDef.SetScreenCenter(_buildUIM.CanvasIns)} , GameDef.Get.BuiidAbiDescPos:{GameDef.Get.BuiidAbiDescPos}, _description.transform.position: {_description.transform.position}");
                _description.gameObject.SetActive(true);
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                _light.gameObject.SetActive(false);
                _description.gameObject.SetActive(false);
            }
        }
        public void OnTap(GestureRecognizer gesture)
        {
            // Acting only on Ended fires once when the tap completes, and only if an update is
            // allowed at that moment.
            if (gesture.State == GestureRecognizerState.Ended && _buildUIM.CanUpdateAbilityId())
            {
                // Normalized time 0 restarts the clip even if it is already playing.
                _anim.Play("ActiveAbility_qiehuan", -1, 0);
                _buildUIM.UpdateAbilityId();
                _buildUIM.CleanAbility();
            }
        }
    }
}
