/*
 * Records whether the collection entry identified by DraderexID is owned and mirrors changes onto
 * a GUICollectionIcon. Changing IsHas calls SetCollectionIcon, which refreshes the icon only when
 * one is assigned and its Index equals DraderexID. Assigning the icon itself does not refresh it.
 */
using Game.Lobby;
using System;
using UnityEngine;

namespace Game.User
{
    public class CollectIconInfo
    {
        private bool m_isHas;

        private GUICollectionIcon m_collectionIcon;

        public int DraderexID { get; set; }
        public bool IsHas
        {
            get { return m_isHas; }
            set
            {
                // Same value means no write and no icon refresh.
                if (m_isHas == value)
                    return;

                m_isHas = value;

                SetCollectionIcon(value);
            }
        }

        public GUICollectionIcon CollectionIcon
        {
            private get
            {
                return m_collectionIcon;
            }
            set
            {
                m_collectionIcon = value;
            }
        }

        private void SetCollectionIcon(bool ishas)
        {
            if (CollectionIcon == null)
                return;
            
            if (m_collectionIcon.Index != DraderexID)
                return;

            m_collectionIcon.SetIconInfo(this);
        }

        public static CollectIconInfo CreateData(int id, bool isHas)
        {
            // DraderexID is set before IsHas, and no icon is assigned yet, so creation never
            // touches the UI.
            var data = new CollectIconInfo
            {
                DraderexID = id,
                IsHas = isHas
            };

            return data;
        }
    }
}
