/*
 * Booty variant for skill point drops: it stores the arrival callback and selects the SKILLPOINT
 * drop animation.
 */
using System;
using UnityEngine;

namespace Game.Battle
{
    // skillPoint 드랍에 대한 정의
    public class SkillPointBooty : Booty
    {
        public SkillPointBooty(Action<Actor> callback)
        {
            m_callback = callback;
            m_Type = E_DropItemType.SKILLPOINT;
        }
    }
}
