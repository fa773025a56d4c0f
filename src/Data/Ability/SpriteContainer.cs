/*
 * Holds id-tagged sprites in a Unity asset created from the DataBase/SpriteContainer menu, with
 * each sprite drawn as an Odin preview.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Ability
{
    
    [CreateAssetMenu(menuName = "DataBase/SpriteContainer")]
    public class SpriteContainer : ScriptableObject
    {
        [System.Serializable]
        public class SpriteIcon
        {
            public int Id;
            [PreviewField]
            public Sprite Sprite;
        }
        public List<SpriteIcon> Datas;
    }
}
