/*
 * While installed, the player cannot play cards and gets no replenish. The negated old replenish
 * amount is saved so that uninstalling restores it. Example: 2 is saved as -2, then set to 0, and
 * 0 - (-2) gives 2 again.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
	/// <summary> 冰冻：不能出牌，不恢复体力 </summary>
	public class FreezeStatus : BaseStatus
	{
		/// <summary> 状态名称 </summary>
		public override StatusName StatusName
		{
			get { return StatusName.Freeze; }
		}

		/// <summary> 最大出牌次数限制为0 </summary>
		private const int MaxToss = 0;
		/// <summary> 每回合补牌数为0 </summary>
		private const int DrawCard = 0;
		/// <summary> 记录每回合补牌数的变化值 </summary>
		private int _drawCardChange;

		protected override void OnInstall()
		{
			_drawCardChange = -Role.DiceSupplier.ReplenishAmount;
			Role.DiceSupplier.AddMaxPlayCardLimit(MaxToss);
			Role.DiceSupplier.ReplenishAmount = DrawCard;
		}
		protected override void OnUninstall()
		{
			Role.DiceSupplier.RemoveMaxPlayCardLimit(MaxToss);
			// Subtracting the saved change, rather than assigning it, keeps any adjustment made to
			// ReplenishAmount while frozen.
			Role.DiceSupplier.ReplenishAmount -= _drawCardChange;
		}
	}
}
