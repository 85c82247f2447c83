/*
 * Runs the collection detail screen for one unit, shown as an overview. PushCollectionEvo stores
 * the chosen unit index on the managed instance before pushing it. OnBegin then gets the GUI and
 * renderer and applies that index. OnEnd and Hide hide the rendered model along with the GUI.
 */
using UnityEngine;

using Game.User;
using Game.Table;
using Game.GUI;
using Game.Effect;
using Game.Sound;

namespace Game.Lobby
{
    public class LogicCollectionEvo : GameLogicIElement
    {
        GUICollectionEvo m_uiCollectionEvo;
        RenderCollection m_render;

        public int SelectIndex { get; set; }

        public LogicCollectionEvo()
        {
            MyLogicState = LogicState.CollectionEvo;
            IsOverView = true;
        }

        /// <summary>
        /// Uses the GUI and renderer, so it needs OnBegin to have run first. The GUI index is set
        /// even for an unknown unit, but the model is only drawn when the table row exists.
        /// </summary>
        public void SetSelectIndex(int nIndex) {
            SelectIndex = nIndex;

            m_uiCollectionEvo.SelectedIndex = nIndex;

            Table.Unit item = Table.Manager.Get<Table.Unit>(SelectIndex);
            if (null == item)
                return;

            m_render.ShowDraderex(item.UnitPath);
        }

        public override void OnBegin()
        {
            m_uiCollectionEvo = this.GetGUIElement<GUICollectionEvo>(-1, string.Empty);

            m_render = RenderManager.Get<RenderCollection>();

            SetSelectIndex(SelectIndex);
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            RemoveGUIElement();

            m_render.Hide();
        }

        public void Show()
        {
            m_uiCollectionEvo.SelectedIndex = SelectIndex;

            m_uiCollectionEvo.Show();
        }

        public void Hide()
        {
            m_uiCollectionEvo.Hide();

            m_render.Hide();
        }

        public void Refresh()
        {
            m_uiCollectionEvo.UISetting();
        }

        public static void PushCollectionEvo(int selectindex)
        {
            var logic = IManager<LogicManager>.Instance.Get2<LogicCollectionEvo>();
            // This is set before the push because OnBegin reads SelectIndex.
            logic.SelectIndex = selectindex;

            IManager<LogicManager>.Instance.PushGameLogic<LogicCollectionEvo>(logic, true);
        }
    }
}
