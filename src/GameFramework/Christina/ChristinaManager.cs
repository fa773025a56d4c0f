using System;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.GameFramework.Christina
{
    /// <summary>
    /// 玩家角色管理器. Holds the role of the run, rebuilt from its archive on every load, and the
    /// player's mesh on the map; everything that asks for the player's state goes through here.
    /// </summary>
    public class ChristinaManager : GameManagerComponent
    {
        /// <summary>
        /// Raised with the prop id when an escape prop is spent to leave a battle.
        /// </summary>
        public event Action<int> OnUseAvoidBattle;

        /// <summary>
        /// Null until the first LoadArchive; SaveData.LoadData always loads one, a default role if
        /// the save has none.
        /// </summary>
        public PlayerRole PlayerRole { get; private set; }

        /// <summary>
        /// The role's state, replaced on every LoadArchive, so callers read it anew each time.
        /// </summary>
        public RoleState Player
        {
            get { return PlayerRole == null ? null : PlayerRole.RoleState; }
        }

        // 当前地图上显示的模型对应的职业，-1表示还没有模型
        private int _meshClassId = -1;

        private PackListUIManager _packListUIManager;

        private void Start()
        {
            _packListUIManager = GameManagerEntry.GetManager<PackListUIManager>();
        }

        #region 存档

        /// <summary>
        /// Rebuilds the role from the archive. Current Hp is not taken from it here: the equipment
        /// bar restores it through RecoverCurrentHp or RecoverMaxHp once the equipment is on. The
        /// map's Hp views (Player.OnUpdateHp) follow the new role's Hp from here on.
        /// </summary>
        public void LoadArchive(ArchiveRoleData archive)
        {
            PlayerRole = PlayerRole.Load(archive);
            PlayerRole.RoleState.GetAttribute(AttributeName.Hp).AddListener((sender, args) => GameDef.Get.Player.OnUpdateHp?.Invoke());
            SetPlayerMesh(archive.Class);
        }

        /// <summary>
        /// The map shows the class's model; it is made again only when the class changes, so a
        /// reload of the same class keeps the mesh and its animation state.
        /// </summary>
        private void SetPlayerMesh(int classId)
        {
            if (_meshClassId == classId)
            {
                return;
            }
            ClassData classData = GameManagerEntry.GetManager<DataManager>().ClassCache[classId];
            if (classData.Model == null)
            {
                Debug.LogWarning($"#Christina# class {classId} has no model");
                return;
            }
            GameDef.Get.PlayerUI.SetPlayerMesh(classData.Model);
            _meshClassId = classId;
        }

        #endregion

        #region 生命

        public void RecoverMaxHp()
        {
            Player.ResetState();
        }

        public void RecoverCurrentHp(ArchiveRoleData playerData)
        {
            Player.InitState(playerData.CurrentHp);
        }

        #endregion

        #region 逃跑

        /// <summary>
        /// An escape is possible while the pack holds the avoid-battle prop.
        /// </summary>
        public bool IfAbleToEscape()
        {
            return _packListUIManager.FindItem((int)SpecialProps.AvoidBattle) != null;
        }

        /// <summary>
        /// Spends one avoid-battle prop; nothing is raised when the pack holds none.
        /// </summary>
        public void UseEscapeItem()
        {
            if (_packListUIManager.CleanItems((int)SpecialProps.AvoidBattle, 1))
            {
                OnUseAvoidBattle?.Invoke((int)SpecialProps.AvoidBattle);
            }
        }

        #endregion
    }
}
