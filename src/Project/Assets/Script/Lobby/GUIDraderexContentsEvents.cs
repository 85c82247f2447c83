/*
 * Handles the hide event by calling Hide on the DraderexContents, Inventory and
 * LogicDraderexDetailInformation logic objects, in that order.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIDraderexContentsEvents : MonoBehaviour
    {
        public void OnHide()
        {
            var logic = IManager<LogicManager>.Instance.Get<DraderexContents>();
            logic.Hide();

            var inven = IManager<LogicManager>.Instance.Get<Inventory>();
            inven.Hide();

            var detail = IManager<LogicManager>.Instance.Get<LogicDraderexDetailInformation>();
            detail.Hide();
        }
    }
}
