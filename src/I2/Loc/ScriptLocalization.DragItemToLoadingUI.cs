/*
 * Supplies translated text as read-only static string properties, grouped into nested static
 * classes that run from the DragItem group through the LoadingUIManager group. Each getter only
 * hands a fixed key string to ScriptLocalization.Get, always with the same trailing arguments
 * true, 0, true, false, null, null, and returns whatever comes back. Keys are built from
 * Data/MapInScript, then the part of the nested class name after Data_MapInScript_, then the
 * property name, so Data_MapInScript_Learn.Yes reads Data/MapInScript/Learn/Yes. Nothing is cached
 * or shared between properties and no call order matters: every read is a fresh lookup.
 */
using I2.Loc;

namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class Data_MapInScript_DragItem
        {
            /// <summary>
            /// Drag-item terms start here. In this class and every class below, the key's third
            /// segment repeats the rest of the nested class name (here DragItem) and its last
            /// segment repeats the property name. Renaming the property leaves the key untouched,
            /// and editing the key leaves the name untouched, so the two can drift apart with no
            /// compile error.
            /// </summary>
            public static string DragEquipExist
            {
                // There is no backing field: the getter returns Get's result straight through, so
                // any change in what Get gives for this key shows up on the next read, while a
                // string a caller already kept is not updated. Reading the property in a loop or
                // every frame repeats the lookup each time.
                get
                {
                    // The key is a plain string literal, so a typo or a change of letter case
                    // makes a different key string and nothing at compile time catches it.
                    // Changing the trailing arguments in this one getter would make this term
                    // alone be fetched differently from all its neighbours.
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragEquipExist", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// These are properties, not const fields, so each read goes through Get and can return
            /// whatever Get currently gives; a const string would fix one text at compile time.
            /// </summary>
            public static string DragHaveSeen
            {
                get
                {
                    // Worked example: reading Data_MapInScript_DragItem.DragHaveSeen calls Get
                    // with Data/MapInScript/DragItem/DragHaveSeen, built from the prefix
                    // Data/MapInScript, the group DragItem and the term DragHaveSeen.
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragHaveSeen", true, 0, true, false, null, null);
                }
            }

            public static string DragItemSpecial
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragItemSpecial", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// DragItemUse and DragUseItem further down use the same words in another order and so
            /// point at two different keys; choosing the wrong one of the pair still compiles and
            /// simply yields the other term's text.
            /// </summary>
            public static string DragItemUse
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragItemUse", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Separate from ItemTipSell in the ItemTipUIManager class: the group segments differ,
            /// so the keys differ, and each text is looked up on its own.
            /// </summary>
            public static string DragSell
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragSell", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// DragUpdateOrNot and DragUpdateSucc below share a prefix but are independent keys;
            /// nothing here links them or sets the order in which they are read.
            /// </summary>
            public static string DragUpdateOrNot
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragUpdateOrNot", true, 0, true, false, null, null);
                }
            }

            public static string DragUpdateSucc
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragUpdateSucc", true, 0, true, false, null, null);
                }
            }

            public static string DragUseItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/DragUseItem", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// This name lacks the Drag prefix its siblings share, but the literal still puts it
            /// under the DragItem group; moving the property to another nested class would not
            /// change its key unless the literal is edited too.
            /// </summary>
            public static string ItemWithMaxHpCantUse
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/DragItem/ItemWithMaxHpCantUse", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Equip-bar terms. This nested class, like every class after the drag-item one, is
        /// declared without partial, so its members have to stay in this single declaration, while
        /// the drag-item class above is partial and may be spread over several.
        /// </summary>
        public static class Data_MapInScript_EquipBarUIManager
        {
            public static string EquipBarCantEquip
            {
                get
                {
                    // Same lookup pattern as the drag-item getters: only the group segment
                    // EquipBarUIManager and the term differ.
                    return ScriptLocalization.Get("Data/MapInScript/EquipBarUIManager/EquipBarCantEquip", true, 0, true, false, null, null);
                }
            }

            public static string EquipBarUnlock
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EquipBarUIManager/EquipBarUnlock", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Event description terms. Here the Event_ prefix belongs to both the property name and
        /// the key's last segment, giving keys such as Data/MapInScript/EventDescript/Event_Armor.
        /// Data_MapInScript_EventDescriptInMainEvent further down has many terms with the same
        /// names minus that prefix; those sit under another group and are therefore different keys
        /// with their own text.
        /// </summary>
        public static class Data_MapInScript_EventDescript
        {
            public static string Event_Armor
            {
                get
                {
                    // Changing the text stored for this key leaves EventDescriptInMainEvent's
                    // Armor untouched, since Get receives a different string for each.
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Armor", true, 0, true, false, null, null);
                }
            }

            public static string Event_ArmorContinue
            {
                get
                {
                    // ArmorContinue and ArmorToItem follow Armor as separate keys; the words after
                    // Armor are part of the term itself, not options passed to Get.
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_ArmorContinue", true, 0, true, false, null, null);
                }
            }

            public static string Event_ArmorToItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_ArmorToItem", true, 0, true, false, null, null);
                }
            }

            public static string Event_Attack
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Attack", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The Once variants, AttackOnce here and CritOnce below, are keys of their own beside
            /// Attack and Crit; no getter derives one from the other.
            /// </summary>
            public static string Event_AttackOnce
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_AttackOnce", true, 0, true, false, null, null);
                }
            }

            public static string Event_AvoidBattle
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_AvoidBattle", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// AvoidNegativeEvents has no counterpart in the EventDescriptInMainEvent class, so
            /// code pairing the two groups by name has nothing to match it with.
            /// </summary>
            public static string Event_AvoidNegativeEvents
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_AvoidNegativeEvents", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The CoinTo terms from CoinToChoose through CoinToStarve are listed in alphabetical
            /// order, like the rest of each class; keeping new terms in that order makes it easy to
            /// see which ones a group lacks.
            /// </summary>
            public static string Event_CoinToChoose
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToChoose", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The card terms come in cyan, purple and red variants in both CoinTo and Get forms,
            /// each with its own key; GetEachCard further down is one more key, not a combination
            /// of the three.
            /// </summary>
            public static string Event_CoinToCyanCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToCyanCard", true, 0, true, false, null, null);
                }
            }

            public static string Event_CoinToHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToHp", true, 0, true, false, null, null);
                }
            }

            public static string Event_CoinToItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string Event_CoinToPurpleCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToPurpleCard", true, 0, true, false, null, null);
                }
            }

            public static string Event_CoinToRedCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToRedCard", true, 0, true, false, null, null);
                }
            }

            public static string Event_CoinToStarve
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CoinToStarve", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Separate from EventManager's EventControlDiceStart: the two names share ControlDice
            /// but the keys differ in group and term, so each is looked up independently.
            /// </summary>
            public static string Event_ControlDice
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_ControlDice", true, 0, true, false, null, null);
                }
            }

            public static string Event_Crit
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Crit", true, 0, true, false, null, null);
                }
            }

            public static string Event_CritOnce
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_CritOnce", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// DropAnItem and DropAnReward are different terms; only DropAnReward has a same-named
            /// counterpart in the EventDescriptInMainEvent class.
            /// </summary>
            public static string Event_DropAnItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_DropAnItem", true, 0, true, false, null, null);
                }
            }

            public static string Event_DropAnReward
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_DropAnReward", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// EatAnItem, LoseAnItem, SetATreasure, StartABattle and StartCook exist only in this
            /// event group and have no unprefixed twin in the main-event group below.
            /// </summary>
            public static string Event_EatAnItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_EatAnItem", true, 0, true, false, null, null);
                }
            }

            public static string Event_EventNowEnd
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_EventNowEnd", true, 0, true, false, null, null);
                }
            }

            public static string Event_Gain
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Gain", true, 0, true, false, null, null);
                }
            }

            public static string Event_GetCyanCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_GetCyanCard", true, 0, true, false, null, null);
                }
            }

            public static string Event_GetEachCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_GetEachCard", true, 0, true, false, null, null);
                }
            }

            public static string Event_GetItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_GetItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string Event_GetPurpleCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_GetPurpleCard", true, 0, true, false, null, null);
                }
            }

            public static string Event_GetRedCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_GetRedCard", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Hp, HpMax and HpProb are three distinct keys, each fetched on its own; the
            /// main-event group adds HpMaxPercent and HpPercent, which this group lacks.
            /// </summary>
            public static string Event_Hp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Hp", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpMax
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpMax", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpProb
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpProb", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The HpTo terms share their endings Armor, AttackR, Choose, Coin, CritR and Item with
            /// StarveTo terms further down; each is still its own key and edits to one leave the
            /// other alone.
            /// </summary>
            public static string Event_HpToArmor
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToArmor", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpToAttackR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToAttackR", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpToChoose
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToChoose", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpToCoin
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToCoin", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpToCritR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToCritR", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpToItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToItem", true, 0, true, false, null, null);
                }
            }

            public static string Event_HpToStarve
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_HpToStarve", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The key here ends in ItemToCoins, plural, while the EventDescriptInMainEvent class
            /// has ItemToCoin, singular; code that builds one name from the other by dropping the
            /// Event_ prefix would miss this pair.
            /// </summary>
            public static string Event_ItemToCoins
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_ItemToCoins", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemToHp and ItemToItemOrEquip match their counterparts in the main-event group once
            /// the prefix is removed; only the coin term just above differs in form.
            /// </summary>
            public static string Event_ItemToHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_ItemToHp", true, 0, true, false, null, null);
                }
            }

            public static string Event_ItemToItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_ItemToItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string Event_LoseAnItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_LoseAnItem", true, 0, true, false, null, null);
                }
            }

            public static string Event_LowerThanARecoverHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_LowerThanARecoverHp", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// There is no MainEvent term in the EventDescriptInMainEvent class; this getter is the
            /// only one here that reads it.
            /// </summary>
            public static string Event_MainEvent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_MainEvent", true, 0, true, false, null, null);
                }
            }

            public static string Event_Money
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Money", true, 0, true, false, null, null);
                }
            }

            public static string Event_SetATreasure
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_SetATreasure", true, 0, true, false, null, null);
                }
            }

            public static string Event_StartABattle
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StartABattle", true, 0, true, false, null, null);
                }
            }

            public static string Event_StartCook
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StartCook", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The Starve terms from here to the end of the class follow the same pattern as the Hp
            /// ones above, each its own key under the EventDescript group.
            /// </summary>
            public static string Event_Starve
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_Starve", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// StarveProb and HpProb above are the only Prob terms in this group, and the
            /// main-event group has the same two.
            /// </summary>
            public static string Event_StarveProb
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveProb", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToArmor
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToArmor", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToAttackR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToAttackR", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToChoose
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToChoose", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToCoin
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToCoin", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToCritR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToCritR", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToHp", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToItem", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToItemOrEquip", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// One key covers the whole combined name; Get is not asked for an item, equip or
            /// monster term separately, so the combined text is a single entry under this exact
            /// term.
            /// </summary>
            public static string Event_StarveToItemOrEquipOrMonster
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToItemOrEquipOrMonster", true, 0, true, false, null, null);
                }
            }

            public static string Event_StarveToMonsterOrNoEvent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToMonsterOrNoEvent", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Last term of this group; StarveToMonsters and StarveToMonsterOrNoEvent above differ
            /// in plural and suffix and are separate keys.
            /// </summary>
            public static string Event_StarveToMonsters
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescript/Event_StarveToMonsters", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Event description terms for the main event. Names here drop the Event_ prefix and the
        /// group segment is EventDescriptInMainEvent, so Armor here and Event_Armor above never
        /// share a key. Terms with a Percent suffix appear only in this class.
        /// </summary>
        public static class Data_MapInScript_EventDescriptInMainEvent
        {
            public static string Armor
            {
                get
                {
                    // Worked example: Data_MapInScript_EventDescriptInMainEvent.Armor passes
                    // Data/MapInScript/EventDescriptInMainEvent/Armor to Get, whereas
                    // Data_MapInScript_EventDescript.Event_Armor passes
                    // Data/MapInScript/EventDescript/Event_Armor.
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/Armor", true, 0, true, false, null, null);
                }
            }

            public static string ArmorContinue
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/ArmorContinue", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ArmorPercent, AttackPercent, HpMaxPercent and HpPercent have no counterpart in the
            /// EventDescript class, so a caller choosing between the two groups by name needs its
            /// own case for them.
            /// </summary>
            public static string ArmorPercent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/ArmorPercent", true, 0, true, false, null, null);
                }
            }

            public static string ArmorToItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/ArmorToItem", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Attack and AttackOnce here correspond to Event_Attack and Event_AttackOnce above,
            /// with AttackPercent added; this getter has no fallback of its own to any other term.
            /// </summary>
            public static string Attack
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/Attack", true, 0, true, false, null, null);
                }
            }

            public static string AttackOnce
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/AttackOnce", true, 0, true, false, null, null);
                }
            }

            public static string AttackPercent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/AttackPercent", true, 0, true, false, null, null);
                }
            }

            public static string AvoidBattle
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/AvoidBattle", true, 0, true, false, null, null);
                }
            }

            public static string CoinToChoose
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToChoose", true, 0, true, false, null, null);
                }
            }

            public static string CoinToCyanCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToCyanCard", true, 0, true, false, null, null);
                }
            }

            public static string CoinToHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToHp", true, 0, true, false, null, null);
                }
            }

            public static string CoinToItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string CoinToPurpleCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToPurpleCard", true, 0, true, false, null, null);
                }
            }

            public static string CoinToRedCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToRedCard", true, 0, true, false, null, null);
                }
            }

            public static string CoinToStarve
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CoinToStarve", true, 0, true, false, null, null);
                }
            }

            public static string Crit
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/Crit", true, 0, true, false, null, null);
                }
            }

            public static string CritOnce
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/CritOnce", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// DropAnReward is the only drop term in this group; the DropAnItem of the
            /// EventDescript class has no match here.
            /// </summary>
            public static string DropAnReward
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/DropAnReward", true, 0, true, false, null, null);
                }
            }

            public static string GetCyanCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/GetCyanCard", true, 0, true, false, null, null);
                }
            }

            public static string GetEachCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/GetEachCard", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// GetItemOrEquip is one key for the combined name; it and CoinToItemOrEquip above are
            /// separate terms.
            /// </summary>
            public static string GetItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/GetItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string GetPurpleCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/GetPurpleCard", true, 0, true, false, null, null);
                }
            }

            public static string GetRedCard
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/GetRedCard", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Hp and HpMax sit beside their Percent forms as separate keys; the getter does no
            /// arithmetic or formatting, so any number shown with the text is up to the caller.
            /// </summary>
            public static string Hp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/Hp", true, 0, true, false, null, null);
                }
            }

            public static string HpMax
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpMax", true, 0, true, false, null, null);
                }
            }

            public static string HpMaxPercent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpMaxPercent", true, 0, true, false, null, null);
                }
            }

            public static string HpPercent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpPercent", true, 0, true, false, null, null);
                }
            }

            public static string HpProb
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpProb", true, 0, true, false, null, null);
                }
            }

            public static string HpToArmor
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToArmor", true, 0, true, false, null, null);
                }
            }

            public static string HpToAttackR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToAttackR", true, 0, true, false, null, null);
                }
            }

            public static string HpToChoose
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToChoose", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// HpToCoin here and StarveToCoin below end in Coin, singular, unlike Event_ItemToCoins
            /// in the other group; each literal carries whichever form its term uses.
            /// </summary>
            public static string HpToCoin
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToCoin", true, 0, true, false, null, null);
                }
            }

            public static string HpToCritR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToCritR", true, 0, true, false, null, null);
                }
            }

            public static string HpToItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToItem", true, 0, true, false, null, null);
                }
            }

            public static string HpToStarve
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/HpToStarve", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Singular ItemToCoin here against the plural Event_ItemToCoins in the EventDescript
            /// class; the literal must keep this exact form to reach its term.
            /// </summary>
            public static string ItemToCoin
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/ItemToCoin", true, 0, true, false, null, null);
                }
            }

            public static string ItemToHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/ItemToHp", true, 0, true, false, null, null);
                }
            }

            public static string ItemToItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/ItemToItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string Money
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/Money", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Starve, StarveProb and the StarveTo terms below mirror the Event_-prefixed ones in
            /// the EventDescript class, but edits to one group's text do not carry over to the
            /// other.
            /// </summary>
            public static string Starve
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/Starve", true, 0, true, false, null, null);
                }
            }

            public static string StarveProb
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveProb", true, 0, true, false, null, null);
                }
            }

            public static string StarveToArmor
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToArmor", true, 0, true, false, null, null);
                }
            }

            public static string StarveToAttackR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToAttackR", true, 0, true, false, null, null);
                }
            }

            public static string StarveToChoose
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToChoose", true, 0, true, false, null, null);
                }
            }

            public static string StarveToCoin
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToCoin", true, 0, true, false, null, null);
                }
            }

            public static string StarveToCritR
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToCritR", true, 0, true, false, null, null);
                }
            }

            public static string StarveToHp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToHp", true, 0, true, false, null, null);
                }
            }

            public static string StarveToItem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToItem", true, 0, true, false, null, null);
                }
            }

            public static string StarveToItemOrEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToItemOrEquip", true, 0, true, false, null, null);
                }
            }

            public static string StarveToItemOrEquipOrMonster
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToItemOrEquipOrMonster", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// StarveToMonsterOrNoEvent and StarveToMonsters differ in number and suffix; the
            /// literal must match its term letter for letter.
            /// </summary>
            public static string StarveToMonsterOrNoEvent
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToMonsterOrNoEvent", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Last term of this group; like each getter here it repeats the lookup on every read.
            /// </summary>
            public static string StarveToMonsters
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventDescriptInMainEvent/StarveToMonsters", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Event manager terms, kept apart from the event description groups above, so
        /// EventControlDiceStart and Event_ControlDice never resolve to the same key.
        /// </summary>
        public static class Data_MapInScript_EventManager
        {
            public static string EventControlDiceStart
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventManager/EventControlDiceStart", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The getter fills in no values: only the key and the fixed arguments reach Get, so
            /// any substitution into the returned text is left to the code that reads it.
            /// </summary>
            public static string EventKeepFormat
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/EventManager/EventKeepFormat", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Item tip terms. Each name starts with ItemTip and, as elsewhere, the key repeats the
        /// name exactly after Data/MapInScript/ItemTipUIManager.
        /// </summary>
        public static class Data_MapInScript_ItemTipUIManager
        {
            public static string ItemTipEquip
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipEquip", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipEquipDesc
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipEquipDesc", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipFormatCompare
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipFormatCompare", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipFormatCompare and ItemTipFormatCompareEquiped are separate keys, and this
            /// property's spelling is copied into its literal exactly; changing the spelling of
            /// only the property or only the literal separates them, and only the literal decides
            /// which term Get sees.
            /// </summary>
            public static string ItemTipFormatCompareEquiped
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipFormatCompareEquiped", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// The ItemTipFormat terms are fetched like any other; nothing in these getters fills
            /// in values or picks among them.
            /// </summary>
            public static string ItemTipFormatFood
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipFormatFood", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipFormatLegend and ItemTipFormatPassive are separate from each other and from
            /// ItemTipFormatFood above; which one applies is decided wherever the properties are
            /// read.
            /// </summary>
            public static string ItemTipFormatLegend
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipFormatLegend", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipFormatPassive
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipFormatPassive", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipFormatProperty and ItemTipProp further down are distinct keys despite the
            /// related names.
            /// </summary>
            public static string ItemTipFormatProperty
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipFormatProperty", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipGem and ItemTipGemDesc, like the Equip pair above, are two keys rather than
            /// one term with a suffix added by code.
            /// </summary>
            public static string ItemTipGem
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipGem", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipGemDesc
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipGemDesc", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipLock
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipLock", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipNeedFood is separate from ItemTipFormatFood above even though both mention
            /// food; only the literal decides which term is fetched.
            /// </summary>
            public static string ItemTipNeedFood
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipNeedFood", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipNotId
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipNotId", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipNotShow
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipNotShow", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipProp
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipProp", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipRune, like ItemTipGem and ItemTipEquip, is a single key; there is no RuneDesc
            /// term in this class.
            /// </summary>
            public static string ItemTipRune
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipRune", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipSell
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipSell", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// ItemTipUnLock is written with a capital L while ItemTipUnlockBuildCondition below
            /// uses a lower-case l; each literal keeps its own case, and changing it gives a
            /// different key string.
            /// </summary>
            public static string ItemTipUnLock
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipUnLock", true, 0, true, false, null, null);
                }
            }

            public static string ItemTipUnlockBuildCondition
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipUnlockBuildCondition", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Last item tip term; it is fetched with the same fixed arguments as the Format terms,
            /// so this getter treats it no differently.
            /// </summary>
            public static string ItemTipWithoutPara
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/ItemTipUIManager/ItemTipWithoutPara", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Terms under the Learn group. Names such as Yes, No and Known are short, but each key
        /// still carries the full Data/MapInScript/Learn path, so they do not collide with
        /// same-named terms in any other group.
        /// </summary>
        public static class Data_MapInScript_Learn
        {
            public static string BuildUpInfo
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/BuildUpInfo", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// GoNextLevel, GoOnContinue, GoToBoss and GoToUseProps are independent keys; nothing
            /// here ties one of them to a game state, that choice belongs to the caller.
            /// </summary>
            public static string GoNextLevel
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/GoNextLevel", true, 0, true, false, null, null);
                }
            }

            public static string GoOnContinue
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/GoOnContinue", true, 0, true, false, null, null);
                }
            }

            public static string GoToBoss
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/GoToBoss", true, 0, true, false, null, null);
                }
            }

            public static string GoToUseProps
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/GoToUseProps", true, 0, true, false, null, null);
                }
            }

            public static string Known
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/Known", true, 0, true, false, null, null);
                }
            }

            public static string LearnInfo
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/LearnInfo", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Worked example: Data_MapInScript_Learn.No passes Data/MapInScript/Learn/No to Get; a
            /// No term in another group would need a different path and would not be reached
            /// through this property.
            /// </summary>
            public static string No
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/No", true, 0, true, false, null, null);
                }
            }

            public static string Yes
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/Learn/Yes", true, 0, true, false, null, null);
                }
            }
        }

        /// <summary>
        /// Terms under the LoadingUIManager group, including a numbered LoadingStart series.
        /// </summary>
        public static class Data_MapInScript_LoadingUIManager
        {
            public static string LoadingAdd
            {
                get
                {
                    // LoadingAdd is read on its own; nothing in this class combines it with the
                    // LoadingStart terms.
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingAdd", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// LoadingFirstTime is a plain term; deciding when it applies is left to the caller, as
            /// the getter takes no input.
            /// </summary>
            public static string LoadingFirstTime
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingFirstTime", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// LoadingFormat has its own key, separate from the numbered start terms, and reading
            /// it has no effect on which of those a caller picks.
            /// </summary>
            public static string LoadingFormat
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingFormat", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// LoadingStart_0 through LoadingStart_4 are five separate properties, not an indexed
            /// list. A caller picking one by number must map the number to a property itself; for
            /// example index 2 maps to LoadingStart_2 and key
            /// Data/MapInScript/LoadingUIManager/LoadingStart_2, while index 5 has no property at
            /// all.
            /// </summary>
            public static string LoadingStart_0
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingStart_0", true, 0, true, false, null, null);
                }
            }

            public static string LoadingStart_1
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingStart_1", true, 0, true, false, null, null);
                }
            }

            public static string LoadingStart_2
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingStart_2", true, 0, true, false, null, null);
                }
            }

            public static string LoadingStart_3
            {
                get
                {
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingStart_3", true, 0, true, false, null, null);
                }
            }

            /// <summary>
            /// Highest numbered start term here; a further entry needs its own property with a
            /// matching literal, since nothing generates these getters from the numbers.
            /// </summary>
            public static string LoadingStart_4
            {
                get
                {
                    // Like every getter here, this one sends nothing but its literal key and the
                    // shared arguments, and holds no state between calls.
                    return ScriptLocalization.Get("Data/MapInScript/LoadingUIManager/LoadingStart_4", true, 0, true, false, null, null);
                }
            }
        }
    }
}
