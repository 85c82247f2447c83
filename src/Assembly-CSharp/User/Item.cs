/*
 * Adapts a table item row to the IItem interface by reading the index, the name and description
 * string indices, and the sell money from Data.
 */
using UnityEngine;

namespace Game.User
{
    public class Item : IItem
    {
        private Table.Item m_data = null;

        public Table.Item Data { get { return m_data; } set { m_data = value; } }

        #region Inherited Functions
        /// <summary>
        /// Data must be assigned first, because every override dereferences it.
        /// </summary>
        public override int Index()
        {
            return m_data.Index;
        }

        public override int GetNameStringIndex()
        {
            return m_data.NameStringIndex;
        }

        public override int GetDescStringIndex()
        {
            return m_data.DescStringIndex;
        }

        public override int GetSellMoney()
        {
            return m_data.SellMoney;
        }
        #endregion
    }
}
