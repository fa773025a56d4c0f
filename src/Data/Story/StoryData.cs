/*
 * Defines story pages, each with a background, localized text and a list of questions, plus an
 * asset that lists switch info entries.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Story
{
    [System.Serializable]
    public class SinglePage
    {
        [Sirenix.OdinInspector.TableColumnWidth(70)]
        [Sirenix.OdinInspector.PreviewField]
        public Sprite Bg;
        [RensaNix.SyreTia.Attributes.ShowLocalization]
        public LocalizedString Content;
        public List<Question> Questions;
    }

    [System.Serializable]
    public class Question
    {
        public float[] Event;
        public bool IfShowDetail;
        public string EventContent;
        public string ContentAfterAnswer;
    }

    [CreateAssetMenu(menuName = "DataBase/SwitchInfo")]
    public class SwitchInfoList : Map.ScriptableObjectP
    {
        public List<SwitchInfo> Datas;

        /// <summary>
        /// Compares two entries by ascending index; for example, index 2 sorts before index 5.
        /// </summary>
        private int SortByItemDataId(SwitchInfo item1, SwitchInfo item2)
        {
            return item1.index.CompareTo(item2.index);
        }
    }

    [System.Serializable]
    public class SwitchInfo
    {
        /// <summary>
        /// Field initializers give new entries index 0, null detail and cell counts, and -1 for
        /// eventIndex and putIndex.
        /// </summary>
        public int index=0;
        [RensaNix.SyreTia.Attributes.ShowLocalization]
        public LocalizedString[] detail=null;
        public int eventIndex=-1;
        public int[] cellCount=null;
        public int putIndex=-1;
    }
}
