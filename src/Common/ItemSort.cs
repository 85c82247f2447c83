/*
 * Orders inventory item lists for display. Comparison delegates each hold a primary key with
 * tie-breakers, one ascending form and one descending form that swaps its arguments. The keys are
 * Data.Index, ID, name text, grade, level, attack, defense, HP, critical and strengthen level.
 * Every public sorter except Index follows the same path. GetSortItems copies out the DRADEREX
 * items that pass the unit-property filter, List.Sort orders that copy with the comparer chosen by
 * the direction, and InsertOtherSortItems appends every non-DRADEREX input item in its original
 * order. Index drops eggs, sorts by Data.Index alone and takes no filter or direction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Game.Lobby;
using Share;
using Game.User;

namespace Game
{
    /// <summary>
    /// It has no instance members and keeps no state between calls; every comparer and sorter is
    /// static.
    /// </summary>
    public class ItemSort
    {
        /// <summary>
        /// Ascending by Data.Index, then by Level when the indexes match; only Index() uses it.
        /// Like every comparer here, it casts both arguments to DraderexItem and reads their fields
        /// directly, so callers must pass only such items.
        /// </summary>
        static System.Comparison<Game.User.IItem>itemIndex = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            //색인순에 따른 _정렬처리.
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int index = di1.Data.Index.CompareTo(di2.Data.Index);
            if (index == 0)
            {
                //색인순이 같다면..레벨 순으로 정렬처리.
                index = di1.Level.CompareTo(di2.Level);
            }
            return index;
        };

        /// <summary>
        /// Ascending by ID, then Level. For IDs 7 and 9 it returns a negative value, so the ID-7
        /// item comes first. Two items with equal ID and Level compare as 0, and because List.Sort
        /// is not stable they may end in either order.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemTime = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
               
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int compare = di1.ID.CompareTo(di2.ID);
            if (compare == 0)
            {                
                compare = di1.Level.CompareTo(di2.Level);
            }
            return compare;
        };


        static System.Comparison<Game.User.IItem> itemTimeHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
              
            Game.User.DraderexItem d_kv1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem d_kv2 = kv2 as Game.User.DraderexItem;
            // Descending form of itemTime: the second argument's ID is compared against the
            // first's, reversing the sign. For (ID 7, ID 9) the result is positive, so the ID-9
            // item comes first, and the Level tie-break is reversed the same way.
            int compare = d_kv2.ID.CompareTo(d_kv1.ID);
            if (compare == 0)
            {                 
                compare = d_kv2.Level.CompareTo(d_kv1.Level);
            }            
            return compare;
        };

        //////////////name
        static System.Comparison<Game.User.IItem> itemName = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
                
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            // Ascending by the string GameText.GetText returns for Data.NameStringIndex, then by
            // Level. String.CompareTo uses the current culture's rules, so the order depends both
            // on the returned text and on that culture.
            int name = GameText.GetText(di1.Data.NameStringIndex).CompareTo(GameText.GetText(di2.Data.NameStringIndex));
            if (name == 0)
            {                 
                name = di1.Level.CompareTo(di2.Level);
            }           
            return name;
        };


        static System.Comparison<Game.User.IItem> itemNameHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {           
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            // Same keys as itemName with both the text comparison and the Level tie-break
            // reversed, so names run in descending order.
            int name = GameText.GetText(di2.Data.NameStringIndex).CompareTo(GameText.GetText(di1.Data.NameStringIndex));
            if (name == 0)
            {
                name = di2.Level.CompareTo(di1.Level);
            }         
            return name;
        };

        //////////////grade
        static System.Comparison<Game.User.IItem> itemGrade = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            // Ascending by Data.EvGrade; equal grades fall back to the item's Index() value and
            // then to Level, so each grade forms one block ordered inside.
            int grade = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
            if (grade == 0)
            {
                grade = di1.Index().CompareTo(di2.Index());
                if (grade == 0)
                {                    
                    grade = di1.Level.CompareTo(di2.Level);
                }
            }
            return grade;
        };

        static System.Comparison<Game.User.IItem> itemGradeHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {                
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            // Descending counterpart of itemGrade: all three keys, grade, Index() and Level,
            // compare the second argument against the first.
            int grade = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
            if (grade == 0)
            {
                grade = di2.Index().CompareTo(di1.Index());
                if (grade == 0)
                {            
                    grade = di2.Level.CompareTo(di1.Level);
                }
            }
            return grade;
        };

        //////////////level
        static System.Comparison<Game.User.IItem> itemLevel = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
              
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            // Ascending by Level first, then EvGrade, then Index(). Example: two level-5 items
            // with grades 2 and 3 return a negative value, so the grade-2 item comes first.
            int level = di1.Level.CompareTo(di2.Level);
            if (level == 0)
            {
                level = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
                if (level == 0)
                {
                    level = di1.Index().CompareTo(di2.Index());
                }
            }
            return level;
        };


        static System.Comparison<Game.User.IItem> itemLevelHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
                
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            // Descending counterpart of itemLevel: the highest Level comes first, and ties go to
            // the higher EvGrade, then the higher Index().
            int level = di2.Level.CompareTo(di1.Level);
            if (level == 0)
            {
                level = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
                if (level == 0)
                {
                    level = di2.Index().CompareTo(di1.Index());
                }
            }
            return level;
        };

     
        /// <summary>
        /// The attack, defense, HP, critical and strengthen-level comparers share one shape. They
        /// compare the stat first, then EvGrade, then Index(), then Level, so only items equal on
        /// all four keys compare as 0.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemAttck = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {            
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int attack = di1.Attack.CompareTo(di2.Attack);
            if (attack == 0)
            {                
                attack = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
                if (attack == 0)
                {                    
                    attack = di1.Index().CompareTo(di2.Index());
                    if (attack == 0)
                    {                     
                        attack = di1.Level.CompareTo(di2.Level);
                    }
                }
            }                    
            return attack;
        };

        /// <summary>
        /// Descending attack order: each of the four keys is compared from the second argument, so
        /// the highest attack comes first. Ties go to the higher grade, then the higher Index(),
        /// then the higher Level.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemAttckHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {            
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int attack = di2.Attack.CompareTo(di1.Attack);
            if (attack == 0)
            {
                attack = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
                if (attack == 0)
                {
                    attack = di2.Index().CompareTo(di1.Index());
                    if (attack == 0)
                    {
                        attack = di2.Level.CompareTo(di1.Level);
                    }
                }
            }       
            return attack;
        };

        /// <summary>
        /// Ascending by Defense with the shared EvGrade, Index(), Level tie-break chain.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemDefence = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int defence = di1.Defense.CompareTo(di2.Defense);
            if (defence == 0)
            {                 
                defence = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
                if (defence == 0)
                {
                    defence = di1.Index().CompareTo(di2.Index());
                    if (defence == 0)
                    {
                        defence = di1.Level.CompareTo(di2.Level);
                    }
                }
            }
            return defence;
        };

        /// <summary>
        /// Descending by Defense; every tie-break is reversed as well.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemDefenceHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int defence = di2.Defense.CompareTo(di1.Defense);
            if (defence == 0)
            {
                defence = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
                if (defence == 0)
                {
                    defence = di2.Index().CompareTo(di1.Index());
                    if (defence == 0)
                    {
                        defence = di2.Level.CompareTo(di1.Level);
                    }
                }
            }
            return defence;
        };


        /// <summary>
        /// Ascending by HP with the shared EvGrade, Index(), Level tie-break chain.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemHP = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int hp = di1.HP.CompareTo(di2.HP);
            if (hp == 0)
            {
                hp = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
                if (hp == 0)
                {
                    hp = di1.Index().CompareTo(di2.Index());
                    if (hp == 0)
                    {
                        hp = di1.Level.CompareTo(di2.Level);
                    }
                }
            }
            return hp;
        };


        /// <summary>
        /// Descending by HP; every tie-break is reversed as well.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemHPHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int hp = di2.HP.CompareTo(di1.HP);
            if (hp == 0)
            {
                hp = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
                if (hp == 0)
                {
                    hp = di2.Index().CompareTo(di1.Index());
                    if (hp == 0)
                    {
                        hp = di2.Level.CompareTo(di1.Level);
                    }
                }
            }
            return hp;
        };


        /// <summary>
        /// Ascending by Critical with the shared EvGrade, Index(), Level tie-break chain.
        /// </summary>
        static System.Comparison<Game.User.IItem> CriticalLOW = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int standard = di1.Critical.CompareTo(di2.Critical);
            if (standard == 0)
            {
                standard = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
                if (standard == 0)
                {
                    standard = di1.Index().CompareTo(di2.Index());
                    if (standard == 0)
                    {
                        standard = di1.Level.CompareTo(di2.Level);
                    }
                }
            }
            return standard;
        };


        /// <summary>
        /// Descending by Critical; every tie-break is reversed as well.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemCriticalHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
      
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int standard = di2.Critical.CompareTo(di1.Critical);
            if (standard == 0)
            {                          
                standard = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
                if (standard == 0)
                {
                    standard = di2.Index().CompareTo(di1.Index());
                    if (standard == 0)
                    {
                        standard = di2.Level.CompareTo(di1.Level);
                    }
                }
            }          
            return standard;
        };

        /// <summary>
        /// Ascending by StrengthenLevel with the shared EvGrade, Index(), Level tie-break chain.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemStrLV = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {
           
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int standard = di1.StrengthenLevel.CompareTo(di2.StrengthenLevel);
            if (standard == 0)
            {
                standard = di1.Data.EvGrade.CompareTo(di2.Data.EvGrade);
                if (standard == 0)
                {
                    standard = di1.Index().CompareTo(di2.Index());
                    if (standard == 0)
                    {
                        standard = di1.Level.CompareTo(di2.Level);
                    }
                }
            }
            return standard;
        };


        /// <summary>
        /// Descending by StrengthenLevel; every tie-break is reversed as well.
        /// </summary>
        static System.Comparison<Game.User.IItem> itemStrLVHigh = (Game.User.IItem kv1, Game.User.IItem kv2) =>
        {            
            Game.User.DraderexItem di1 = kv1 as Game.User.DraderexItem;
            Game.User.DraderexItem di2 = kv2 as Game.User.DraderexItem;
            int standard = di2.StrengthenLevel.CompareTo(di1.StrengthenLevel);
            if (standard == 0)
            {
                standard = di2.Data.EvGrade.CompareTo(di1.Data.EvGrade);
                if (standard == 0)
                {
                    standard = di2.Index().CompareTo(di1.Index());
                    if (standard == 0)
                    {
                        standard = di2.Level.CompareTo(di1.Level);
                    }
                }
            }
            return standard;
        };

        /// <summary>
        /// Produces a new list with eggs removed, DRADEREX items first and sorted by itemIndex, and
        /// every other item after them in input order. Unlike the sorters below, it applies no
        /// property filter and no direction.
        /// </summary>
        public static List<IItem> Index(List<IItem> itemList)
        {
           
            // An empty input is returned as the same list object, not as a copy.
            if (itemList.Count == 0)
            {
                return itemList;
            }

            // Only the first element is checked. If it is an egg-room entry, the whole list is
            // treated as an egg-room list and returned unchanged as the same object.
            IItem item = itemList.ElementAt(0);
            if (item.Type == E_Type.EGGROOM_OVERPERCENT || item.Type == E_Type.EGGROOM_TIME)
            {
                return itemList;
            }

            List<Game.User.IItem> lItem = new List<Game.User.IItem>();
            List<Game.User.IItem> lOther = new List<Game.User.IItem>();
            // Eggs are skipped here and never added back. For an input of [DRADEREX A, EGG, other
            // B], the result holds A and B only.
            foreach (var item1 in itemList)
            {
                if (item1.Type == Share.E_Type.EGG)
                {
                    continue;
                }
                if (item1.Type != Share.E_Type.DRADEREX)
                {
                    lOther.Add(item1);
                    continue;
                }
                lItem.Add(item1);
            }           
            // Sorting before AddRange keeps the non-DRADEREX items out of the comparer, which
            // reads DraderexItem fields. It also leaves those items at the end in their original
            // relative order.
            lItem.Sort(itemIndex);
            lItem.AddRange(lOther);
            return lItem;
        }

        /// <summary>
        /// Maps a unit's property to the matching filter value. DATA, VIRUS, VACCINE and NONE each
        /// have their own value; any other property maps to IS_DEFAUL.
        /// </summary>
        protected static e_DraderexSortType CovertSortTypeFromUnitType(E_UnitProperty UnitType)
        {
            switch (UnitType)
            {
                case E_UnitProperty.DATA:
                    return e_DraderexSortType.IS_DAT;
                case E_UnitProperty.VIRUS:
                    return e_DraderexSortType.IS_VIR;
                case E_UnitProperty.VACCINE:
                    return e_DraderexSortType.IS_VAC;
                case E_UnitProperty.NONE:
                    return e_DraderexSortType.IS_NOATR;
                default:
                    return e_DraderexSortType.IS_DEFAUL;
            }
        }


        /// <summary>
        /// Builds the list that the public sorters reorder, holding only the DRADEREX items that
        /// pass the filter. Apart from the empty case, the result is a new list, so sorting it
        /// leaves the caller's list untouched.
        /// </summary>
        protected static List<IItem> GetSortItems(List<IItem> itemList, e_DraderexSortType DraderexSortType)
        {
            // An empty input comes back as the same list; the caller's later append loop then has
            // nothing to add.
            if (itemList.Count == 0)
            {
                return itemList;
            }

            IItem item = itemList.ElementAt(0);
            // If the first item is an egg-room entry, nothing is selected, and the caller then
            // appends every non-DRADEREX item. A list made only of egg-room entries therefore
            // comes back with the same items in the same order.
            if (item.Type == E_Type.EGGROOM_OVERPERCENT || item.Type == E_Type.EGGROOM_TIME)
            {
                return new List<IItem>();
            }

            List<Game.User.IItem> lItem = new List<Game.User.IItem>();
            foreach (var item1 in itemList)
            {
                // Eggs and other non-DRADEREX types are left out here, but InsertOtherSortItems
                // appends them afterwards. So in these sorters eggs end up after the sorted units
                // rather than being dropped as in Index().
                if (item1.Type == Share.E_Type.EGG)
                {                   
                    continue;
                }
                if (item1.Type != Share.E_Type.DRADEREX)
                {
                    continue;
                }

                //type이 다른것들은 모두 무시..
                DraderexItem draderex = item1 as Game.User.DraderexItem;
                // Items whose Data.TabIndex is 2 or more bypass the property check and are always
                // kept. Every item is kept when the filter is IS_DEFAUL.
                if (draderex.Data.TabIndex >= 2 ||
                    DraderexSortType == e_DraderexSortType.IS_DEFAUL)
                {
                    lItem.Add(item1);
                }
                else
                {
                    // Otherwise the item is kept only when its converted property equals the
                    // filter. A property that converts to IS_DEFAUL can never match here, since an
                    // IS_DEFAUL filter was handled above, so such items are excluded whenever a
                    // specific filter is chosen.
                    e_DraderexSortType SortType;
                    SortType = CovertSortTypeFromUnitType(draderex.Data.UnitProperty);
                   
                    if (SortType == DraderexSortType)
                    {
                        lItem.Add(item1);
                    }
                }
            }
            return lItem;
        }

        /// <summary>
        /// Appends to sortList every item of itemList whose Type is not DRADEREX, in input order.
        /// DRADEREX items that GetSortItems filtered out are therefore missing from the final
        /// result, not moved to the end.
        /// </summary>
        protected static void InsertOtherSortItems(ref List<IItem> sortList, List<IItem> itemList)
        {
            foreach (var item1 in itemList)
            {          
                if (item1.Type == Share.E_Type.DRADEREX)
                {                   
                    continue;
                }
                sortList.Add(item1);
            }          
        }

        /// <summary>
        /// Selects the filtered DRADEREX items, orders them by ID in the requested direction, then
        /// appends the rest. Every public sorter below follows these same three steps, differing
        /// only in its pair of comparers.
        /// </summary>
        public static List<IItem> Time(List<IItem> itemList, e_DraderexSortType DraderexSortType,e_InvenPropertyType property)
        {
               
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);           
            // A direction other than IPS_LOW or IPS_HIGH skips sorting, leaving the filtered items
            // in input order.
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemTime);
                    break;
                case e_InvenPropertyType.IPS_HIGH:

                    lItem.Sort(itemTimeHigh);
                    break;
            }

            // Appending only after the sort keeps non-DRADEREX items away from the comparers,
            // which cast every argument to DraderexItem.
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by localized name in the requested direction, with Level breaking
        /// ties; other items follow unsorted.
        /// </summary>
        public static List<IItem> Name(List<IItem> itemList, e_DraderexSortType DraderexSortType,e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);            
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemName);
                    break;
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemNameHigh);
                    break;
            }

            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by EvGrade with Index() and Level as tie-breaks; other items follow
        /// unsorted.
        /// </summary>
        public static List<IItem> Grade(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemGrade);
                    break;
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemGradeHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by Level with EvGrade and Index() as tie-breaks; other items follow
        /// unsorted.
        /// </summary>
        public static List<IItem> Level(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemLevel);
                    break;
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemLevelHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }


        /// <summary>
        /// Filters, then sorts by Attack using the four-key chain; other items follow unsorted.
        /// </summary>
        public static List<IItem> Attack(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemAttck);
                    break; 
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemAttckHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by Defense using the four-key chain; other items follow unsorted.
        /// </summary>
        public static List<IItem> Defense(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemDefence);
                    break;

                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemDefenceHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by HP using the four-key chain; other items follow unsorted.
        /// </summary>
        public static List<IItem> Hp(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemHP);
                    break;
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemHPHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by Critical; IPS_LOW uses CriticalLOW and IPS_HIGH uses
        /// itemCriticalHigh.
        /// </summary>
        public static List<IItem> Critical(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(CriticalLOW);
                    break;
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemCriticalHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }

        /// <summary>
        /// Filters, then sorts by StrengthenLevel using the four-key chain; other items follow
        /// unsorted.
        /// </summary>
        public static List<IItem> Strenthen(List<IItem> itemList, e_DraderexSortType DraderexSortType, e_InvenPropertyType property)
        {            
            List<IItem> lItem = GetSortItems(itemList, DraderexSortType);          
            switch (property)
            {
                case e_InvenPropertyType.IPS_LOW:
                    lItem.Sort(itemStrLV);
                    break;
                case e_InvenPropertyType.IPS_HIGH:
                    lItem.Sort(itemStrLVHigh);
                    break;
            }
            InsertOtherSortItems(ref lItem, itemList);
            return lItem;
        }
    }
}
