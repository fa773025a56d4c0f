/*
 * Moves the map camera by one-finger drag and by tweening to positions sent from the player's idle
 * event. Both paths clamp the result to the board's current bounds. Dragging works only when
 * ShouldMove is set, nothing is loading, no UI is under the pointer, and neither tooltip panel is
 * visible.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 镜头调整
    /// </summary>
    public class MovingCamera : MonoBehaviour
    {
        /// <summary>
        /// Depth the camera is fixed at in Awake.
        /// </summary>
        public float zAxis = -12;

        Vector3 centerPoint;
        Vector3 moveDirection;

        public float MoveSpeed;
        public float Multi;
        public float MultiByHand;

        public bool ShouldMove;

        public int DragSpeed = 20;
        public int EndlessModeOffset = 6;

        LoadingUIManager loadUIM;
        BoardManager boardM;
        Player playerM;
        ItemTipUIManager itemTipUIM;
        GameObject movingUITip;

        Vector3 _target;
        Vector3 _oldPos;
        Vector3 _panOrigin;
        Bounds curBounds;

        /// <summary>
        /// Records the screen centre, forces the camera to zAxis, and ensures dragging starts
        /// disabled.
        /// </summary>
        private void Awake()
        {
            centerPoint.x = Screen.width / 2f;
            centerPoint.y = Screen.height / 2f;

            transform.position = new Vector3(transform.position.x, transform.position.y, zAxis);

            DisableMove();
        }

        /// <summary>
        /// Every idle event from the player tweens the camera toward the sent position.
        /// </summary>
        private void Start()
        {
            loadUIM = GameManagerEntry.GetManager<LoadingUIManager>();
            boardM = GameManagerEntry.GetManager<BoardManager>();
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            movingUITip = GameManagerEntry.GetManager<ItemTipUIManager>().ToolTip.gameObject;
            playerM = GameDef.Get.Player;
            playerM.OnSendIdleEvtAction += MoveTo;
        }
        public void DisableMove()
        {
            if (ShouldMove)
            {
                ShouldMove = false;
            }
        }
        public void EnableMove()
        {
            if (!ShouldMove)
            {
                ShouldMove = true;
            }
        }

        /// <summary>
        /// Tweens to the clamped target over a duration proportional to distance. For example,
        /// distance 4 with MultiByHand 0.5 gives 2 seconds.
        /// </summary>
        public void MoveTo(Vector3 tmp)
        {
            Vector3 target = CheckBoundary(tmp);
            DOTween.To(() =>
            {
                return transform.position;
            }, x =>
            {
                transform.position = x;
            }, target, Vector3.Distance(target, transform.position) * MultiByHand);
        }

        private void Update()
        {
            if (ShouldMove 
                && !loadUIM.IfLoading() 
                && !EventSystem.current.IsPointerOverGameObject()
                && !itemTipUIM.gameObject.activeSelf
                && !movingUITip.gameObject.activeSelf
                && Input.touchCount > 0)
            {
                // Began records the starting camera and finger positions. Later Moved frames
                // offset from them, so the drag never accumulates drift.
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    _oldPos = transform.position;
                    _panOrigin = Camera.main.ScreenToViewportPoint(touch.position);
                }

                if (touch.phase == TouchPhase.Moved)
                {

                    // The offset is in viewport units (0 to 1) and the camera moves opposite the
                    // finger. For example, a half-width drag with DragSpeed 20 moves it 10 units.
                    Vector3 pos = Camera.main.ScreenToViewportPoint(touch.position) - _panOrigin;
                    _target = _oldPos - pos * DragSpeed;

                    transform.position = CheckBoundary(_target);
                }
            }
        }
        /// <summary>
        /// Clamps x and y to center ± size on each axis and leaves z unchanged. For example, center
        /// 0 and size 10 keep x within -10 to 10.
        /// </summary>
        public Vector3 CheckBoundary(Vector3 now)
        {
            curBounds = boardM.GetCurrentBoundary();
            if (now.x < curBounds.center.x - curBounds.size.x)
            {
                now = new Vector3(curBounds.center.x - curBounds.size.x, now.y, now.z);
            }
            if (now.x > curBounds.center.x + curBounds.size.x)
            {
                now = new Vector3(curBounds.center.x + curBounds.size.x, now.y, now.z);
            }

            if (now.y < curBounds.center.y - curBounds.size.y)
            {
                now = new Vector3(now.x, curBounds.center.y - curBounds.size.y, now.z);
            }
            if (now.y > curBounds.center.y + curBounds.size.y)
            {
                now = new Vector3(now.x, curBounds.center.y + curBounds.size.y, now.z);
            }
            return now;
        }

        /// <summary>
        /// Stops dragging and records the player's x and y at the camera's current depth in
        /// _target. The camera itself is not moved here.
        /// </summary>
        public void ResetPos()
        {
            DisableMove();
            Vector3 tmp = playerM.transform.position;
            _target = new Vector3(tmp.x, tmp.y, transform.position.z);
        }
    }
}
