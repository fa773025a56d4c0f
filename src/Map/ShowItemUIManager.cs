/*
 * Runs the six-slot treasure window that shows loot and flies collected goods into the pack. A
 * caller passes the loot to SetCurrentItems, which fills the slots and sets _shouldClose and _bCb.
 * It then calls SetWindowActive with a callback, which either opens the window or runs the
 * callback at once when there is nothing to show. Equipment is shown on a first page and props
 * plus coins on a second. SetWindowNative moves from the first page to the second or, after the
 * last page, resets and runs the callback. GetAllProps tweens items into free pack slots and
 * closes the window through CheckIfNull once the slots are empty.
 */
namespace RensaNix.SyreTia.Map
{
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;
	using System;
	using System.Linq;
	using Data.Item;
	using Item.Equipment;
	using System.Collections.Generic;
	using I2.Loc;
	using Audio;
	using RensaNix.SyreTia.GameFramework.Base;
	using Utility;

	public class ShowItemUIManager : GameManagerComponent
	{
		/// <summary>
		/// Local positions for the button groups: left and right when both show on the props page,
		/// centre for the abandon button alone on the equipment page.
		/// </summary>
		public Vector3 LeftButton = new Vector3 (1.84f, -0.724f, -0.364f);
		public Vector3 RightButton = new Vector3 (-0.87f, -0.724f, -0.364f);
		public Vector3 CenterButton = new Vector3 (0.37f, -0.724f, -0.364f);
		List<Transform> _itemSlots = new List<Transform> ();
		List<Button> _itemButtons = new List<Button> ();
		public List<DragItem> DragItems = new List<DragItem> ();
		public Texture TreasureNormal;
		public Texture TreasureGolden;
		public Sprite EquipSprite;
		public Sprite PropSprite;
		public int Probability = 70;
		public int ProbabilityMinus = 10;
		Button _abandonButton, _getAllButton;
		GameObject _flySpritePool;
		public const int NumOfItems = 6;
		GameObject _animparent;
		Material _treasureMaterial;
		SpriteRenderer _descImage;
		TMPro.TextMeshProUGUI _desc;
		Data.DataManager dataM;
		ControlDayTime controlM;
		BoardManager boardM;
		Player playerM;
		FadeInOutUIManager fadeUIM;
		SteamUtils steamU;
		PackListUIManager packUIM;
		MovingUIManager moveUIM;
		Audio.AudioManager audioM;
		int _money;
		Sequence mySequence;
		/// <summary>
		/// Marks loot with nothing to show, so SetWindowActive runs the callback without opening
		/// the window.
		/// </summary>
		bool _shouldClose;
		DragItem itemCIN;
		public event Action OnOpenGoldenTreasure;
		/// <summary>
		/// Raised after a GetAllProps flight ends, with the id of each pack slot that then holds an
		/// item.
		/// </summary>
		public event Action<int> OnFlyEnd;
		protected event Action _cb;
		/// <summary>
		/// True when closing the window should end the flow and run _cb; false while a props page
		/// is still waiting after the equipment page.
		/// </summary>
		bool _bCb = false;

		void Start ()
		{
			dataM = GameManagerEntry.GetManager<Data.DataManager> ();
			controlM = GameManagerEntry.GetManager<ControlDayTime> ();
			boardM = GameManagerEntry.GetManager<BoardManager> ();
			playerM = GameDef.Get.Player;
			fadeUIM = GameManagerEntry.GetManager<FadeInOutUIManager> ();
            packUIM = GameManagerEntry.GetManager<PackListUIManager> ();
			moveUIM = GameManagerEntry.GetManager<MovingUIManager> ();
			audioM = GameManagerEntry.GetManager<AudioManager> ();
		}

