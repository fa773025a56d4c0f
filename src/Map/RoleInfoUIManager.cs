/*
 * Shows the player's role sheet: name and stat text, point ranges and amounts for each normal
 * card, and two rows of three dropdowns for assigning equipment dice abilities to cards and
 * passive abilities to slots. Every public entry runs Init once first, which finds the UI parts by
 * fixed names and hooks both refresh methods to equipment drops. The Update methods fill each
 * dropdown with an empty "-1" option plus one option per equipment, whose text is that equipment's
 * index in a cached list, and then select what is already bound. A selection parses that text back
 * into an index and binds or reorders through the player role. Update polls each frame to notice a
 * dropdown list opening or closing.
 */
using System;
using System.Collections.Generic;
using DigitalRubyShared;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Item;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
	/// <summary> 角色信息界面 </summary>
	public class RoleInfoUIManager : GameManagerComponent
	{
		private TextMeshProUGUI _textRoleName;
		private TextMeshProUGUI _textRoleValue;

		/// <summary>
		/// One entry per row of TablePointRange after the header row, read by card index in
		/// UpdateMaxPointInfo.
		/// </summary>
		private List<UIMaxPointElement> _maxPointElements;

		private ChristinaManager _christinaManager;
		private EquipBarUIManager _equipUIM;
		private ItemTipUIManager _itemTipUIM;

		private Player _player;

		/// <summary>
		/// Dice ability dropdowns, one per TableAbility row after the header. The list position
		/// doubles as the card index unbound in DropdownValueChanged and as the LoaderType key used
		/// in UpdateDiceAbility.
		/// </summary>
		private List<Dropdown> _dropDowns;
		/// <summary>
		/// Passive dropdowns, where the list position equals a passive ability's Index slot (see
		/// UpdatePassiveDiceAbility).
		/// </summary>
		private List<Dropdown> _passiveDropDowns;

		public List<Dropdown> PassiveDropDowns
		{
			get { return _passiveDropDowns; }
		}
		/// <summary>
		/// Rebuilt by Init, replacing any assigned value; all entries are hidden when a dice
		/// dropdown list closes.
		/// </summary>
		public List<Transform> LightList;
		public List<Transform> LightPList;
		
		/// <summary>
		/// Whether each dropdown's list was open on the previous frame, so the close handling runs
		/// once per close. Sized for three dropdowns.
		/// </summary>
		private bool[] _opens = new bool[3];
		private bool[] _opensPas = new bool[3];
		private bool _hasInit;

		public Sprite NullImage;
		public Sprite ForkImage;
		
		private Dictionary<int, EquipmentEntity> _cardToEquip;
		/// <summary>
		/// Snapshot from GetAllDiceEquips taken in UpdateDiceAbility; dropdown option texts are
		/// indexes into it, so a selection reads this same snapshot.
		/// </summary>
		private List<EquipmentEntity> _equipsTmp;
		/// <summary>
		/// Passive counterpart of _equipsTmp, taken from GetAllPassiveEquips.
		/// </summary>
		private List<EquipmentEntity> _equipsPTmp;

		/// <summary>
		/// Runs once, triggered lazily by whichever public entry is called first. It relies on
		/// fixed child names such as "light0"–"light2" and on the table layouts. The first entry
		/// may come while the sheet is closed (a load, or OpenRoleUI before it shows it), so the
		/// texts are found on inactive objects too.
		/// </summary>
		private void Init()
		{
			_christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
			_equipUIM = GameManagerEntry.GetManager<EquipBarUIManager>();
			_itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
			_player = GameDef.Get.Player;
			
			// Dropping equipment onto any drag item rebuilds both dropdown sets; because Init runs
			// once, each handler is added once.
			_equipUIM.DragItems.ForEach(x => x.OnEquipDropAction += UpdateDiceAbility);
			_equipUIM.DragItems.ForEach(x => x.OnEquipDropAction += UpdatePassiveDiceAbility);

			_textRoleName = (TextMeshProUGUI)base.transform.RecursiveFind("ValueInfo")
				.Find("ValueName").GetComponentInChildren<TextMeshProUGUI>(true);
			_textRoleValue = base.transform.RecursiveFind("ValueInfo").Find("Value")
				.GetComponentInChildren<TextMeshProUGUI>(true);

			LightList = new List<Transform>();
			Transform parent = base.transform.Find("Bg1");
			
			for (int i = 0; i < 3; i++)
			{
				Transform child = parent.Find("light" + i);
				child.gameObject.SetActive(false);
				LightList.Add(child);
			}
			
			LightPList = new List<Transform>();
			parent = base.transform.Find("Bg3/ActiveAbilityInfo");
			
			for (int i = 0; i < 3; i++)
			{
				Transform child = parent.Find("light" + i);
				child.gameObject.SetActive(false);
				LightPList.Add(child);
			}

			var tableAbility = base.transform.RecursiveFind("TableAbility");
			_dropDowns = new List<Dropdown>();
			// Child 0 is skipped as the header row. The lambda captures the per-iteration
			// variable, so each listener receives its own dropdown.
			for (var i = 1; i < tableAbility.childCount; i++)
			{
				Dropdown drop = tableAbility.GetChild(i).GetChild(0).GetComponent<Dropdown>();
				drop.onValueChanged.AddListener((a) => DropdownValueChanged(drop));
				_dropDowns.Add(drop);
			}
			
			var tableAbilityP = base.transform.RecursiveFind("TablePassiveAbility");
			_passiveDropDowns = new List<Dropdown>();
			// Unlike the dice table, every child here is a row, and its dropdown sits one level
			// deeper.
			for (var i = 0; i < tableAbilityP.childCount; i++)
			{
				Dropdown dropDown = tableAbilityP.GetChild(i).GetChild(0).GetChild(1).GetComponent<Dropdown>();
				dropDown.onValueChanged.AddListener((a) => DropdownPassiveValueChanged(dropDown));
				_passiveDropDowns.Add(dropDown);
			}
			
			var pointRangeTable = base.transform.RecursiveFind("TablePointRange");
			var pointNumTable = base.transform.RecursiveFind("TableNum");
			
			_maxPointElements = new List<UIMaxPointElement>();
			// The same index is read from both tables, so TableNum needs at least as many children
			// as TablePointRange.
			for (int i = 1; i < pointRangeTable.childCount; i++)
			{
				var uiElement = new UIMaxPointElement();
				var text = pointRangeTable.GetChild(i).GetComponentInChildren<TextMeshProUGUI>(true);
				var num = pointNumTable.GetChild(i).GetComponentInChildren<TextMeshProUGUI>(true);
				uiElement.TextPointRange = text;
				uiElement.TextNum = num;
				_maxPointElements.Add(uiElement);
			}
		}

		/// <summary>
		/// Shows the first active ability's description as a tooltip while the tap is held and
		/// hides it on release; with no active ability nothing is shown. It uses _christinaManager,
		/// so Init must already have run.
		/// </summary>
		public void OnTap(GestureRecognizer gesture)
		{
			if (gesture.State == GestureRecognizerState.Began)
			{
				Vector3 worldPos = GameDef.SetScreenCenter(_itemTipUIM.CanvasIns) + GameDef.Get.MapTipPos;
				var player = _christinaManager.Player;
				if (player.ActiveAbilities.Count > 0)
				{
					var skill = player.ActiveAbilities[0];
					_itemTipUIM.ShowToolTip(ScriptLocalization.UI_Map_RoleInfoUI.TALENT, skill.Description, worldPos, null);
				}
			}
			else if (gesture.State == GestureRecognizerState.Ended)
			{
				_itemTipUIM.HideToolTip();
			}
		}
		
		private void Update()
		{
			if (_dropDowns != null)
			{
				for (int i = 0; i < _dropDowns.Count; i++)
				{
					// Unity's Dropdown creates a "Dropdown List" child while expanded and destroys
					// it on close, so its presence marks an open list.
					if (_dropDowns[i].transform.Find("Dropdown List") != null)
					{
						//表示下拉框打开的时候
						if (_dropDowns[i].transform.Find("Dropdown List/Content").GetChild(1)
							.Find("OptionImage").GetComponent<Image>().sprite == NullImage)
						{
							// In the open list, the row compared against NullImage gets ForkImage,
							// so the empty choice shows as a fork only while choosing.
							_dropDowns[i].transform.Find("Dropdown List/Content")
								.GetChild(1).Find("OptionImage")
								.GetComponent<Image>().sprite = ForkImage;
						}
						_opens[i] = true;
					}
					else if(_opens[i])
					{
						_itemTipUIM.HideToolTip();
						LightList.ForEach(x => x.gameObject.SetActive(false));
						_opens[i] = false;
					}
				}
			}
			
			if (_passiveDropDowns != null)
			{
				for (int i = 0; i < _passiveDropDowns.Count; i++)
				{
					//表示下拉框打开的时候
					if (_passiveDropDowns[i].transform.Find("Dropdown List") != null)
					{
						// For passive dropdowns that row is hidden instead, so a passive slot
						// cannot be emptied from the list.
						var go = _passiveDropDowns[i].transform.Find("Dropdown List/Content").GetChild(1);
						go.gameObject.SetActive(false);
						_opensPas[i] = true;
					}
					else if (_opensPas[i])
					{
						_itemTipUIM.HideToolTip();
						LightPList.ForEach(x => x.gameObject.SetActive(false));
						_opensPas[i] = false;
					}
				}
			}
		}
		
		/// <summary>
		/// The option text gives the equipment index, and the slot comes from the first character
		/// of the dropdown's object name (a name starting with '2' gives 2). After writing the slot
		/// into the passive, any other dropdown showing the same option gets the smallest of 1–3
		/// not held by the third dropdown. Example: values 1, 2, 3 and dropdown 0 is set to 2, so
		/// dropdown 1 clashes; {1,2,3} minus 2 and 3 leaves 1. Setting that value raises its own
		/// onValueChanged, which finds no clash and stops.
		/// </summary>
		private void DropdownPassiveValueChanged(Dropdown change)
		{
			_itemTipUIM.HideToolTip();

			int key = int.Parse(change.options[change.value].text);
			if (key == -1)
				return;
			int num = change.gameObject.name[0] - '0';
			Debug.Log("#SetAbility# Pchange: " + change.value + " key: " + key + "num: " + num);
			
			_equipsPTmp.ForEach(x=>Debug.Log("#SetAbility# passId:" + x.PassiveAbilities[0].Index));
			
			_equipsPTmp[key].PassiveAbilities[0].Index = num;
			
			_equipsPTmp.ForEach(x=>Debug.Log("#SetAbility# after passId:" + x.PassiveAbilities[0].Index));

			for (int i = 0; i < _passiveDropDowns.Count; i++)
			{
				if (change == _passiveDropDowns[i])
				{
					continue;
				}

				//比如说1和0的时候，改变0的值，那么0就是1，触发onvaluechange，1也变的话，会陷入死循环
				if (change.value == _passiveDropDowns[i].value)
				{
					Debug.Log("#SetAbility# i: " + i + " \n改变这个dropdown之后的值: " + change.value + " \n就是当前dropdown选的是第几个技能: " + _passiveDropDowns[i].value);
					var list = new List<int>{1, 2, 3};
					for (int k = 0; k < 3; k++)
					{
						if (i == k || _passiveDropDowns[k].value == -1)
						{
							continue;
						}

						list.Remove(_passiveDropDowns[k].value);
					}

					_passiveDropDowns[i].value = list[0];
				}
			}
			
			// Reorders the role's passives after their Index values changed.
			_christinaManager.PlayerRole.RoleState.SortPassiveByIndex();
		}
		
		/// <summary> 改变dropDown会触发的函数 </summary>
		private void DropdownValueChanged(Dropdown change)
		{
			_itemTipUIM.HideToolTip();
			
			int key = int.Parse(change.options[change.value].text);
			int num = change.gameObject.name[0] - '0';
			Debug.Log("#SetAbility# change: " + change.value + " key: " + key);
			
			if (key != -1)
			{
				_christinaManager.PlayerRole.BindDiceAbility(num, _equipsTmp[key]);
			}
			else
			{
				_christinaManager.PlayerRole.UnbindDiceAbility(num);
				return;
			}

			for (int i = 0; i < _dropDowns.Count; i++)
			{
				if (change != _dropDowns[i])
				{
					//比如说1和0的时候，改变0的值，那么0就是1，触发onvaluechange，1也变的话，会陷入死循环
					if (change.value == _dropDowns[i].value)
					{
						Debug.Log("#SetAbility# i: " + i + " change.value: " + change.value + " dropDowns.value: " + _dropDowns[i].value);
						_dropDowns[i].value = 0;
						_christinaManager.PlayerRole.UnbindDiceAbility(i);
					}
				}
			}
		}

		/// <summary>
		/// For each card, counts equipment whose first dice ability id differs from the card's
		/// bound id. If all differ, the card is unbound; this includes an empty list, where 0 ≥ 0.
		/// The check is skipped when not loading from the start while a custom role is loaded.
		/// </summary>
		public void CheckBindEquipExist(List<EquipmentEntity> equipsDice)
		{
			if (!_hasInit)
			{
				Init();
				_hasInit = true;
			}
			
			BattleManager battleManager = GameManagerEntry.GetManager<BattleManager>();
			if (!BattleManager.IsLoadFromStart && battleManager.IsLoadCustomRole)
			{
				return;
			}
			
			for (int k = 0; k < _christinaManager.Player.NormalCardPointDatas.Count; k++)
			{
				//发现_christinaManager.Player.NormalCardPointDatas[k].BindAbility对应的装备不存在的话
				//那么就解除绑定,卡牌绑定的装备存在的话就不解除绑定
				int times = 0;
				
				foreach (var equip in equipsDice)
				{
					if (_christinaManager.Player.NormalCardPointDatas[k].BindAbility != equip.DiceAbilities[0].Id)
					{
						Debug.Log("#RoleInfo# Equip: " + equip.Id + " bindAbility: " + _christinaManager.Player.NormalCardPointDatas[k].BindAbility +
						          " DiceAbility: " + equip.DiceAbilities[0].Id);
						times++;
					}
				}

				if (times >= equipsDice.Count)
				{
					Debug.Log("#RoleInfo# unbind: " + k);
					_christinaManager.PlayerRole.UnbindDiceAbility(k);
				}
			}
		}

		/// <summary>
		/// Does nothing if a card already holds this ability. Otherwise it binds the ability to the
		/// first card whose BindAbility is 0; if no card is free, nothing is bound. Equipment
		/// without dice abilities is ignored.
		/// </summary>
		public void SetOneAbilityToNullDice(EquipmentEntity equip)
		{
			if (!_hasInit)
			{
				Init();
				_hasInit = true;
			}
			
			if (equip.DiceAbilities.Count > 0)
			{
				for (int i = 0; i < _christinaManager.Player.NormalCardPointDatas.Count; i++)
				{
					//如果已经存在了，就仅仅更换
					if (_christinaManager.Player.NormalCardPointDatas[i].BindAbility == equip.DiceAbilities[0].Id)
					{
						return;
					}
				}
				
				//这里instance已经有了，默认原则应该是，填充第一个没有被拖入极限词条的卡牌
				for (int i = 0; i < _christinaManager.Player.NormalCardPointDatas.Count; i++)
				{
					if (_christinaManager.Player.NormalCardPointDatas[i].BindAbility == 0)
					{
						_christinaManager.PlayerRole.BindDiceAbility(i, equip);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only equipment with no slot (Index -1) is given one: the lowest of 0–2 not used by the
		/// others. Example: the others hold 0 and 2, so this one gets 1. It expects at least one
		/// slot to be free.
		/// </summary>
		public void SetIndexToPassEquip(EquipmentEntity equip, List<EquipmentEntity> allEquips)
		{
			if (!_hasInit)
			{
				Init();
				_hasInit = true;
			}
			
			//权宜之计，这样能让他拖动改变index之后不会再盖掉。
			if (equip.PassiveAbilities[0].Index == -1)
			{
				List<int> ids = new List<int>{0, 1, 2};
				
				allEquips.ForEach(x=>
				{
					if (x.PassiveAbilities[0].Index != -1)
						ids.Remove(x.PassiveAbilities[0].Index);
				});
			
				equip.PassiveAbilities[0].Index = ids[0];
				
				Debug.Log("#RoleInfo# equips: " + equip.PassiveAbilities[0].Index);
				_christinaManager.PlayerRole.RoleState.SortPassiveByIndex();
			}
		}

		/// <summary>
		/// Refreshes every section before showing, so the first visible frame already has current
		/// data.
		/// </summary>
		public void OpenRoleUI()
		{
			if (!_hasInit)
			{
				Init();
				_hasInit = true;
			}
			UpdateAttributeInfo();
			UpdateMaxPointInfo();
			UpdateDiceAbility();
			UpdatePassiveDiceAbility();
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Destroys any open dice dropdown lists so none stay expanded over the closed sheet. The
		/// null checks let this run before Init.
		/// </summary>
		public void CloseRoleUI()
		{
			if (_dropDowns != null && _dropDowns.Count > 0)
			{
				foreach (Dropdown drop in _dropDowns)
				{
					if (drop.transform.Find("Dropdown List") != null)
					{
						Debug.Log("#RoleInfo# Get DropDown list");
						Destroy(drop.transform.Find("Dropdown List").gameObject);
					}
				}	
			}

			if (_itemTipUIM != null)
			{
				_itemTipUIM.HideToolTip();
			}
			
			gameObject.SetActive(false);
		}

		private bool IsVisible()
		{
			return gameObject.activeSelf;
		}

		/// <summary>
		/// The index is an option key from the last UpdateDiceAbility snapshot.
		/// </summary>
		public EquipmentEntity GetEquip(int index)
		{
			return _equipsTmp[index];
		}

		public EquipmentEntity GetPassiveEquip(int index)
		{
			return _equipsPTmp[index];
		}

		/// <summary>
		/// Every passive dropdown is first disabled and reset to the empty option. Then each
		/// equipment with a slot enables the dropdown at that slot and selects option i+1, since
		/// option 0 is the empty entry. Example: equipment 2 in slot 0 sets dropdown 0 to 3.
		/// Dropdowns with no equipment stay disabled and empty. Changing a value raises
		/// DropdownPassiveValueChanged, which writes the slot again.
		/// </summary>
		public void UpdatePassiveDiceAbility()
		{
			if (!_hasInit)
			{
				Init();
				_hasInit = true;
			}
			
			_equipsPTmp = _equipUIM.GetAllPassiveEquips();
			
			//为每个下拉菜单添加值
			_passiveDropDowns.ForEach(x =>
			{
				var dropDown = x;
				dropDown.interactable = false;
				
				dropDown.ClearOptions();
				var nullItem = new Dropdown.OptionData()
				{
					image = NullImage,
					text = "-1"
				};
				dropDown.options.Add(nullItem);
				dropDown.value = 0;
				dropDown.RefreshShownValue();
				for (int i = 0; i < _equipsPTmp.Count; i++)
				{
					if (_equipsPTmp[i].PassiveAbilities.Count > 0)
					{
						BasePassiveAbility item = _equipsPTmp[i].PassiveAbilities[0];

						if (item != null)
						{
							var option = new Dropdown.OptionData()
							{
								image = item.Icon,
								text = i.ToString() //代表是第几次的位置。
							};
							dropDown.options.Add(option);
						}
					}
				}
			});

			//遍历拿到的所有装备，按照左=》右的顺序安放技能
			for (int i = 0; i < _equipsPTmp.Count; i++)
			{
				// Equipment with no slot yet is logged and left out rather than placed.
				if (_equipsPTmp[i].PassiveAbilities[0].Index == -1)
				{
					Debug.LogError("报错: _equipsTmp[i].PassiveAbilities[0].Index: " + i + "equip.id: " + _equipsPTmp[i].Id);
					continue;
				}

				var dpDown = _passiveDropDowns[_equipsPTmp[i].PassiveAbilities[0].Index];
				//技能装备Index代表背包的装备从0-2，而每个下拉菜单中的Index代表选项从0-3
				//从下拉菜单中需要的order来进行选择，只有摧毁和新增装备的时候才刷新下拉菜单
				//The value is the current read the Index
				
				Debug.Log("#SetAbility#i: " + i + "_equipsPTmp[i].PassiveAbilities[0].Index: " + _equipsPTmp[i].PassiveAbilities[0].Index + "drop.value: " + dpDown.value);
				dpDown.interactable = true;
				dpDown.value = i + 1;
				dpDown.RefreshShownValue();

				Debug.Log("#SetAbility#i: " + i + "_equipsPTmp[i].PassiveAbilities[0].Index: " + _equipsPTmp[i].PassiveAbilities[0].Index + "drop.value: " + dpDown.value);
			}
		}
		
		/// <summary>
		/// Maps each card to the equipment whose first dice ability id matches its binding, then
		/// rebuilds options for the first three dropdowns, then selects the mapped equipment.
		/// Because LoaderType cast to int indexes _dropDowns, it must be 0–2. Example: a card of
		/// LoaderType 1 bound to _equipsTmp[2], with options "-1","0","1","2", ends with dropdown 1
		/// at value 3. Selecting raises DropdownValueChanged, which binds that equipment again.
		/// </summary>
		public void UpdateDiceAbility()
		{
			if (!_hasInit)
			{
				Init();
				_hasInit = true;
			}
			
			_equipsTmp = _equipUIM.GetAllDiceEquips();
			Debug.Log("#SetAbility# count: " + _equipsTmp.Count);

			// Maps each card's LoaderType value to its bound equipment. Only the first matching
			// equipment is kept for each LoaderType.
			_cardToEquip = new Dictionary<int, EquipmentEntity>();
			//根据卡牌中的绑定技能id，匹配装备中对应骰子技能id对应的装备
			foreach (var card in _christinaManager.Player.NormalCardPointDatas)
			{
				foreach (var equip in _equipsTmp)
				{
					Debug.Log("#SetAbility#  Id: " + equip.DiceAbilities[0].Id + " card BindId: " + card.BindAbility);
					if (equip.DiceAbilities.Count > 0
					    && equip.DiceAbilities[0].Id == card.BindAbility)
					{
						Debug.Log("#SetAbility# Id: " + (int)card.LoaderType + " id: " + equip.Id);
						if (!_cardToEquip.ContainsKey((int)card.LoaderType))
							_cardToEquip.Add((int)card.LoaderType, equip);
					}
				}
			}
			
			//为每个下拉菜单添加值
			for (int j = 0; j < 3; j++)
			{
				var drop = _dropDowns[j];
				drop.ClearOptions();
				
				var nullItem = new Dropdown.OptionData()
				{
					image = NullImage,
					text = "-1"
				};
				drop.options.Add(nullItem);
				drop.RefreshShownValue();
				for (int i = 0; i < _equipsTmp.Count; i++)
				{
					if (_equipsTmp[i].DiceAbilities.Count > 0)
					{
						BaseDiceAbility item = _equipsTmp[i].DiceAbilities[0].RuntimeAbility;
					
						if (item != null)
						{
							var option = new Dropdown.OptionData()
							{
								image = item.Icon,
								text = i.ToString() //代表是第几次的位置。
							};
							drop.options.Add(option);
						}
					}
				}
			}
			
			//之后遍历直接获取的已绑定的技能，匹配枚举中的骰子技能index
			foreach (var item in _cardToEquip)
			{
				var drop = _dropDowns[item.Key];
				Debug.Log("#SetAbility#  key"+ item.Key + "value: " + item.Value.Name);

				var value = item.Value.DiceAbilities[0].RuntimeAbility;

				for (int i = 0; i < drop.options.Count; i++)
				{
					int key = int.Parse(drop.options[i].text);
					if (key != -1)
					{
						Debug.Log("#SetAbility#  key: " + key + "Id: " + item.Value.Id + "Id: " + _equipsTmp[key].Id);
					}
					// Matches on equipment Id rather than list position, so the option is found
					// even if the equipment sits at another index.
					if (key != -1 && item.Value.Id == _equipsTmp[key].Id)
					{
						drop.value = i;
						drop.RefreshShownValue();
					}
				}
			}
		}
		
		/// <summary>
		/// The format depends on the Hp attribute's base value (held in armor). When it is
		/// positive, the text shows Hp/MaxHp, starve/initial starve, attack, initial armor and
		/// crit. Otherwise the base value is added in parentheses after Hp. Crit is a fraction
		/// shown as a percent with one decimal: 0.155 gives "15.5%".
		/// </summary>
		private void UpdateAttributeInfo()
		{
			RoleState playerData = _christinaManager.Player;

			_textRoleName.text = _christinaManager.PlayerRole.ClassName;

			float armor = playerData.GetAttribute(AttributeName.Hp).BaseValue;
			if (armor > 0)
			{
				_textRoleValue.text = string.Format("{0}/{1}\n{2}/{3}\n{4}\n{5}\n{6:N1}%",
					playerData.Hp, playerData.MaxHp, 
					(int)_player.Starve, GameDef.Get.InitStarve, 
					playerData.Attack, playerData.InitArmor,
					playerData.Crit * 100);
			}
			else
			{
				_textRoleValue.text = string.Format("{0}/{1}({2})\n{3}/{4}\n{5}\n{6}\n{7:N1}%",
					playerData.Hp, playerData.MaxHp, armor,
					(int)_player.Starve, GameDef.Get.InitStarve,
					playerData.Attack, playerData.InitArmor,
					playerData.Crit * 100);
			}
		}
		
		/// <summary>
		/// Writes one row per card, so _maxPointElements needs at least as many rows as there are
		/// cards. For example, Amount 3 shows as "×3".
		/// </summary>
		private void UpdateMaxPointInfo()
		{
			RoleState playerData = _christinaManager.Player;
			for (int i = 0; i < playerData.NormalCardPointDatas.Count; i++)
			{
				var range = playerData.NormalCardPointDatas[i].GetRangeDesc();
				_maxPointElements[i].TextPointRange.text = range;
				_maxPointElements[i].TextNum.text = "×" + playerData.NormalCardPointDatas[i].Amount;
			}
		}

		

		/// <summary>
		/// Holds the range and count texts taken from the same row index of the two tables.
		/// </summary>
		public class UIMaxPointElement
		{
			public TextMeshProUGUI TextPointRange;
			public TextMeshProUGUI TextNum;
		}
	}
}
