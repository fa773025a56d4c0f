using System;
using System.Collections.Generic;
using System.Linq;

namespace RensaNix.SyreTia.Role
{
	/// <summary> 角色状态管理类 </summary>
	public class RoleStatus
	{
		/// <summary> 当前状态效果 </summary>
		private Dictionary<StatusName, BaseStatus> _statuses;
		/// <summary> 关联角色 </summary>
		private RoleEntity _roleEntity;

		/// <summary> 构造状态管理器 </summary>
		public RoleStatus()
		{
			_statuses = new Dictionary<StatusName, BaseStatus>();
		}

		/// <summary> 绑定角色 </summary>
		public void BindEntity(RoleEntity roleEntity)
		{
			this._roleEntity = roleEntity;
		}

		/// <summary> 给角色添加一个状态，角色会安装该状态 </summary>
		/// <param name="status">状态名</param>
		/// <param name="round">回合数</param>
		public void AddStatus(StatusName status, int round)
		{
			//如指定状态的实例不存在，则创建并安装到角色
			if (!_statuses.ContainsKey(status))
			{
				// Install runs only on first add, so stacking the same status later adds rounds
				// without applying its effect a second time.
				_statuses.Add(status, CreateStatus(status));
				_statuses[status].Install(_roleEntity);
			}
			//增加状态回合数
			_statuses[status].Round += round;
		}

		/// <summary> 是否持有指定状态 </summary>
		/// <param name="status">状态名</param>
		public bool IsInStatus(StatusName status)
		{
			// A status is in effect only when it is present and has a positive round count. An
			// entry left at zero or below counts as not held.
			return _statuses.ContainsKey(status) && _statuses[status].Round > 0;
		}

		/// <summary> 心跳一回合 </summary>
		public void TickRound()
		{
			// The keys are copied into a list because RemoveStatus changes the dictionary during
			// this loop.
			foreach (StatusName name in _statuses.Keys.ToList())
			{
				_statuses[name].Round--;
				//回合数为0时，卸载效果状态并去除
				if (_statuses[name].Round == 0)
				{
					// Removal happens only when the count reaches exactly 0. A status added with 0
					// or negative rounds drops below zero on the first tick and is never
					// uninstalled.
					RemoveStatus(name);
				}
			}
		}

		/// <summary> 移除一个状态 </summary>
		/// <param name="status">状态</param>
		private void RemoveStatus(StatusName status)
		{
			_statuses[status].Uninstall();
			_statuses.Remove(status);
		}

		/// <summary> 清除所有状态 </summary>
		public void ClearStatuses()
		{
			// Each status is uninstalled through RemoveStatus so its effects on the character are
			// undone, not just forgotten.
			_statuses.Keys.ToList().ForEach(RemoveStatus);
			_statuses.Clear();
		}

		/// <summary> 创建效果状态 </summary>
		/// <param name="statusName">状态名</param>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		private BaseStatus CreateStatus(StatusName statusName)
		{
			switch (statusName)
			{
				case StatusName.Freeze: return new FreezeStatus();
				// Only Freeze has a class. Any other StatusName throws here, before anything is
				// added to the dictionary.
				default: throw new ArgumentOutOfRangeException("statusName", statusName, null);
			}
		}

	}
}