		protected override void Awake ()
		{
			base.Awake ();
			// DragItems and _itemButtons share the slot index, from ItemSlot0 to ItemSlot5.
			for (int i = 0; i < NumOfItems; ++i)
			{
				Transform t = transform.Find ("ItemSlot" + i);
				_itemSlots.Add (t);
				_itemButtons.Add (t.Find ("Item").GetComponent<Button> ());
				DragItems.Add (t.Find ("Item").GetComponent<DragItem> ());
			}
			_abandonButton = transform.Find ("AbandonButton").Find ("Button").GetComponent<Button> ();
			_abandonButton.onClick.AddListener (CloseAnim);
			_getAllButton = transform.Find ("GetAllButton").Find ("Button").GetComponent<Button> ();
			_getAllButton.onClick.AddListener (GetAllProps);
			_animparent = transform.parent.parent.parent.gameObject;
			_treasureMaterial = transform.parent.GetComponent<Renderer> ().sharedMaterial;
			_descImage = transform.parent.parent.Find ("baoxiang_1/DescImage").GetComponent<SpriteRenderer> ();
			_desc = transform.parent.parent.Find ("baoxiang_1/Desc").GetComponent<TMPro.TextMeshProUGUI> ();
			_flySpritePool = GameObject.Find ("FlySpritePool").transform.GetChild (0).gameObject;
		}

		void CleanItems ()
		{
			for (int i = 0; i < NumOfItems; ++i)
			{
				Transform item = _itemSlots[i].Find ("Item");
				item.GetComponent<DragItem> ().CleanInfo ();
				_itemSlots[i].Find ("Item").gameObject.SetActive (false);
			}
		}
		public void CleanAllImageOnlyExcept(DragItem drag)
		{
			for (int i = 0; i < NumOfItems; ++i)
			{
				if (DragItems[i] != drag)
				{
					DragItems[i].CleanInfo ();
				}
			}
		}

		public void SetTexture (bool bGolden)
		{
			_treasureMaterial.SetTexture ("_diff", bGolden ? TreasureGolden : TreasureNormal);
		}

