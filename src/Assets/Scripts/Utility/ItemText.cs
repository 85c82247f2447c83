/*
 * Turns an item type and index into display text. For unit and material types it looks up the row
 * in Table.Manager and resolves its string key through GameText. For money and carat types it
 * treats index as the amount and builds the text directly.
 */
namespace Game.SceneUtility
{
    public class ItemText
    {
        public static string GetName(Share.E_Type itemType, int index, int value = 0)
        {
            // Stays 0 for EGG and for any type the switch does not list, so those types resolve
            // GameText key 0.
            int stringIndex = 0;
            switch (itemType)
            {
                case Share.E_Type.DRADEREX:
                    {
                        stringIndex = Table.Manager.Get<Table.Unit>(index).NameStringIndex;
                        break;
                    }
                case Share.E_Type.EGG:
                    {
                        break;
                    }
                case Share.E_Type.MATERIAL:
                    {
                        var item = Table.Manager.Get<Table.Item>(index);
                        // A missing material row is logged and yields an empty name instead of
                        // reading NameStringIndex.
                        if (item == null) { 
                            Log.Write("itemType = " + itemType + "   index = " + index);
                            return string.Empty; 
                        }
                        
                        stringIndex = Table.Manager.Get<Table.Item>(index).NameStringIndex;
                        break;
                    }
                case Share.E_Type.MONEY:
                    {
                        // Here index is the amount, so an index of 500 returns "500 GOLD".
                        return string.Format("{0} GOLD", index);
                    }
                case Share.E_Type.CARAT:
                    {
                        return string.Format("{0} CARAT", index);
                    }
            }
            return GameText.GetText(stringIndex);
        }

        public static string GetDescription(Share.E_Type itemType, int index)
        {
            int stringIndex = 0;
            switch (itemType)
            {
                case Share.E_Type.DRADEREX:
                    {
                        // Unlike the material name lookup, this reads DescStringIndex with no null
                        // check on the returned row.
                        stringIndex = Table.Manager.Get<Table.Unit>(index).DescStringIndex;
                        break;
                    }
                case Share.E_Type.EGG:
                    {
                        break;
                    }
                case Share.E_Type.MATERIAL:
                    {
                        stringIndex = Table.Manager.Get<Table.Item>(index).DescStringIndex;
                        break;
                    }
                // Currency types have no description, so both return an empty string instead of a
                // table lookup.
                case Share.E_Type.MONEY:
                case Share.E_Type.CARAT:
                    {
                        return string.Empty;
                    }
            }
            return GameText.GetText(stringIndex);
        }


    }
}
