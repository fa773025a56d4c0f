/*
 * Presents the player on the map. It swaps in the character model, triggers its animator states,
 * shows hp and starve change indicators, positions the player with draw order and camera follow,
 * and fades a light by time of day. It also spawns branch choice panels from object pools and
 * keeps them in a list, so a choice on one panel closes all of them and their buttons can be
 * enabled together. Awake caches children and hides the effects, and Start subscribes to starve
 * changes; SetPlayerMesh must run before any animation trigger because it supplies the animator.
 */
using System;
using System.Collections.Generic;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Utility;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Audio;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 玩家UI类
    /// </summary>
    public class PlayerUI : MonoBehaviour
    {
        private Transform _playerMesh;
        /// <summary>
        /// Holds the instantiated character model; SetPlayerMesh replaces child 0 with each new
        /// model.
        /// </summary>
        private Transform _playerContainer;
        /// <summary>
        /// Assigned only in SetPlayerMesh and null until then, so every animation trigger needs
        /// that call first.
        /// </summary>
        private Animator _playerAnim;
        private Transform _hpUpDown;
        private Transform _svUpDown; 
        /// <summary>
        /// First child of the scene object SelectUIPool, which carries the SimpleObjectPool for
        /// two-button panels; _selectUIPoolYes supplies the one-button variant.
        /// </summary>
        private GameObject _selectUIPool;
        public GameObject SelectUIPool { get { return _selectUIPool; } }
        private GameObject _selectUIPoolYes;
        /// <summary>
        /// Panels spawned since the last CleanSelectList. The list is used to close them all
        /// together and to enable their buttons.
        /// </summary>
        private List<GameObject> _selectList = new List<GameObject>();
        GameObject _animDice;
        TextMeshProUGUI _textDice;
        GameObject _animExclamMark;
        /// <summary>
        /// Material instance of hero_light; the alpha of its _TintColor sets the light's strength.
        /// </summary>
        Material _light;

        private BoardManager boardM;

        /// <summary>
        /// The running light fade, killed before a new one starts so that two fades do not write
        /// the alpha at once.
        /// </summary>
        private Tween tween;

        // Use this for initialization
        /// <summary>
        /// 初始化Ui
        /// </summary>
        void Awake()
        {
            _playerMesh = transform.Find("PlayerMesh");
            _playerContainer = _playerMesh.Find("PlayerContainer");
            _hpUpDown = transform.Find("PlayerMesh/hero_buff_hp");
            _hpUpDown.gameObject.SetActive(false);
            _svUpDown = transform.Find("PlayerMesh/hero_buff_sv");
            _svUpDown.gameObject.SetActive(false);
            var light = transform.Find("PlayerMesh/hero_light").GetComponent<Renderer>();
            _light = light.material;
            // The light starts fully transparent but keeps its colour.
            var originColor = _light.GetColor("_TintColor");
            _light.SetColor("_TintColor", new Color(originColor.r, originColor.g, originColor.b, 0));
            // Both pools are found by scene object name, so those objects must exist when Awake
            // runs.
            _selectUIPool = GameObject.Find("SelectUIPool").transform.GetChild(0).gameObject;
            _selectUIPoolYes = GameObject.Find("SelectUIPoolYes").transform.GetChild(0).gameObject;
            _animDice = transform.Find("SortingGroup/map_dice_A").gameObject;
            _textDice = _animDice.transform.Find("Number/Text").GetComponent<TextMeshProUGUI>();
            _animDice.SetActive(false);
            _animExclamMark = transform.Find("SortingGroup/Event_gantan/gantan").gameObject;
            _animExclamMark.SetActive(false);
        }
        private void Start()
        {
            boardM = GameManagerEntry.GetManager<BoardManager>();
            // The second event argument is ignored; only the gain is used.
            GameDef.Get.Player.OnStarveChange += (gain, _) => StarveUpdate(gain);
        }
        /// <summary>
        /// 关闭血量变化提示
        /// </summary>
        public void CloseHpUpDown()
        {
            _hpUpDown.gameObject.SetActive(false);
        }
        /// <summary>
        /// 关闭饥饿度变化提示
        /// </summary>
        public void CloseSvUpDown()
        {
            _svUpDown.gameObject.SetActive(false);
        }
        /// <summary>
        /// 血量上升
        /// </summary>
        public void HpUp()
        {
            // Playing from normalized time 0 restarts the clip even if it is running. The
            // indicator stays active until CloseHpUpDown hides it.
            _hpUpDown.gameObject.SetActive(true);
            _hpUpDown.GetComponent<Animator>().Play("Hp_up", -1, 0);
        }
        /// <summary>
        /// 血量下降
        /// </summary>
        public void HpDown()
        {
            _hpUpDown.gameObject.SetActive(true);
            _hpUpDown.GetComponent<Animator>().Play("Hp_down", -1, 0);
        }
        /// <summary>
        /// 饥饿度上升
        /// </summary>
        public void StarveUp()
        {
            _svUpDown.gameObject.SetActive(true);
            _svUpDown.GetComponent<Animator>().Play("Sv_up", -1, 0);
        }
        /// <summary>
        /// 饥饿度下降
        /// </summary>
        public void StarveDown()
        {
            _svUpDown.gameObject.SetActive(true);
            _svUpDown.GetComponent<Animator>().Play("Sv_down", -1, 0);
        }
        /// <summary>
        /// 死亡动画
        /// </summary>
        public void SetDeadAnim()
        {
            _playerAnim.SetTrigger("Dead");
        }
        /// <summary>
        /// 复活动画
        /// </summary>
        public void SetRebirthAnim()
        {
            // Rebirth is triggered only while the base layer is in the siwang state, so a call at
            // any other time does nothing.
            if (_playerAnim.GetCurrentAnimatorStateInfo(0).IsName("siwang"))
            {
                _playerAnim.SetTrigger("Rebirth");
            }
        }
        /// <summary>
        /// 设置玩家移动动画
        /// </summary>
        public void PlayerStartMoveAnim()
        {
            _playerAnim.SetTrigger("Move");
        }
        /// <summary>
        /// 设置玩家行为结束动画
        /// </summary>
        public void PlayerActionEndAnim()
        {
            _playerAnim.SetTrigger("ActionEnd");
        }
        /// <summary>
        /// 设置选择界面
        /// </summary>
        /// <param name="startPos">起始位置</param>
        /// <param name="endPos">终止位置</param>
        /// <param name="index">序列号</param>
        /// <param name="branch">分支事件数据编号</param>
        /// <param name="YesAction">激活第一个按钮执行函数</param>
        /// <param name="NoAction">激活第二个按钮执行函数</param>
        public void SetSelectUI(Vector3 startPos, Vector3 endPos, int index, int branch, Action<int> YesAction, Action<int> NoAction)
        {
            // The panel is taken from the pool at startPos and then sent toward endPos, and the
            // caller's index is stored on it.
            var selectUI = _selectUIPool.GetComponent<SimpleObjectPool>().GetObject(startPos);
            selectUI.GetComponent<SelectUIPrefab>().MoveTo(endPos);
            selectUI.GetComponent<SelectUIPrefab>().Myindex = index;

            // Each button gets the caller's action first and then CleanSelectUIPrefabNotUse, which
            // closes every listed panel, so one choice dismisses the whole set.
            selectUI.GetComponent<SelectUIPrefab>().ClickYesButton += YesAction;
            selectUI.GetComponent<SelectUIPrefab>().ClickYesButton += CleanSelectUIPrefabNotUse;
            selectUI.GetComponent<SelectUIPrefab>().ClickNoButton += NoAction;
            selectUI.GetComponent<SelectUIPrefab>().ClickNoButton += CleanSelectUIPrefabNotUse;

            // Buttons start disabled; EnableSelectButtons later switches them on for every listed
            // panel.
            selectUI.GetComponent<SelectUIPrefab>().EnableButtons(false);
            DataManager dm = GameManagerEntry.GetManager<DataManager>();
            var details = dm.GetSwitchInfoData(branch).detail;
            // One detail string of the branch is picked at random; an empty detail array gives the
            // panel an empty string instead.
            int rnd = ZzRandom.Range(0, details.Length);
            if (details.Length > 0)
            {
                selectUI.GetComponent<SelectUIPrefab>().SetInfo(details[rnd]);
            }
            else
            {
                selectUI.GetComponent<SelectUIPrefab>().SetInfo(string.Empty);
            }

            _selectList.Add(selectUI);
        }
        /// <summary>
        /// Like SetSelectUI but uses the one-button pool, so only a Yes action and the shared close
        /// are wired.
        /// </summary>
        public void SetSelectUIYes(Vector3 startPos, Vector3 endPos, int index, int branch, Action<int> YesAction)
        {
            var selectUI = _selectUIPoolYes.GetComponent<SimpleObjectPool>().GetObject(startPos);
            selectUI.GetComponent<SelectUIPrefab>().MoveTo(endPos);
            selectUI.GetComponent<SelectUIPrefab>().Myindex = index;
            selectUI.GetComponent<SelectUIPrefab>().ClickYesButton += YesAction;
            selectUI.GetComponent<SelectUIPrefab>().ClickYesButton += CleanSelectUIPrefabNotUse;
            selectUI.GetComponent<SelectUIPrefab>().EnableButtons(false);
            DataManager dm = GameManagerEntry.GetManager<DataManager>();
            var details = dm.GetSwitchInfoData(branch).detail;
            int rnd = ZzRandom.Range(0, details.Length);
            selectUI.GetComponent<SelectUIPrefab>().SetInfo(details[rnd]);
            _selectList.Add(selectUI);
        }
        /// <summary>
        /// The text comes straight from info. This panel is not added to _selectList, so
        /// CleanSelectUIPrefabNotUse does not close it and EnableSelectButtons does not touch it.
        /// </summary>
        public void SetSelectUIGolden(Vector3 startPos, Vector3 endPos, string info, Action<int> YesAction, Action<int> NoAction)
        {
            var selectUI = _selectUIPool.GetComponent<SimpleObjectPool>().GetObject(startPos);
            selectUI.GetComponent<SelectUIPrefab>().MoveTo(endPos);
            selectUI.GetComponent<SelectUIPrefab>().SetInfo(info);
            selectUI.GetComponent<SelectUIPrefab>().ClickYesButton += YesAction;
            selectUI.GetComponent<SelectUIPrefab>().ClickNoButton += NoAction;
        }
        /// <summary>
        /// Closes each panel in _selectList with SetWindowNative(0) but keeps the list until
        /// CleanSelectList clears it.
        /// </summary>
        public void CleanSelectUIPrefabNotUse(int index)
        {
            foreach (var item in _selectList)
            {
                item.GetComponent<SelectUIPrefab>().SetWindowNative(0);
            }
        }
        /// <summary>
        /// Forgets the spawned panels, then has BoardManager highlight positions for the dice
        /// value.
        /// </summary>
        public void CleanSelectList(int dice)
        {
            _selectList.Clear();
            boardM.HighLightPos(dice);

        }
        public void EnableSelectButtons()
        {
            if (_selectList != null)
            {
                foreach (var item in _selectList)
                {
                    item.GetComponent<SelectUIPrefab>().EnableButtons(true);
                }
            }
        }        
        public void SetPlayerSortingGroup(int group)
        {
            _playerMesh.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = group;
        }        
        public void SetPlayerMesh(GameObject player)
        {
            // Only child 0 is destroyed, which removes the previous model before the new one is
            // added.
            if (_playerContainer.childCount > 0)
            {
                Destroy(_playerContainer.GetChild(0).gameObject);
            }
            // Local position is reset after instantiation so the model sits at the container's
            // origin.
            GameObject playerMesh = Instantiate(player, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, _playerContainer.transform);
            playerMesh.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            // The new model's Animator becomes the target of every later animation trigger.
            _playerAnim = playerMesh.GetComponent<Animator>();
        }
        /// <summary>
        /// DiceNumberAnim is active
        /// </summary>
        /// <param name="dice">rndNum</param>
        public void SetDiceAnimActive(int dice)
        {
            // The camera is sent to the player before the number is shown.
            MovingCamera cameraM = GameDef.Get.Camera;
            cameraM.MoveTo(transform.position);
            _textDice.text = dice.ToString();
            // Switching the object off first means a new roll re-enables the dice animation even
            // while the previous one is still showing.
            if (_animDice.activeSelf)
            {
                _animDice.SetActive(false);
            }
            _animDice.SetActive(true);
        }
        /// <summary>
        /// Trigger the end of the Dice Number Animation
        /// </summary>
        public void SetDiceAnimEndAnim()
        {
            _animDice.GetComponent<Animator>().SetTrigger("End");
        }
        /// <summary>
        /// Set the Dice Number Animation false
        /// </summary>
        public void SetDiceAnimNative()
        {
            _animDice.SetActive(false);
        }
        /// <summary>
        /// Set the Exclamation Animation active or not
        /// </summary>
        public void SetExclamAnimActive(bool active)
        {
            _animExclamMark.gameObject.SetActive(active);
        }
        /// <summary>
        /// Highlight Light influences
        /// </summary>
        public void LerpLight(float time)
        {
            // Any fade still playing is stopped so the new target wins.
            if (tween != null && tween.IsPlaying())
            {
                tween.Kill();
            }
            // -1 marks hours outside the lit window. From 18 to 24 alpha rises, so time 21 gives
            // (21-18)/6 = 0.5; from 0 to 6 it falls, so time 3 gives 1-3/6 = 0.5. Exactly 18, any
            // time from 6 up to 18, and 24 or more set alpha to 0 at once.
            float alpha = -1;
            if (time > 18f && time < 24f)
            {
                alpha = (time - 18) / 6;
            }
            else if (time >= 0 && time < 6)
            {
                alpha = 1 - time / 6;
            }
            if (alpha != -1)
            {
                var col = _light.GetColor("_TintColor");
                float a0 = col.a;
                // Tweens from the current alpha to the target over 0.3 seconds and keeps the RGB
                // read when the fade starts.
                tween = DOTween.To(
                    () => a0,
                    x => _light.SetColor("_TintColor", new Color(col.r, col.g, col.b, x)),
                    alpha,
                    0.3f);
            }
            else
            {
                var col = _light.GetColor("_TintColor");
                _light.SetColor("_TintColor", new Color(col.r, col.g, col.b, 0));
            }

        }
        public void SetPos(Vector3 pos)
        {
            transform.position = pos;
            // Sorting order comes from height, so a player lower on screen draws in front. For
            // example, y 2.5 gives -(250-1) = -249, and y -1 gives 101.
            SetPlayerSortingGroup(-(int)(transform.position.y * 100 - 1));

            // The material follow position and the camera both track the new position.
            GameDef.Get.SetMaterialFollow(transform.position);
            GameDef.Get.Camera.MoveTo(transform.position);
        }
        public void SetExclamAnimNative()
        {
            SetExclamAnimActive(false);
            // Hiding the mark hands control back through the player's CB, the same call DeadEnd
            // makes.
            GameDef.Get.Player.CB();
        }
        public void DeadEnd()
        {
            GameDef.Get.Player.CB();
        }

        public void StarveUpdate(float gain)
        {
            // Only the sign matters: a positive gain plays the up indicator, a negative gain the
            // down one, and zero plays nothing.
            if (gain > 0)
                StarveUp();
            else if (gain < 0)
                StarveDown();
        }
    }
}
