/*
 * Runs the map shop window. SetWindowActive rolls ten equipment entries (split into passive and
 * dice lists), ten props and ten runes from the level's pools, fills the grid cells, and UpdateUI
 * enables each buy button against the player's money and free slots. Clicking a cell clears
 * _canBuy, records the pending cell and item, and opens the item tip with buy, cancel, next and
 * last buttons. Confirming deducts money, blanks the cell with NullSprite and flies a pooled
 * sprite to the target slot before EnableBuy reopens buying. The reward button follows the same
 * pattern through the select dialog and reward page, and every price goes through PushUpPriceReal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.Data.Pool;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
	public class ShopUIManager : GameManagerComponent
	{
		private enum ShopCellType
		{
			Equip = 0,
			Prop = 1,
			Rune = 2
		}

		/// <summary>
		/// Base price of a paid reward, before PushUpPriceReal and boardM.SetRewardMoney adjust it.
		/// </summary>
		public int RewardMoney = 20;


		/// <summary>
		/// Added to the player's level to form the reward pool number in BuyAnRewardYes, e.g. level
		/// 3 gives 104.
		/// </summary>
		public int RewardPoolBaseNum = 101;

		/// <summary>
		/// Last reward price computed; rewritten on every SetRewardMoney call.
		/// </summary>
		public int rewardMoneyNow;

		/// <summary>
		/// Marks a bought cell: the Get*WithCellId methods return null for any cell showing this
		/// sprite.
		/// </summary>
		public Sprite NullSprite;


		public Vector3 EquipTipPos = new Vector3(30.5f, -8f, 0f);


		public Vector3 PropTipPos = new Vector3(-10.5f, -8f, 0f);


		public Vector3 ShopEquipTipPos = new Vector3(-30.5f, 5f, 0f);


		public Vector3 ShopPropTipPos = new Vector3(10.5f, 5f, 0f);

		private Animator _anim;

		/// <summary>
		/// Equipment cells in grid order; index i maps to _equipsPassive[i] while i is below the
		/// passive count, else to _equipsDice[i - passive count].
		/// </summary>
		private List<Transform> _equipCells;

		private List<Transform> _propCells;

		private List<Transform> _runeCells;

		private List<EquipmentEntity> _equipsPassive;

		private List<EquipmentEntity> _equipsDice;

		private List<ItemData> _props;

		private List<ItemData> _runes;

		private Button _leaveButton;

		private Button _rewardButton;

		private TextMeshProUGUI _rewardText;

		private GameObject _flySpritePool;

		private BoardManager boardM;

		private DataManager dataM;

		private Player player;

		private RewardManager rewardM;

		private RewardMapUIManager rewardMapUIM;

		private PackListUIManager packUIM;

		private EquipBarUIManager equipUIM;

		private ControlDayTime controlM;

		private RoleInfoUIManager roleUIM;

		private MovingUIManager movingUIM;

		private ItemTipUIManager itemTipUIM;

		private ChristinaManager christina;

		/// <summary>
		/// Pending purchase state shared by the click handlers, SetEquip/SetProp, Next/Last and the
		/// Yes handlers.
		/// </summary>
		private EquipmentEntity _equipWillBuy;

		private int _idWillBuy;

		private ItemData _propWillBuy;

		/// <summary>
		/// Only one purchase flow at a time: cleared when a flow starts, set again only by
		/// EnableBuy.
		/// </summary>
		private bool _canBuy = true;

		public event Action OnShopOpen;

		private void SetCanBuy(bool canBuy)
		{
			Debug.Log($"#build# canbuy?:{canBuy}");
			_canBuy = canBuy;
		}

		/// <summary>
		/// When subscribed and its result is true, Params[0] is read as a percentage surcharge on
		/// every price.
		/// </summary>
		public event Func<CurseResult> PushUpPrice;

		/// <summary>
		/// Callback passed to SetWindowActive; SetWindowNative runs it once and clears it.
		/// </summary>
		protected event Action _cb;

		protected override void Awake()
		{
			// Each grid child needs an "Item" button and a "Coin/TextMeshPro Text" label; all
			// cells of one grid share one handler, which finds the clicked index later from the
			// cell's name.
			_anim = transform.Find("Panel").GetComponent<Animator>();
			_flySpritePool = GameObject.Find("FlySpritePool").transform.GetChild(0).gameObject;
			_equipsPassive = new List<EquipmentEntity>();
			_equipsDice = new List<EquipmentEntity>();
			_props = new List<ItemData>();
			_runes = new List<ItemData>();
			Transform equipGrid = transform.Find("Panel/EquipContainer/Bg/EquipGridContainer");
			_equipCells = new List<Transform>();
			for (int i = 0; i < equipGrid.childCount; i++)
			{
				Button itemButton = equipGrid.GetChild(i).Find("Item").GetComponent<Button>();
				itemButton.onClick.AddListener(BuyEquip);
				TextMeshProUGUI priceText = equipGrid.GetChild(i).Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				priceText.text = "0";
				_equipCells.Add(equipGrid.GetChild(i));
			}
			Transform propGrid = transform.Find("Panel/PropContainer/Bg/PropGridContainer");
			_propCells = new List<Transform>();
			for (int j = 0; j < propGrid.childCount; j++)
			{
				Button itemButton = propGrid.GetChild(j).Find("Item").GetComponent<Button>();
				itemButton.onClick.AddListener(delegate
				{
					BuyProp(false);
				});
				TextMeshProUGUI priceText = propGrid.GetChild(j).Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				priceText.text = "0";
				_propCells.Add(propGrid.GetChild(j));
			}
			Transform runeGrid = transform.Find("Panel/RuneContainer/Bg/RuneGridContainer");
			_runeCells = new List<Transform>();
			for (int k = 0; k < runeGrid.childCount; k++)
			{
				Button itemButton = runeGrid.GetChild(k).Find("Item").GetComponent<Button>();
				itemButton.onClick.AddListener(delegate
				{
					BuyProp(true);
				});
				TextMeshProUGUI priceText = runeGrid.GetChild(k).Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				priceText.text = "0";
				_runeCells.Add(runeGrid.GetChild(k));
			}
			_rewardButton = transform.Find("Panel/RewardContainer/Bg/Button").GetComponent<Button>();
			_rewardButton.onClick.AddListener(BuyAnReward);
			_rewardText = transform.Find("Panel/RewardContainer/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
			_leaveButton = transform.Find("Panel/LeaveButton/Button").GetComponent<Button>();
			_leaveButton.onClick.AddListener(CloseAnim);
			base.Awake();
		}

		private void Start()
		{
			rewardM = GameManagerEntry.GetManager<RewardManager>();
			rewardMapUIM = GameManagerEntry.GetManager<RewardMapUIManager>();
			boardM = GameManagerEntry.GetManager<BoardManager>();
			dataM = GameManagerEntry.GetManager<DataManager>();
			player = GameDef.Get.Player;
			packUIM = GameManagerEntry.GetManager<PackListUIManager>();
			equipUIM = GameManagerEntry.GetManager<EquipBarUIManager>();
			controlM = GameManagerEntry.GetManager<ControlDayTime>();
			roleUIM = GameManagerEntry.GetManager<RoleInfoUIManager>();
			movingUIM = GameManagerEntry.GetManager<MovingUIManager>();
			itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
			christina = GameManagerEntry.GetManager<ChristinaManager>();
			// The reward label shows the price after surcharge and board adjustment.
			_rewardText.text = string.Format(ScriptLocalization.Data_MapInScript_ShopUI.Reward, SetRewardMoney());
		}

		/// <summary>
		/// Recomputes the price on each call, so the surcharge and board rule are applied afresh
		/// every time the reward is shown or paid for.
		/// </summary>
		private int SetRewardMoney()
		{
			rewardMoneyNow = boardM.SetRewardMoney(PushUpPriceReal(RewardMoney));
			return rewardMoneyNow;
		}

		/// <summary>
		/// Refreshes button states before reopening buying, so money just spent is already
		/// reflected.
		/// </summary>
		private void EnableBuy()
		{
			UpdateUI();
			SetCanBuy(canBuy: true);
		}

		/// <summary>
		/// With 4 passive and 6 dice entries, id 6 returns _equipsDice[2].
		/// </summary>
		public EquipmentEntity GetEquipWithCellId(int id)
		{
			Transform cell = _equipCells[id];
			if (cell.Find("Item").GetComponent<Image>().sprite == NullSprite)
			{
				return null;
			}
			if (id < _equipsPassive.Count)
			{
				return _equipsPassive[id];
			}
			return _equipsDice[id - _equipsPassive.Count];
		}

		public ItemData GetRuneWithCellId(int id)
		{
			Transform cell = _runeCells[id];
			if (cell.Find("Item").GetComponent<Image>().sprite == NullSprite)
			{
				return null;
			}
			return _runes[id];
		}

		public ItemData GetPropWithCellId(int id)
		{
			Transform cell = _propCells[id];
			if (cell.Find("Item").GetComponent<Image>().sprite == NullSprite)
			{
				return null;
			}
			return _props[id];
		}

		/// <summary>
		/// Ignored while the select dialog is already open or another purchase is running; Yes
		/// leads to BuyAnRewardYes and No to EnableBuy.
		/// </summary>
		private void BuyAnReward()
		{
			if (!itemTipUIM.SelectUI.gameObject.activeSelf && _canBuy)
			{
				SetCanBuy(canBuy: false);
				itemTipUIM.SelectUI.ClickYesButton += BuyAnRewardYes;
				itemTipUIM.SelectUI.ClickNoButton += EnableBuy;
				itemTipUIM.SelectUI.SetWindowActive(string.Format(ScriptLocalization.Data_MapInScript_ShopUI.RewardQues, SetRewardMoney()), false);
			}
		}

		/// <summary>
		/// Example: value 20 with Params[0] = 50 gives 20 * 150 / 100 = 30; the cast truncates, so
		/// 15 with 10 gives 16. The event is invoked a second time to read Params.
		/// </summary>
		private int PushUpPriceReal(int value)
		{
			if (this.PushUpPrice?.Invoke().Result ?? false)
			{
				float num = ((float)value * ((float)(100 + this.PushUpPrice().Params[0]) / 100f));
				return (int)num;
			}
			return value;
		}

		/// <summary>
		/// Charges the freshly computed reward price. RewardCount rises only when the reward page
		/// hides, and buying is reopened at that point.
		/// </summary>
		private void BuyAnRewardYes()
		{
			player.Money -= SetRewardMoney();
			UIRewardPage reward = rewardMapUIM.Reward;
			rewardM.CreateRewards(RewardPoolBaseNum + player.Level);
			reward.SetRewards(rewardM.RewardEntities);
			reward.OnHide = delegate
			{
				boardM.RewardCount++;
				EnableBuy();
			};
			reward.Open();
		}

		/// <summary>
		/// Walks the cells circularly from cellNum in the chosen direction for at most count steps
		/// and returns the first interactable one, or -1. With 10 cells, cellNum 9 and next true,
		/// the first cell checked is 0. The starting cell itself is checked last.
		/// </summary>
		private int GetCell(bool next = true, int cellNum = -1, ShopCellType type = ShopCellType.Equip)
		{
			List<Transform> collection = type == ShopCellType.Equip ? _equipCells : (type == ShopCellType.Prop ? _propCells : _runeCells);
			int count = collection.Count;
			for (int num = count; num != 0; num--)
			{
				if (next)
				{
					cellNum++;
				}
				else
				{
					cellNum--;
				}
				Debug.Log($"#GetCell# in countTmp: {num} cellNum: {cellNum} next: {next}");
				if (next)
				{
					if (cellNum == count)
					{
						cellNum = 0;
					}
				}
				else if (cellNum == -1)
				{
					cellNum = count - 1;
				}
				if (collection[cellNum].Find("Item").GetComponent<Button>().interactable)
				{
					return cellNum;
				}
			}
			Debug.Log($"#GetCell# count: {count} cellNum: {cellNum} next: {next}");
			return -1;
		}

		/// <summary>
		/// If no interactable cell is found, the current selection and tip stay as they are.
		/// </summary>
		private void SetCell(bool next, ShopCellType type)
		{
			int cell = GetCell(next, _idWillBuy, type);
			if (cell != -1)
			{
				switch (type)
				{
				case ShopCellType.Equip:
					_idWillBuy = cell;
					_equipWillBuy = GetEquipWithCellId(_idWillBuy);
					SetEquip();
					break;
				case ShopCellType.Prop:
					_idWillBuy = cell;
					_propWillBuy = GetPropWithCellId(_idWillBuy);
					SetProp(bBattle: false);
					break;
				case ShopCellType.Rune:
					_idWillBuy = cell;
					_propWillBuy = GetRuneWithCellId(_idWillBuy);
					SetProp(bBattle: true);
					break;
				}
			}
		}

		private void Next(ShopCellType type)
		{
			SetCell(next: true, type);
		}

		private void Last(ShopCellType type)
		{
			SetCell(next: false, type);
		}

		/// <summary>
		/// An equipment already owned is shown as a comparison against the owned copy; otherwise a
		/// plain tip is shown. Next/Last cycle through equipment cells only.
		/// </summary>
		private void SetEquip()
		{
			Vector3 equipTipPos = GameDef.Get.EquipTipPos;
			DragItem owned = equipUIM.EquipExist(_equipWillBuy.Id);
			if (owned != null)
			{
				itemTipUIM.SetEquipCompareExist(_equipWillBuy, owned.Info.EquipInfo, equipTipPos, false);
			}
			else
			{
				itemTipUIM.SetEquipId(_equipWillBuy, equipTipPos, true, true);
			}
			itemTipUIM.SetButton(ScriptLocalization.Map_ItemTip_Button.YesBuy, ScriptLocalization.Map_ItemTip_Button.NoBuy, string.Empty, ScriptLocalization.Map_ItemTip_Button.Next, ScriptLocalization.Map_ItemTip_Button.Last, BuyEquipYes, delegate
			{
			}, null, delegate
			{
				Next(ShopCellType.Equip);
			}, delegate
			{
				Last(ShopCellType.Equip);
			});
			// Reset before subscribing so repeated Next/Last calls leave exactly one EnableBuy on
			// the close callback, which restores buying when the tip is dismissed.
			itemTipUIM.NativeCB = null;
			itemTipUIM.NativeCB += EnableBuy;
		}

		private void BuyEquip()
		{
			if (!itemTipUIM.gameObject.activeSelf && _canBuy)
			{
				SetCanBuy(canBuy: false);
				// The cell index is the ninth character of the clicked cell's name read as a digit
				// ('0' is 48), so this relies on a single-digit index at that position.
				int num = EventSystem.current.currentSelectedGameObject.transform.parent.name[8] - 48;
				_idWillBuy = num;
				_equipWillBuy = GetEquipWithCellId(num);
				SetEquip();
			}
		}

		/// <summary>
		/// Uses the surcharged price, matching the label that SetUI wrote.
		/// </summary>
		private void BuyEquipYes()
		{
			player.Money -= PushUpPriceReal(_equipWillBuy.Price);
			Transform cell = _equipCells[_idWillBuy];
			Image itemImage = cell.Find("Item").GetComponent<Image>();
			TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
			// The empty label makes TryParse fail in UpdateUI, so the bought cell's button stays
			// disabled.
			itemImage.sprite = NullSprite;
			priceText.text = string.Empty;
			GameObject tmpsprite = _flySpritePool.GetComponent<SimpleObjectPool>().GetObject(itemImage.transform.position);
			tmpsprite.transform.localScale = new Vector3(4f, 4f, 4f);
			tmpsprite.GetComponent<SpriteRenderer>().sprite = _equipWillBuy.Icon;
			// Picks the first free passive or dice slot of the equipment bar, depending on the
			// item's kind.
			DragItem equipBarCell = equipUIM.GetFirstEquipNullItem(dataM.IsPassiveEquip(_equipWillBuy.Id));
			// Moves the sprite to the slot over 0.3 s. Only on completion is the equipment placed
			// and buying reopened, so _canBuy stays false during the flight.
			DOTween.To(() => tmpsprite.transform.position, delegate(Vector3 x)
			{
				tmpsprite.transform.position = x;
			}, equipBarCell.transform.position, 0.3f).OnComplete(delegate
			{
				tmpsprite.GetComponent<PooledObject>().pool.ReturnObject(tmpsprite);
				equipBarCell.SetEquip(_equipWillBuy);
				roleUIM.SetOneAbilityToNullDice(_equipWillBuy);
				bool flag = dataM.IsPassiveEquip(_equipWillBuy.Id);
				if (!flag)
				{
					// Only dice equipment adds a new ability to the moving UI.
					movingUIM.AddNewAbility();
				}
				EnableBuy();
			});
		}

		/// <summary>
		/// bBattle selects runes instead of props, both for Next/Last cycling and for the cell
		/// blanked on purchase.
		/// </summary>
		private void SetProp(bool bBattle)
		{
			itemTipUIM.SetItem(_propWillBuy, GameDef.Get.ItemTipPos);
			itemTipUIM.SetButton(ScriptLocalization.Map_ItemTip_Button.YesBuy, ScriptLocalization.Map_ItemTip_Button.NoBuy, string.Empty, ScriptLocalization.Map_ItemTip_Button.Next, ScriptLocalization.Map_ItemTip_Button.Last, delegate
			{
				BuyPropYes(bBattle);
			}, delegate
			{
			}, null, delegate
			{
				Next(bBattle ? ShopCellType.Rune : ShopCellType.Prop);
			}, delegate
			{
				Last(bBattle ? ShopCellType.Rune : ShopCellType.Prop);
			});
			itemTipUIM.NativeCB = null;
			itemTipUIM.NativeCB += EnableBuy;
		}

		private void BuyProp(bool bBattle)
		{
			if (!itemTipUIM.gameObject.activeSelf && _canBuy)
			{
				SetCanBuy(canBuy: false);
				Transform parent = EventSystem.current.currentSelectedGameObject.transform.parent;
				int num = parent.name[8] - 48;
				_idWillBuy = num;
				_propWillBuy = (bBattle ? GetRuneWithCellId(num) : GetPropWithCellId(num));
				SetProp(bBattle);
			}
		}

		private void BuyPropYes(bool bBattle)
		{
			// Pack buttons stay disabled until the flying sprite lands and EnableButtons runs.
			packUIM.DisableButtons();
			player.Money -= PushUpPriceReal(_propWillBuy.Money);
			Transform cell = (bBattle ? _runeCells[_idWillBuy] : _propCells[_idWillBuy]);
			Image itemImage = cell.Find("Item").GetComponent<Image>();
			TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
			itemImage.sprite = NullSprite;
			priceText.text = string.Empty;
			GameObject tmpsprite = _flySpritePool.GetComponent<SimpleObjectPool>().GetObject(itemImage.transform.position);
			tmpsprite.transform.localScale = new Vector3(4f, 4f, 4f);
			tmpsprite.GetComponent<SpriteRenderer>().sprite = _propWillBuy.Image;
			DragItem itemCell = null;
			// The target slot follows the item's own Type, not bBattle.
			if (_propWillBuy.Type == ItemType.Battle)
			{
				itemCell = packUIM.GetFirstNullItemBattle(_propWillBuy.Id);
			}
			else
			{
				itemCell = packUIM.GetFirstNullItem(_propWillBuy.Id);
			}
			DOTween.To(() => tmpsprite.transform.position, delegate(Vector3 x)
			{
				tmpsprite.transform.position = x;
			}, itemCell.transform.position, 0.3f).OnComplete(delegate
			{
				tmpsprite.GetComponent<PooledObject>().pool.ReturnObject(tmpsprite);
				itemCell.SetItem(_propWillBuy);
				EnableBuy();
				packUIM.EnableButtons();
			});
		}

		/// <summary>
		/// Enables the button only when the label parses and money covers it. Money 25 with "30"
		/// disables it; an empty label from a bought cell also disables it.
		/// </summary>
		private void TryParse(Button button, int money, string content)
		{
			int num = default(int);
			if (int.TryParse(content, out num))
			{
				button.interactable = money - int.Parse(content) >= 0;
			}
			else
			{
				button.interactable = false;
			}
		}

		public void UpdateUI()
		{
			// Does nothing while the shop is hidden, so it must run after the window is activated.
			if (!gameObject.activeSelf)
			{
				return;
			}
			int money = player.Money;
			_rewardText.text = string.Format(ScriptLocalization.Data_MapInScript_ShopUI.Reward, SetRewardMoney());
			// SetRewardMoney runs again here, so the price checked is the current one.
			if (money - SetRewardMoney() < 0)
			{
				_rewardButton.interactable = false;
			}
			else
			{
				_rewardButton.interactable = true;
			}
			for (int i = 0; i < _propCells.Count; i++)
			{
				ItemData propWithCellId = GetPropWithCellId(i);
				Button itemButton = _propCells[i].Find("Item").GetComponent<Button>();
				TextMeshProUGUI priceText = _propCells[i].Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				// A cell that still holds an item is disabled when the pack is full. Otherwise the
				// price decides.
				if (propWithCellId != null && packUIM.IfFull())
				{
					itemButton.interactable = false;
				}
				else
				{
					TryParse(itemButton, money, priceText.text);
				}
			}
			for (int j = 0; j < _runeCells.Count; j++)
			{
				ItemData runeWithCellId = GetRuneWithCellId(j);
				Button itemButton = _runeCells[j].Find("Item").GetComponent<Button>();
				TextMeshProUGUI priceText = _runeCells[j].Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				if (runeWithCellId != null && packUIM.IfFullBattle())
				{
					itemButton.interactable = false;
				}
				else
				{
					TryParse(itemButton, money, priceText.text);
				}
			}
			// With no free passive slot, every passive cell is disabled. Otherwise each one is
			// checked against money and also disabled if the equipment is already owned.
			if (equipUIM.GetFirstPassiveEquipNullItem() == null)
			{
				for (int k = 0; k < _equipsPassive.Count; k++)
				{
					Transform cell = _equipCells[k];
					Button itemButton = cell.Find("Item").GetComponent<Button>();
					itemButton.interactable = false;
				}
			}
			else
			{
				for (int l = 0; l < _equipsPassive.Count; l++)
				{
					Transform cell = _equipCells[l];
					Button itemButton = cell.Find("Item").GetComponent<Button>();
					TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
					TryParse(itemButton, money, priceText.text);
					if ((bool)equipUIM.EquipExist(_equipsPassive[l].Id))
					{
						itemButton.interactable = false;
					}
				}
			}
			// Dice cells follow the passive ones in the grid, hence the offset by the passive
			// count.
			if (equipUIM.GetFirstDiceEquipNullItem() == null)
			{
				for (int m = 0; m < _equipsDice.Count; m++)
				{
					Transform cell = _equipCells[m + _equipsPassive.Count];
					Button itemButton = cell.Find("Item").GetComponent<Button>();
					itemButton.interactable = false;
				}
				return;
			}
			for (int n = 0; n < _equipsDice.Count; n++)
			{
				Transform cell = _equipCells[n + _equipsPassive.Count];
				Button itemButton = cell.Find("Item").GetComponent<Button>();
				TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				TryParse(itemButton, money, priceText.text);
				if ((bool)equipUIM.EquipExist(_equipsDice[n].Id))
				{
					itemButton.interactable = false;
				}
			}
		}

		/// <summary>
		/// Writes icons and surcharged prices. UpdateUI later compares these label texts, not the
		/// item data, against the player's money.
		/// </summary>
		private void SetUI()
		{
			Debug.Log($"#Shop# passive Count: {_equipsPassive.Count} dice count: {_equipsDice.Count}");
			for (int i = 0; i < _equipCells.Count; i++)
			{
				Transform cell = _equipCells[i];
				EquipmentEntity equipmentEntity = ((i >= _equipsPassive.Count) ? _equipsDice[i - _equipsPassive.Count] : _equipsPassive[i]);
				Image itemImage = cell.Find("Item").GetComponent<Image>();
				TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				itemImage.sprite = equipmentEntity.Icon;
				priceText.text = PushUpPriceReal(equipmentEntity.Price).ToString();
			}
			for (int j = 0; j < _propCells.Count; j++)
			{
				Transform cell = _propCells[j];
				ItemData itemData = _props[j];
				Image itemImage = cell.Find("Item").GetComponent<Image>();
				TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				itemImage.sprite = itemData.Image;
				priceText.text = PushUpPriceReal(itemData.Money).ToString();
			}
			for (int k = 0; k < _runeCells.Count; k++)
			{
				Transform cell = _runeCells[k];
				ItemData itemData2 = _runes[k];
				Image itemImage = cell.Find("Item").GetComponent<Image>();
				TextMeshProUGUI priceText = cell.Find("Coin/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
				itemImage.sprite = itemData2.Image;
				priceText.text = PushUpPriceReal(itemData2.Money).ToString();
			}
		}

		public void SetWindowActive(Action func)
		{
			// Does nothing if already open, so the stock is rolled once per opening.
			if (!gameObject.activeSelf)
			{
				_leaveButton.interactable = true;
				this._cb = func;
				controlM.EnterOther();
				// TreasurePoolNum[0] selects the equipment pool and [1] the prop pool; both are
				// stored as floats and cast to keys.
				List<float> treasurePoolNum = boardM.LevelData.TreasurePoolNum;
				IReadOnlyDictionary<int, LevelItemPoolData> equipmentPoolCache = dataM.EquipmentPoolCache;
				IReadOnlyDictionary<int, BaseItemPoolData> propPoolCache = dataM.PropPoolCache;
				LevelItemPoolData poolData = equipmentPoolCache[(int)treasurePoolNum[0]];
				PlayerRole playerRole = christina.PlayerRole;
				// Equipment candidates are limited to those matching the current role's class.
				List<LevelItemDropData> list = dataM.FilterEquipment(poolData.Pool, playerRole.ClassId);
				BaseItemPoolData baseItemPoolData = propPoolCache[(int)treasurePoolNum[1]];
				int level = player.Level;
				// Old stock is discarded before each new roll.
				_equipsPassive.Clear();
				_equipsDice.Clear();
				_props.Clear();
				_runes.Clear();
				// Item ids up to 3000 go to the prop shelf and higher ids to the rune shelf.
				List<ItemDropData> list2 = baseItemPoolData.Pool.Where((ItemDropData x) => x.Id <= 3000).ToList();
				List<ItemDropData> list3 = baseItemPoolData.Pool.Where((ItemDropData x) => x.Id > 3000).ToList();
				// Ten independent draws per shelf, so duplicates are possible; each equipment
				// entry lands in the passive or dice list by its kind.
				for (int i = 0; i < 10; i++)
				{
					EquipmentEntity equipmentEntity = null;
					int index = ZzRandom.Range(0, list.Count);
					equipmentEntity = dataM.GetEquipmentEntity(list[index].Id, level);
					if (dataM.IsPassiveEquip(equipmentEntity.Id))
					{
						_equipsPassive.Add(equipmentEntity);
					}
					else
					{
						_equipsDice.Add(equipmentEntity);
					}
					_props.Add(dataM.GetItemData(list2[ZzRandom.Range(0, list2.Count)].Id));
					_runes.Add(dataM.GetItemData(list3[ZzRandom.Range(0, list3.Count)].Id));
				}
				SetUI();
				packUIM.EnableButtons();
				movingUIM.EnableRoleInfoButton();
				// Activation comes before UpdateUI because UpdateUI returns early while hidden.
				gameObject.SetActive(true);
				this.OnShopOpen?.Invoke();
				UpdateUI();
			}
		}

		public void CloseAnim()
		{
			// The leave button is disabled so the close cannot be triggered again while the
			// animation plays from its start.
			_leaveButton.interactable = false;
			controlM.LeaveOther();
			_anim.Play("Close", 0, 0f);
		}

		public void SetWindowNative()
		{
			// Only acts while shown. The stored callback runs once and is cleared, then pack
			// sorting, role-info access and tip windows are reset before the shop hides.
			if (gameObject.activeSelf)
			{
				if (this._cb != null)
				{
					this._cb();
					this._cb = null;
				}
				packUIM.DisableButtons();
				movingUIM.DisableRoleInfoButton();
				packUIM.SortingPack(-1);
				itemTipUIM.SetWindowNative();
				itemTipUIM.SelectUI.Close();
				gameObject.SetActive(false);
			}
		}
	}
}
