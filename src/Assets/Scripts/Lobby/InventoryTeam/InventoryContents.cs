/*
 * Thin controller for the inventory contents panel that forwards slot selection and tab refreshes
 * to the lobby Inventory controller. OnBegin must run first: it fetches the panel and the
 * Inventory instance from the logic manager, then places the panel at the origin, hidden.
 */
using Game.User;
using Game.Network;


namespace Game.Lobby
{
    public class InventoryContents : GameLogicIElement
    {
        private GUIInventoryContents m_uiContents = null;
        private Inventory m_inventory = null;

        public Share.E_Type SelectItemType
        {
            get;
            set;
        }

        public void Show()
        {
            m_uiContents.Show();
        }

        public void Hide()
        {
            m_uiContents.Hide();
        }

        public void OnSelecedItem(GUIItemInfo info)
        {
            m_inventory.OnSelectItem(info.ID);
        }

        /// <summary>
        /// Always refreshes in common mode, so the decomposition view is used whenever the
        /// Inventory's content type is DECOMP.
        /// </summary>
        public void UpdateInventory(Share.Const_Inventory.E_Type type)
        {
            m_inventory.InventoryUpdate(eTeamUseType.TS_COMMON, type);
        }

        public override void OnBegin()
        {
            m_uiContents = this.GetGUIElement<GUIInventoryContents>(-1, string.Empty);

            m_inventory = IManager<LogicManager>.Instance.Get<Inventory>();

            m_uiContents.transform.position = UnityEngine.Vector3.zero;
            m_uiContents.Hide();
        }
        public override void OnUpdate()
        {

        }
        public override void OnEnd()
        {

        }
    }
}