		void GetAllProps ()
		{
			EnableShowButton (false);
			packUIM.DisableButtons ();
			DragItem coin = null;
			List<DragItem> dragsFromShow = new List<DragItem> ();
			for (int i = 0; i < _itemSlots.Count; ++i)
			{
				DragItem drag = DragItems[i];
				if (drag.Info.ItemInfo != null
					&& drag.CurImage.sprite != null)
				{
					// Coins go to the money counter rather than a pack slot. They are appended
					// after the pack slots so that index i still pairs dragsFromShow[i] with
					// dragsFromPack[i].
					if (drag.Info.ItemInfo.Id == Utils.CoinNum)
					{
						coin = drag;
					}
					else
					{
						dragsFromShow.Add (drag);
					}
				}
			}
			List<DragItem> dragsFromPack = new List<DragItem> ();
			dragsFromPack = packUIM.GetSomeNullItems (dragsFromShow);
			if (coin != null)
				dragsFromPack.Add (coin);
			if (dragsFromPack.Count > 0)
			{
				// A flight still running has its completion run at once before it is killed, so
				// its sprites return to the pool and its pack images show before mySequence is
				// reused.
				if (mySequence != null && mySequence.IsPlaying ())
				{
					mySequence.onComplete ();
					mySequence.Kill ();
				}
				mySequence = DOTween.Sequence ();
				List<GameObject> flyboys = new List<GameObject> ();
				for (int i = 0; i < dragsFromPack.Count; ++i)
				{
					if (dragsFromShow.Count > i && dragsFromShow[i].Info.ItemInfo == null)
						continue;
					Sprite sprite = null;
					Vector3 start = new Vector3 ();
					Vector3 end = new Vector3 ();
					int money = 0;
					int id = -1;
					// The coin pays its amount only when its tween lands; its slot is cleared now.
					if (dragsFromPack[i].Info.ItemInfo != null && dragsFromPack[i].Info.ItemInfo.Id == Utils.CoinNum)
					{
						id = dragsFromPack[i].Info.ItemInfo.Id;
						sprite = dragsFromPack[i].Info.Image;
						start = dragsFromPack[i].transform.position;
						end = moveUIM.GetCoinButtonPos ();
						money = dragsFromPack[i].Info.ItemInfo.Money;
						dragsFromPack[i].CleanInfo ();
					}
					else
					{
						id = dragsFromShow[i].Info.ItemInfo.Id;
						sprite = dragsFromShow[i].Info.Image;
						start = dragsFromShow[i].transform.position;
						end = dragsFromPack[i].transform.position;
						// The data moves to the pack slot at once, but its image stays hidden
						// until the sequence completes, so the sprite seems to land in it.
						dragsFromPack[i].SetInfo (dragsFromShow[i].Info);
						dragsFromPack[i].SetUIOnly (null);
						dragsFromShow[i].CleanInfo ();
					}
					var tmpsprite = _flySpritePool.GetComponent<SimpleObjectPool> ().GetObject (start);
					tmpsprite.transform.localScale = new Vector3 (4, 4, 4);
					tmpsprite.GetComponent<SpriteRenderer> ().sprite = sprite;
					flyboys.Add (tmpsprite);
					audioM.PlaySoundEffect (GameDef.Get.Fly_AudioStart);
					// Join runs the tweens in parallel, so every item flies in the same 0.5
					// seconds.
					mySequence.Join (
						DOTween.To (() => start, x => tmpsprite.transform.position = x, end, .5f)
						.OnComplete (() =>
						{
							if (id == Utils.CoinNum)
							{
								audioM.PlaySoundEffect (GameDef.Get.Fly_CoinAudioEnd);
								playerM.Money += money;
							}
							else
							{
								audioM.PlaySoundEffect (GameDef.Get.Fly_AudioEnd);
							}
						}));
				}
				// Once all flights land, the sprites return, the pack images show, the buttons
				// come back and CheckIfNull closes the window if no slot holds an item.
				mySequence.OnComplete (() =>
				{
					flyboys.ForEach(delegate(GameObject x){ x.GetComponent<PooledObject> ().pool.ReturnObject (x);});
					dragsFromPack.ForEach (delegate (DragItem x)
					{
						if (x.Info.ItemInfo != null)
						{
							x.SetUIOnly (x.Info.ItemInfo.Image);
							OnFlyEnd?.Invoke (x.Info.ItemInfo.Id);
						}
					});
					EnableShowButton (true);
					packUIM.EnableButtons ();
					CheckIfNull ();
				});
				mySequence.Play ();
			}
			else
			{
				EnableShowButton ();
				packUIM.EnableButtons ();
			}
		}

		void SetCurrentProps ()
		{
			_getAllButton.transform.parent.gameObject.SetActive (true);
			_abandonButton.transform.parent.transform.localPosition = LeftButton;
			_getAllButton.transform.parent.transform.localPosition = RightButton;
			// Marks the props page as the last one: the next SetWindowNative runs the callback
			// instead of reopening.
			_bCb = true;
			_descImage.sprite = PropSprite;
			_desc.text = ScriptLocalization.UI_Map_ShowItem.Prop;
			CleanItems ();
			// With three props and _money 50, slots 0 to 2 get the props and slot 3 gets a coin
			// item whose Money is set to 50; when the props fill all six slots, no coin is shown.
			for (int i = 0; i < _props.Count; ++i)
			{
				var itemData = dataM.GetItemData (_props[i]);
				var item = _itemSlots[i].Find ("Item");
				item.GetComponent<DragItem> ().SetItem (itemData);
				item.gameObject.SetActive (true);
			}
			if (_props.Count < NumOfItems && _money > 0)
			{
				ItemData itemData = GameManagerEntry.GetManager<Data.DataManager> ().GetItemData (Utils.CoinNum);
				itemData.Money = _money;
				var item = _itemSlots[_props.Count].Find ("Item");
				item.GetComponent<DragItem> ().SetItem (itemData);
				item.gameObject.SetActive (true);
			}
		}

		List<int> _props = new List<int> ();
		public bool IfHasLegendEquip()
		{
			for (int i = 0; i < _itemSlots.Count; ++i)
			{
				var drag = _itemSlots[i].Find ("Item").GetComponent<DragItem> ();
				if (drag.Info != null && drag.Info.EquipInfo != null && !dataM.IsSimpleEquip(drag.Info.EquipInfo.Id))
				{
					return true;
				}
			}
			return false;
		}

