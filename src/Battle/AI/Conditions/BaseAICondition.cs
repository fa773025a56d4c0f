/*
 * Base class for the battle AI conditions. OnInit caches the battle manager and both fighters, and
 * the helpers map a RoleType to an entity or label and pick hand-dice indices for the enemy.
 */
using System;
using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class BaseAICondition : ConditionTask
	{
		protected BattleManager _battleManager;
		protected PlayerEntity _playerEntity;
		protected EnemyEntity _monsterEntity;

		protected override string OnInit()
		{
			_battleManager = GameManagerEntry.GetManager<BattleManager>();
			_playerEntity = _battleManager.PlayerEntity;
			_monsterEntity = _battleManager.EnemyEntity;
			return base.OnInit();
		}

		/// <summary>
		/// FromMaxToMin selects the highest MaxPoint; every other order, Random included, falls
		/// back to the lowest, and an empty hand gives -1.
		/// </summary>
		protected int GetDiceIndexAccordingToOrder(AIConstant.TossDiceOrder order)
		{
			if (order == AIConstant.TossDiceOrder.FromMaxToMin)
			{
				return GetMaxPointUsableHandCardIndex();
			}
			return GetMinPointUsableHandCardIndex();
		}

		protected int GetMaxPointUsableHandCardIndex()
		{
			return AIHelper.GetMaxPointCardIndex(_monsterEntity.UsableHandDices);
		}

		protected int GetMinPointUsableHandCardIndex()
		{
			return AIHelper.GetMinPointCardIndex(_monsterEntity.UsableHandDices);
		}

		/// <summary>
		/// Any role other than Player yields the monster.
		/// </summary>
		protected RoleEntity GetRoleEntity(RoleType roleType)
		{
			if (roleType == RoleType.Player)
			{
				return _playerEntity;
			}
			return _monsterEntity;
		}

		protected bool CanTossDice()
		{
			return _monsterEntity.CanTossDice();
		}

		/// <summary>
		/// Unknown roles throw instead of returning a label.
		/// </summary>
		protected string GetRoleDesc(RoleType roleType)
		{
			switch (roleType)
			{
				case RoleType.Player:
					return "玩家";
				case RoleType.Monster:
					return "怪物";
				default:
					throw new ArgumentOutOfRangeException("roleType", roleType, null);
			}
		}
	}
}
