/*
 * Returns the Value of the IntegerValue table row with the given index.
 */
namespace Game
{
    public class GameInt
    {
        public static int GetInt(int index)
        {
            Table.IntegerValue data = Table.Manager.Get<Table.IntegerValue>(index);
            return data.Value;
        }
    }
}
