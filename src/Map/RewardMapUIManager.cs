/*
 * Registers the reward page as a manager component and exposes the UIRewardPage found on the same
 * object.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map
{
    /// <summary> 
    /// 完成关卡UI的管理器
    /// </summary>
    public class RewardMapUIManager : GameManagerComponent
    {
        public UIRewardPage Reward;

        protected override void Awake()
        {
            base.Awake();
            Reward = transform.GetComponent<UIRewardPage>();
        }

    }
}
