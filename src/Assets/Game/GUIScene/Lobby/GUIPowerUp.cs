/*
 * Runs the power-up screen for a unit: the chosen target, a scrolling grid of candidate material
 * units, the cost label, the confirm dialog and a timed result display. SetPowerUpDraderex shows
 * the target and price and resets the selection, and SetUseDraderex fills pooled slots from a
 * list. A slot click goes through SelectedItem, which checks the slot, looks the unit up in the
 * inventory and hands it to LogicPowerUp. OnPowerUp asks for confirmation before calling
 * LogicPowerUp.PowerUp, and SetPowerUpDirect hides the UI for a three-second phase that
 * SetPowerUpDirectEnd closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;
using Game.User;
using Game.Table;
using System.Text;

namespace Game.Lobby
{
    public class GUIPowerUp : GameGUIIElement
    {
        public GameObject EXT_UIRoot;
        public UIButton EXT_Button;
        public UILabel EXT_Money;
        public GUIDraderexStatus EXT_SelectedDraderex;
        public GUIDraderexStatus EXT_UseDraderex;
        public GameObject EXT_ItemPrefab;
        public UIGrid EXT_parentGrid;
        public UIScrollView EXT_scrollView;
        public UILabel EXT_PowerUpLabel;

        /// <summary>
        /// ClearSlot hides slot objects rather than removing them, so they are reused across fills.
        /// </summary>
        Dictionary<int, GameObject> m_slotList = new Dictionary<int, GameObject>();
        /// <summary>
        /// Maps each shown unit's item ID to its slot's status component and is rebuilt on each
        /// SetUseDraderex.
        /// </summary>
        Dictionary<long, GUIDraderexStatus> m_iteminfoList = new Dictionary<long, GUIDraderexStatus>();
        
        System.Action<GameObject> m_procedure;
        GUIDraderexStatus m_prevSelectedUseDraderex;
        /// <summary>
        /// True during the result display; Hide, SelectedItem and OnPowerUp return early while it
        /// is set.
        /// </summary>
        bool IsPowerUpDirect = false;
        float DirectTime;
        System.Action m_endDirect;
      
        #region 프로퍼티
        public Dictionary<long, GUIDraderexStatus> ItemInfoList
        {
            get { return m_iteminfoList; }
        }

        public Dictionary<int, GameObject> SlotList
        {
            get { return m_slotList; }
        }

        public System.Action<GameObject> SelectProcedure
        {
            get { return m_procedure; }
            set { m_procedure = value; }
        }
        #endregion

        public GameObject GetSlot(int index)
        {
            return m_slotList[index];
        }

        void Start()
        {
            this.AddPacketReceiveEvent<Share.Packet.StoC.DraderexPowerUp>("/Draderex/PowerUp", PowerUpSuccess);
           
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {
        }

        public override void Hide()
        {
            // Closing during the result display is refused; SetPowerUpDirectEnd clears the flag
            // before it calls Hide.
            if (IsPowerUpDirect)
                return;

            base.Hide();

            // Leaving the screen pops the power-up logic and tells the main lobby logic to hide
            // its unit.
            IManager<LogicManager>.Instance.PopGameLogic();
            LogicMainLobby logic = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
            logic.UnitHide();
        }

        public void PowerUpSuccess()
        {
            Share.Packet.StoC.DraderexPowerUp p
                   = TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<Share.Packet.StoC.DraderexPowerUp>("/Draderex/PowerUp");
            if (p == null)
                return;

            if (p.ErrorCode != E_ErrorCode.SUCCESS)
            {
                return;
            }
		
        }

        public void RepositionScrollView()
        {
            // Moving by the negative of the current local y brings the scroll view back to y 0;
            // from y 250 the move is -250.
            Vector3 relativeMove = new Vector3(0, (-1) * 
                this.EXT_scrollView.transform.localPosition.y,0);
            EXT_scrollView.MoveRelative(relativeMove);
        }

        public void AddSlot()
        {
            GameObject obj = Instantiate(EXT_ItemPrefab) as GameObject;
            UIButton p_button = obj.GetComponentInChildren<UIButton>();
            obj.transform.parent = EXT_parentGrid.transform;
            obj.transform.localScale = UnityEngine.Vector3.one;
            obj.transform.localPosition = UnityEngine.Vector3.zero;
            p_button.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SelectedItem)));
            // The new slot's index equals the count before adding, so keys run 0, 1, 2 without
            // gaps and match the loop index in SetUseDraderex.
            int index = m_slotList.Count;

            Game.GUI.IntIndex intIndex = obj.GetComponent<Game.GUI.IntIndex>();
            intIndex.Index = index;
            m_slotList.Add(index, obj);
        }

        public void SetUseDraderex(List<IItem> itemList)
        {
            ClearSlot();
            int i = 0;
			Information info = IManager<UserManager>.Instance.Get<Game.User.Information>();

            foreach (IItem item in itemList)
            {
                // Slots are only created when the list is longer than any earlier one; slots
                // beyond the list stay hidden from ClearSlot.
                if (m_slotList.Count <= i)
                {
                    AddSlot();
                }

                m_slotList[i].SetActive(true);
                Game.GUI.LongIndex index = m_slotList[i].GetComponent<Game.GUI.LongIndex>();

                GUIDraderexStatus status = m_slotList[i].GetComponent<GUIDraderexStatus>();

                status.ClearInfo();
                status.SetInfo(item);

                if (m_iteminfoList.ContainsKey(item.ID))
                {
                }
                // Dictionary.Add throws on a duplicate key, so itemList must not repeat an item
                // ID.
                m_iteminfoList.Add(item.ID, status);

                // SelectedItem later reads this item ID from the slot to fetch the unit from the
                // inventory.
                index.Index = item.ID;
                ++i;
            }
            EXT_parentGrid.Reposition();
        }

        void UIUpdate()
        {
        }

        private void ClearSlot()
        {
	        foreach (KeyValuePair<int, GameObject> slot in m_slotList)
	        {
	            slot.Value.SetActive(false);
	        }

	        m_iteminfoList.Clear();
        }
        public void SelectedItem()
        {
            if (IsPowerUpDirect)
                return;

            // UIButton.current is the button that raised this click, and the index and status
            // components are read from its object.
            GameObject obj = UIButton.current.gameObject;
            Game.GUI.LongIndex index = obj.GetComponent<Game.GUI.LongIndex>();
            GUIDraderexStatus status = obj.GetComponent<GUIDraderexStatus>();

            // Only one material stays checked: the previous status is unchecked before the new one
            // is stored.
            if (m_prevSelectedUseDraderex != null)
                m_prevSelectedUseDraderex.SetCheck(false);
            m_prevSelectedUseDraderex = status;

            EXT_Button.isEnabled = true;
            status.SetCheck(true);

            Inventory inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            DraderexItem useItem = inventory.GetItem(E_Type.DRADEREX, index.Index) as DraderexItem;
			
            EXT_UseDraderex.SetDraderexInfo(useItem);

            LogicPowerUp logic = IManager<LogicManager>.Instance.Get2<LogicPowerUp>();
            logic.SetUseUnit(useItem);
        }

        public void SetPowerUpDraderex(IItem item)
        {
            EXT_SelectedDraderex.SetDraderexInfo(item);
            m_prevSelectedUseDraderex = null;
            EXT_UseDraderex.ClearInfo();
            EXT_Button.isEnabled = false;

            DraderexItem d = item as DraderexItem;
            // Cost is the base power-up price times one more than the unit's PowerUp count: with a
            // base of 1000 and PowerUp 2 the label shows 3000.
            EXT_Money.text = (GameInt.GetInt((int)Const_IntegerValue.E_Type.POWERUP_UNIT_PRICE) * (d.PowerUp + 1)).ToString();

            IsPowerUpDirect = false;
            EXT_UIRoot.SetActive(true);
            EXT_PowerUpLabel.gameObject.SetActive(false);
        }


        public void OnPowerUp()
        {
            if (IsPowerUpDirect)
                return;

            LogicPowerUp powerUp = IManager<LogicManager>.Instance.Get2<LogicPowerUp>();

            System.Action procedure = () =>
            {
                powerUp.PowerUp();
            };

            StringBuilder text = new StringBuilder();
            // The confirm text names the material unit and shows its grade as stars.
            Unit data = Table.Manager.Get<Unit>(powerUp.GetPowerUpUseDraderex().Index());
            text.AppendFormat("{1} {0,-10} \n", GameText.GetText(data.NameStringIndex), GetStrToGradeStr(data.EvGrade));

            GUI.MessageBox.ShowOKCancel(GameText.GetText(30000023) + "\n" + text.ToString(), procedure, null, (int)StringIndex.GUI_70030, (int)StringIndex.GUI_70031, true, NGUIText.Alignment.Automatic);
        }

        private string GetStrToGradeStr(E_DraderexGrade EvGrade)
        {
            // Grades not listed get an empty star string.
            switch (EvGrade)
            {
                case E_DraderexGrade.CHILD:
                    return "★";
                case E_DraderexGrade.CHILDHOOD:
                    return "★★";
                case E_DraderexGrade.GROWTH:
                    return "★★★";
                case E_DraderexGrade.MATURE:
                    return "★★★★";
                case E_DraderexGrade.PERFECT:
                    return "★★★★★";
                case E_DraderexGrade.FINALITY:
                    return "★★★★★★";
                case E_DraderexGrade.SPECIAL:
                    return "★★★★★★★";
                default:
                    return "";
            }
        }
            

        public void SetPowerUpDirect(int powerUp,System.Action endDirect= null)
        {
            EXT_UIRoot.SetActive(false);
            IsPowerUpDirect = true;
            // The result phase ends three seconds from now; SetPowerUpDirectEnd does nothing until
            // Time.time passes this value.
            DirectTime = Time.time + 3.0f;
            m_endDirect = endDirect;
            EXT_PowerUpLabel.text = powerUp.ToString();

		}

        public void SetPowerUpDirectEnd()
        {
            // A call before the deadline or after the phase has ended returns without effect, so
            // repeated calls close the screen and run m_endDirect once.
            if (DirectTime > Time.time)
                return;
            if (!IsPowerUpDirect)
                return;
            
            IsPowerUpDirect = false;
            Hide();

            if (m_endDirect!=null)
                m_endDirect();

        }

        public void ActivePowerUpLabel()
        {
            EXT_PowerUpLabel.gameObject.SetActive(true);
        }

    }


}
