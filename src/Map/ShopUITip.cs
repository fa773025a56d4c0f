/*
 * Shows shop warning and detail tips while a long-press gesture is held on a shop cell whose
 * Button is not interactable. Awake hooks OnTap to the gesture component on the same object. Start
 * fetches the tip, shop, equip bar, pack and data managers. When the press begins, the parent's
 * name gives the cell index and the grandparent's name picks equipment, prop, rune or reward
 * handling. When the press ends, the tips are hidden.
 */
namespace RensaNix.SyreTia.Map
{
	using UnityEngine;
	using UnityEngine.UI;
	using I2.Loc;
	using DigitalRubyShared;
	using RensaNix.SyreTia.GameFramework.Base;

	public class ShopUITip : MonoBehaviour
	{
		MovingUIManager movingUIM;
		ItemTipUIManager itemTipUIM;
		ShopUIManager shopUIM;
		EquipBarUIManager equipUIM;
		PackListUIManager packUIM;
		Data.DataManager dataM;
		Player playerM;
		Button _button;

		void Awake ()
		{
			_button = GetComponent<Button> ();
			// The gesture component is optional; without it OnTap is never wired here and the cell
			// shows no tips.
			if (GetComponent<LongPressGestureRecognizerComponentScript> () != null) {
				GetComponent<LongPressGestureRecognizerComponentScript> ().GestureView = gameObject;
				GetComponent<LongPressGestureRecognizerComponentScript> ().GestureStateUpdated.AddListener (OnTap);
			}
		}

		void Start ()
		{
			itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager> ();
			shopUIM = GameManagerEntry.GetManager<ShopUIManager> ();
			equipUIM = GameManagerEntry.GetManager<EquipBarUIManager> ();
			dataM = GameManagerEntry.GetManager<Data.DataManager> ();
			playerM = GameDef.Get.Player;
			packUIM = GameManagerEntry.GetManager<PackListUIManager> ();
		}

		public void OnTap (GestureRecognizer gesture)
		{
			if (!_button.interactable)
			{
				if (gesture.State == GestureRecognizerState.Began)
				{
					GameObject self = gameObject;
					int cellId = 0;
					// Only the ninth character of the parent's name is read, as one digit: a ninth
					// character '4' gives cellId 4, and a name of eight characters or fewer gives
					// 0.
					if (self.transform.parent.name.Length > 8)
					{
						cellId = self.transform.parent.name[8] - '0';
					}
					Vector3 tipPos = GameDef.Get.EquipTipPos;
					Vector3 itemPos = GameDef.Get.ItemTipPos;
					Vector3 shopEquipPos = GameDef.Get.ShopEquipTipPos;
					Vector3 shopItemPos = GameDef.Get.ShopItemTipPos;
					if (self.transform.parent.parent.name == "EquipGridContainer")
					{
						Item.Equipment.EquipmentEntity ent = shopUIM.GetEquipWithCellId (cellId);
						if (ent != null)
						{
							// Only the first warning that applies is shown, in this order: no free
							// slot of this equipment's passive or active kind, the same equipment
							// already equipped, too little money.
							if (equipUIM.GetFirstEquipNullItem (dataM.IsPassiveEquip (ent.Id)) == null)
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.EquipFull, shopEquipPos, itemTipUIM.transform);
							}
							else if (equipUIM.EquipExist (ent.Id))
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.EquipExist, shopEquipPos, itemTipUIM.transform);
							}
							else if (playerM.Money - ent.Price < 0)
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.CoinNotEnough, shopEquipPos, itemTipUIM.transform);
							}
							// The detail tip shows whether or not a warning did; when a copy is
							// already equipped, the tip compares against it.
							DragItem equipExist = equipUIM.EquipExist (ent.Id);
							if (equipExist != null)
							{
								itemTipUIM.SetEquipCompareExist (ent, equipExist.Info.EquipInfo, tipPos, false);
							}
							else
							{
								itemTipUIM.SetEquipId (ent, tipPos);
							}
						}
					}
					else if (self.transform.parent.parent.name == "PropGridContainer")
					{
						Data.Item.ItemData data = shopUIM.GetPropWithCellId (cellId);
						if (data != null)
						{
							if (packUIM.IfFull ())
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.PropFull, shopItemPos, itemTipUIM.transform);
							}
							else if (playerM.Money - data.Money < 0)
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.CoinNotEnough, shopItemPos, itemTipUIM.transform);
							}
							itemTipUIM.SetItem (data, itemPos);
						}
					}
					else if (self.transform.parent.parent.name == "RuneGridContainer")
					{
						Data.Item.ItemData data = shopUIM.GetRuneWithCellId (cellId);
						if (data != null)
						{
							// Runes test IfFullBattle where props test IfFull, but both show the
							// same pack-full text.
							if (packUIM.IfFullBattle ())
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.PropFull, shopItemPos, itemTipUIM.transform);
							}
							else if (playerM.Money - data.Money < 0)
							{
								itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.CoinNotEnough, shopItemPos, itemTipUIM.transform);
							}
							itemTipUIM.SetItem (data, itemPos);
						}
					}
					else if (self.transform.parent.parent.name == "RewardContainer")
					{
						// Reward entries get no detail tip; only the price in rewardMoneyNow is
						// checked.
						if (playerM.Money - shopUIM.rewardMoneyNow < 0)
						{
							itemTipUIM.ShowToolTip (ScriptLocalization.Data_MapInScript_ShopUITip.Tip, ScriptLocalization.Data_MapInScript_ShopUITip.CoinNotEnough, shopItemPos, itemTipUIM.transform);
						}
					}
				}
				else if (gesture.State == GestureRecognizerState.Ended)
				{
					itemTipUIM.HideToolTip ();
					itemTipUIM.SetWindowNative ();
				}
			}
		}
	}
}
