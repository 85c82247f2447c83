/*
 * Element that stores a formation table row and a front/rear flag, and answers the attack and
 * defense values for that position. SetFormation must be called before Attack or Defense, because
 * both read the stored row directly.
 */
namespace Game.Battle
{
    public class FormationInfluence : IElement
    {
        private Table.Formation m_formationData;
        private bool m_IsFront;
        public FormationInfluence()
        {
        }

        override public void OnCreate()
        {
        }

        override public void OnRelease()
        {
            base.OnRelease();
        }

        override public void OnUpdate()
        {
        }

        override public void OnTurnEnd()
        {
        }

        /// <summary>
        /// IsFront selects which column pair of the row Attack and Defense return, and calling
        /// again replaces both stored values.
        /// </summary>
        public void SetFormation(Table.Formation formationData, bool IsFront)
        {
            m_formationData = formationData;
            m_IsFront = IsFront;
        }

        public int Attack
        {
            get
            {
                if (m_IsFront)
                {
                    return m_formationData.FrontATK;
                }
                else
                {
                    return m_formationData.RearATK;
                }
            }
        }

        public int Defense
        {
            get
            {
                if (m_IsFront)
                {
                    return m_formationData.FrontDEF;
                }
                else
                {
                    return m_formationData.RearDEF;
                }
            }
        }
    }

}
