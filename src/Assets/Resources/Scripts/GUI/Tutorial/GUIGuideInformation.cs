/*
 * Holds inspector references for the tutorial guide: a grid of unit face sprites, plus a unit
 * panel with name and description labels and an array of serializable skill name and description
 * label pairs.
 */
using UnityEngine;
using System;
using Game.SceneUtility;

namespace Game.Lobby
{
    public class GUIGuideGrid : MonoBehaviour
    {
        public GUIGuideUnit[] EXT_Units = null;
    }

    public class GUIGuideUnit : MonoBehaviour
    {
        public UI2DSprite EXT_Face = null;
    }

    public class GUIGuideUnitInformation : MonoBehaviour
    {
        public UILabel EXT_Name = null;

        public UILabel EXT_Desc = null;

        [Serializable]
        public class Skill
        {
            public UILabel EXT_SkillName = null;
            public UILabel EXT_SkillDesc = null;
        }

        public Skill[] EXT_Skills = null;

    }
}