		public void SetCurrentItems (int[] all, int money, bool bGolden = false, bool bEquip = false, bool bGoldenTreasure = false)
		{
			_bCb = false;
			_shouldClose = false;

			_descImage.sprite = EquipSprite;
            _desc.text = ScriptLocalization.UI_Map_ShowItem.Equip;
			SetTexture (bGolden);

			TreeNode tmp = BoardManager.GetCurrentNode ();
			var bosses = boardM.LevelData.Bosses;
			// A boss node whose first parameter matches one of the level's boss entries also gets
			// the golden texture.
			if (tmp.nodeEvent.type == NodeEventType.NT_BOSS)
			{
				float boss = tmp.nodeEvent.otherParams[0];
				foreach (var item in bosses)
				{
					if (item == boss)
					{
						SetTexture (true);
						break;
					}
				}
			}

			CleanItems ();
			List<int> equips = new List<int> ();
			List<int> props = new List<int> ();
            
            // Entries before the first -1 are equipment codes and the rest are props: [1203, 1507,
            // -1, 4, 9] gives equips [1203, 1507] and props [4, 9].
            var tmplist = equips;
            foreach (var item in all)
			{
				if (item == -1)
				{
					tmplist = props;
					continue;
				}
				tmplist.Add (item);
			}

			if (equips.Count > 0)
			{
				if (bEquip)
				{
					// With bEquip set, equipment shows only while EquipCounter is positive and the
					// roll is below GetEquipProbability. Otherwise it is dropped and the loot goes
					// straight to the props page, or the window is marked to close.
					if (boardM.EquipCounter <= 0 || RensaNix.SyreTia.Utility.ZzRandom.Range (0, 100) >= boardM.GetEquipProbability)
					{
						if (props.Count > 0 || money > 0)
						{
							_props = props;
							_money = money;
							SetCurrentProps ();
						}
						else
						{
							_shouldClose = true;
							Debug.Log ($"#ShowUIM# shouldClose :{_shouldClose}");
							_bCb = true;
						}
						return;
					}
					// Each shown drop lowers the next chance: with GetEquipProbability 70 and
					// ProbabilityMinus 10 it becomes 60.
					boardM.EquipCounter --;
					boardM.GetEquipProbability -= ProbabilityMinus;
					Debug.Log ($"#ShowUIM# equipcount: {boardM.EquipCounter} probability: {boardM.GetEquipProbability}");
				}
				for (int i = 0; i < equips.Count; ++i)
				{
					Vector2Int key = Data.Base.LevelItemDropData.ParseIdLevelCombine (equips[i]);
					EquipmentEntity equipEnt = dataM.GetEquipmentEntity (key.x, key.y);
					Transform item = _itemSlots[i].Find ("Item");
					item.GetComponent<DragItem> ().SetEquip (equipEnt);
					// Equipment that isn't simple and isn't yet unlocked is unlocked in the save,
					// added to the player and announced with a popup.
					if (!dataM.IsSimpleEquip (equipEnt.Id) && !SyreTia.GameFramework.LoadSave.LoadSave.Instance.Unlock.IfEquipUnlock (equipEnt.Id))
					{
						Debug.Log ($"#ShowUIM# Unlock equip.save: {equipEnt.Save ().Id}");
						SyreTia.GameFramework.LoadSave.LoadSave.Instance.Unlock.UnlockEquip (equipEnt.Id);
						playerM.AddUnlockEquip(equipEnt);
							fadeUIM.SetWindowActive (null, equipEnt.Icon, ScriptLocalization.Data_MapInScript_EquipBarUIManager.EquipBarUnlock, 0f);
					}
					item.gameObject.SetActive (true);
				}
				_getAllButton.transform.parent.gameObject.SetActive (false);
				_abandonButton.transform.parent.transform.localPosition = CenterButton;
			}
			else
			{
				if (props.Count > 0 || money > 0)
				{
					_props = props;
					_money = money;
					SetCurrentProps ();
					return;
				}
				else
				{
					_shouldClose = true;
					Debug.Log ($"#ShowUIM# shouldClose :{_shouldClose}");
				}
			}
			// Props or money left after the equipment page are kept with _bCb false, so
			// SetWindowNative shows them next.
			if (props.Count > 0 || money > 0)
			{
				_props = props;
				_money = money;
			}
			else
			{
				_bCb = true;
			}
		}

