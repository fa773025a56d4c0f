using UnityEngine;

namespace RensaNix.SyreTia.Role
{
	/// <summary> 角色状态效果基类 </summary>
	public abstract class BaseStatus
	{
		/// <summary> 状态持续回合数 </summary>
		public int Round;

		/// <summary> 角色状态名称 </summary>
		public abstract StatusName StatusName { get; }
		/// <summary> 角色实例 </summary>
		protected RoleEntity Role;

		/// <summary> 安装效果 </summary>
		public void Install(RoleEntity role)
		{
			// Role must be assigned before OnInstall runs, because subclasses read Role inside
			// OnInstall to change the character's values.
			Role = role;
			OnInstall();
		}

		/// <summary> 覆载开始时添加数值 </summary>
		protected virtual void OnInstall()
		{
		}
		/// <summary> 移除效果 </summary>
		public void Uninstall()
		{
			// Role is left set after uninstall, so OnUninstall can still reach the character whose
			// values it is restoring.
			OnUninstall();
		}

		/// <summary> 覆载卸载时移除数值</summary>
		protected virtual void OnUninstall()
		{
		}
	}
}
