/*
 * Defines buff descriptions and the reward records kept in a RewardDataContainer asset. Each
 * RewardData carries an image, a list of buff ranges and a filter of active ability ids. That
 * filter decides whether the reward fits a character.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Ability.Passive;
using Sirenix.OdinInspector;
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Reward
{
    [System.Serializable]
    public class BuffData
    {
        [Sirenix.OdinInspector.TableColumnWidth(100,false)]
        public int Id;
        
        [Sirenix.OdinInspector.TableColumnWidth(250)]
        [RensaNix.SyreTia.Attributes.ShowLocalization]
        public LocalizedString Description;
        
        [Sirenix.OdinInspector.TableColumnWidth(200)]
        [Multiline(4)]
        public string Comment;
    }

    [System.Serializable]
    public class RewardData
    {
        [TableColumnWidth(150)]
        [ShowInInspector]
        public int Id;

        [TableColumnWidth(100)]
        [ShowInInspector]
        public int TrueId;

        [TableColumnWidth(200)]
        [ShowInInspector]
        public List<int> ActiveAbilityFilter;
        
        [TableColumnWidth(200)]
        [ShowInInspector]
        [PreviewField(150, Sirenix.OdinInspector.ObjectFieldAlignment.Center)]
        public Sprite Image;

        [TableColumnWidth(350)]
        [ShowInInspector]
        public List<BaseRangeData> Buffs;

        /// <summary>
        /// Returns only the id, so a reward prints as its number.
        /// </summary>
        public override string ToString()
        {
            return Id.ToString();
        }

        /// <summary>
        /// True only when the id is in ActiveAbilityFilter. For a filter of 3 and 7, id 7 gives
        /// true and id 5 gives false. An empty filter matches nothing, and a null filter throws.
        /// </summary>
        public bool IsSuitableClass(int activeAbilityId)
        {
            return ActiveAbilityFilter.Contains(activeAbilityId);
        }
    }

    [CreateAssetMenu(menuName = "Container/Reward")]
    public class RewardDataContainer : BaseDataContainer<RewardData>
    {

    }
}