		public void SetCurrentItems(float[] all , int money, bool bGolden = false, bool bEquip = false, bool bGoldenTreasure = false)
		{
			if (bGolden)
			{
				OnOpenGoldenTreasure?.Invoke ();
			}
			// Each float is truncated to int, so 1203.0f becomes 1203 and -1f stays the separator.
			SetCurrentItems (all.Select (x => (int)x).ToArray(), money, bGolden, bEquip, bGoldenTreasure);
		}

		/// <summary>
		/// Returns at the first filled slot: true for equipment, false for a prop or coin. Only
		/// when all slots are empty does it start closing and return true.
		/// </summary>
		public bool CheckIfNull()
		{
			for (int i = 0; i < _itemSlots.Count; ++i)
			{
				itemCIN = _itemSlots[i].Find ("Item").GetComponent<DragItem> ();
				if (itemCIN.Info.EquipInfo != null)
				{
					return true;
				}
				else if (itemCIN.Info.ItemInfo != null)
				{
					return false;
				}
			}
			CloseAnim ();
			return true;
		}

		public void SetWindowActive (Action end)
		{
			_cb = end;
			// The callback is cleared before it runs, so it runs once and the window never opens.
			if (_shouldClose)
			{
				if (_cb != null)
				{
					var cb = _cb;
					_cb = null;
					cb ();
				}
			}
			else if (!_animparent.activeSelf)
			{
				packUIM.EnableButtons ();
				moveUIM.EnableRoleInfoButton ();
				controlM.EnterOther ();
				_animparent.SetActive (true);
				_animparent.GetComponent<Animator> ().SetTrigger ("Play");
			}
		}

		/// <summary>
		/// The window stays active until SetWindowNative or SetWindowNativeOnly hides it.
		/// </summary>
		public void CloseAnim ()
		{
			packUIM.SortingPack(-1);
			packUIM.DisableButtons ();
			moveUIM.DisableRoleInfoButton ();
			_animparent.GetComponent<Animator> ().SetTrigger ("Close");
		}

		public void SetWindowNativeOnly ()
		{
			_animparent.SetActive (false);
		}

		public bool IfActiveSelf()
		{
			return _animparent.activeSelf;
		}

		/// <summary>
		/// LeaveOther pairs with the EnterOther from SetWindowActive. With props pending, the props
		/// page is reopened with the same callback, which calls EnterOther again.
		/// </summary>
		public void SetWindowNative ()
		{
			controlM.LeaveOther ();
			_animparent.SetActive (false);
			
			if (_bCb)
			{
				// Pending loot is reset before the callback runs, so a later window starts empty.
				_money = 0;
				_props = new List<int> ();
				if (_cb != null)
				{
					var cb = _cb;
					_cb = null;
					cb ();
				}
			}
			else if (!_bCb)
			{
				SetCurrentProps ();
				SetWindowActive (_cb);
			}
				
		}

		public void DisableLeaveButton ()
		{
			Debug.Log ("#ShowItem# Disable LeaveButton");
			_abandonButton.interactable = false;
			_getAllButton.interactable = false;
			_itemButtons.ForEach (delegate (Button x) { x.interactable = false; });
		}
		public void EnableShowButton (bool enable = true)
		{
			Debug.Log ("#ShowItem# Enable LeaveButton");
			_abandonButton.interactable = enable;
			_getAllButton.interactable = enable;
			_itemButtons.ForEach (delegate (Button x) { x.interactable = enable; });
		}
	}
}
