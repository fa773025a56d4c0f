/*
 * Defines the main story event table asset and its rows, each with an Id, a long description and a
 * list of pages shown as a table in the inspector.
 */
using System;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Data.Story
{
    [CreateAssetMenu(menuName = "DataBase/MainEvent")]
    public class MainEventList : ScriptableObjectP
    {
        public List<MainEvent> Datas;

        private int SortByItemDataId(MainEvent item1, MainEvent item2)
        {
            return item1.Id.CompareTo(item2.Id);
        }
    }

    [System.Serializable]
    public class MainEvent
    {
        [TableColumnWidth(70)]
        public int Id;

        [TableColumnWidth(200)]
        [Multiline(20)]
        public string Desc;

        [TableList]
        public List<SinglePage> Pages;
    }
}
