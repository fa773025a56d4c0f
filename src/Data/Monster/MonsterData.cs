/*
 * Defines the designer-edited record for one monster kind and the Unity asset that collects these
 * records. MonsterData covers identity and art, combat stats, card point setup, ability lists, and
 * drop and reward settings. The Odin attributes only arrange the fields in the inspector, in
 * groups named Resources, Attribute, CardPoint, Drops and Reward. Slash-separated group paths such
 * as Drops/Equipment/Content nest one group inside another. Renaming any part of a path therefore
 * moves or splits fields in the layout.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;
using Sirenix.OdinInspector;
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Monster
{
    /// <summary>
    /// Adds a Container/Monster entry to the asset creation menu; the list handling comes from
    /// BaseDataContainer, with MonsterData as its element type.
    /// </summary>
    [CreateAssetMenu(menuName = "Container/Monster")]
    public class MonsterDataContainer : BaseDataContainer<MonsterData> {
        
    }
    
    [System.Serializable]
    public class MonsterData
    {
        /// <summary>
        /// The false argument fixes the column at 200 pixels wide so it cannot be resized when
        /// monsters are shown as a table.
        /// </summary>
        [Sirenix.OdinInspector.TableColumnWidth(200,false)]
        [Sirenix.OdinInspector.VerticalGroup("Resources")]
        [Sirenix.OdinInspector.ShowInInspector]
        public int Id;

        [Sirenix.OdinInspector.VerticalGroup("Resources")]
        [Sirenix.OdinInspector.ShowInInspector]
        public int Species;
        
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        [Sirenix.OdinInspector.ShowInInspector]
        public MonsterType Type;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public string Name;
        
        /// <summary>
        /// Drawn as a 100-pixel centered preview under an Image title, in place of a field label.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Resources")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Image")]
        [Sirenix.OdinInspector.PreviewField(100, Sirenix.OdinInspector.ObjectFieldAlignment.Center)]
        public Texture2D Image;
        
        /// <summary>
        /// AssetsOnly limits the field to prefabs and other project assets, so objects from a scene
        /// cannot be assigned.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Resources")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Model")]
        [Sirenix.OdinInspector.AssetsOnly]
        public GameObject Model;

        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public string AI;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.TableColumnWidth(200,false)]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public int MaxHp;

        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public int Attack;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public float Crit;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public int InitArmor;
        
        /// <summary>
        /// Kept as plain text; nothing in this class parses or checks these formulas.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public List<string> AttrLevelFormulas;

        /// <summary>
        /// Shown as a table without its own scroll view, under the CardPoint title group that the
        /// formulas, comment and tips below also join.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.TableColumnWidth(300,false)]
        [Sirenix.OdinInspector.TableList(DrawScrollView = false)]
        [Sirenix.OdinInspector.TitleGroup("CardPoint")]
        public List<CardPointData> CardPointDatas;

        /// <summary>
        /// Like the attribute formulas, these are stored as raw strings with no checking here.
        /// </summary>
        [ShowInInspector]
        [Sirenix.OdinInspector.TitleGroup("CardPoint")]
        public List<string> CardAmountFormulas;

        /// <summary>
        /// A free-form designer note with a 15-line text box and a 20-pixel gap above it; nothing
        /// in this class reads it.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Space(20)]
        [Sirenix.OdinInspector.TitleGroup("CardPoint")]
        [Sirenix.OdinInspector.Title("Comment")]
        [Multiline(15)]
        [Sirenix.OdinInspector.HideLabel]
        public string Comment;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.TitleGroup("CardPoint")]
        [ShowLocalization]
        [Space(20)]
        [Sirenix.OdinInspector.Title("Tips")]
        [Sirenix.OdinInspector.Indent]
        [Sirenix.OdinInspector.HideLabel]
        public LocalizedString Tips;
        
        /// <summary>
        /// Opens expanded by default in the inspector; the passive ability list below uses the same
        /// drawer settings.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.TableColumnWidth(300,false)]
        [Sirenix.OdinInspector.ListDrawerSettings(Expanded = true)]
        public List<DAbilityLevelValueData> DiceAbilityDatas;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.TableColumnWidth(300,false)]
        [Sirenix.OdinInspector.ListDrawerSettings(Expanded = true)]
        public List<PAbilityLevelValueData> PassiveAbilityDatas;

        /// <summary>
        /// The equipment drop fields nest under Drops/Equipment/Content with a centered, indented
        /// title. The Special table, Max Equipment and Pools are drawn together there.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops")]
        [Sirenix.OdinInspector.TableColumnWidth(250,false)]
        [Sirenix.OdinInspector.TitleGroup("Drops/Equipment",alignment:Sirenix.OdinInspector.TitleAlignments.Centered,indent:true)]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Equipment/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Special")]
        [Sirenix.OdinInspector.TableList(DrawScrollView = false)]
        public LevelItemDropData[] EquipmentDrops;

        /// <summary>
        /// Field initializers seed only newly created entries; values already saved in an asset
        /// take precedence. The same holds for the drop limits below.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Attribute")]
        public int DrawCards=1;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops")]
        [Sirenix.OdinInspector.TitleGroup("Drops/Equipment",alignment:Sirenix.OdinInspector.TitleAlignments.Centered,indent:true)]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Equipment/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Max Equipment")]
        public int MaxEquipmentDrops=1;

        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Equipment/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Pools")]
        public int[] EquipmentPools;
        
        /// <summary>
        /// Prop drops use the same layout as equipment, under Drops/Prop/Content. The Special
        /// table, Max Prop, Max Rune and Pools share that group.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Prop/Content")]
        [Sirenix.OdinInspector.TableList(DrawScrollView = false), Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Special")]
        [Sirenix.OdinInspector.TitleGroup("Drops/Prop",alignment:Sirenix.OdinInspector.TitleAlignments.Centered,indent:true)]
        public ItemDropData[] PropDrops;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops")]
        [Sirenix.OdinInspector.TitleGroup("Drops/Prop",alignment:Sirenix.OdinInspector.TitleAlignments.Centered,indent:true)]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Prop/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Max Prop")]
        public int MaxPropDrops=6;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops")]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Prop/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Max Rune")]
        [Sirenix.OdinInspector.TitleGroup("Drops/Prop",alignment:Sirenix.OdinInspector.TitleAlignments.Centered,indent:true)]
        public int MaxRunes=1;

        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Drops/Prop/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Pools")]
        public int[] PropPools;
        
        /// <summary>
        /// The reward fields form their own centered Reward title group rather than sitting under
        /// Drops.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Reward/Content")]
        [Sirenix.OdinInspector.TableColumnWidth(250,false)]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Special")]
        [Sirenix.OdinInspector.TitleGroup("Reward",alignment:Sirenix.OdinInspector.TitleAlignments.Centered,indent:true)]
        [Sirenix.OdinInspector.TableList(DrawScrollView = false)]
        public ItemWeightData[] Rewards;
        
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Reward/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Pools")]
        public int[] RewardPools;

        /// <summary>
        /// The Base qualifier keeps this name from clashing with UnityEngine.RangeInt, which the
        /// UnityEngine import also brings into scope.
        /// </summary>
        [Sirenix.OdinInspector.ShowInInspector]
        [Sirenix.OdinInspector.VerticalGroup("Reward/Content")]
        [Sirenix.OdinInspector.HideLabel, Sirenix.OdinInspector.Title("Money")]
        public Base.RangeInt Money;
    }
}
