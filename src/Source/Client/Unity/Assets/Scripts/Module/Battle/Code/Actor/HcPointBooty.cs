/*
 * Booty variant for HC point drops: it stores the arrival callback and sets HCPOINT as the drop
 * type.
 */
using System;
using UnityEngine;

namespace Game.Battle
{
    // hc 드랍에 대한 정의
    public class HcPointBooty : Booty
    {
        public HcPointBooty(Action<Actor> callback)
        {
            m_callback = callback;
            m_Type = E_DropItemType.HCPOINT;
        }
    }
}
