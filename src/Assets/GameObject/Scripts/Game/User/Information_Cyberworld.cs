/*
 * Holds the selected world, zone, newly reached stage and selected difficulty as plain get/set
 * properties without any checks. The difficulty starts at -1 until a value is assigned. The two
 * Get methods and the lifecycle overrides have empty bodies.
 */
using Game;
using Game.Network;
using Share.Packet;
using Game.Table;
using Share;

namespace Game.User
{
    // Client 사이버 월드 정보
    public class Cyberworld : IContents
    {
        private World m_currentWorld;
        private WorldZone m_currentZone;
        private Stage m_newStage;
        /// <summary>
        /// -1 is the value before any selection, and later assignments are stored as given.
        /// </summary>
        private int m_selectedDifficult = -1;

        public Cyberworld()
        {

        }

        public override void OnRegist()
        {

        }

        public override void OnFixedUpdate()
        {

        }

        public World SelectedWorld
        {
            get
            {
                return m_currentWorld;
            }
            set
            {
                m_currentWorld = value;
            }
        }

        public WorldZone WorldZone
        {
            get
            {
                return m_currentZone;
            }
            set
            {
                m_currentZone = value;
            }
        }

        public Stage NewStage
        {
            get
            {
                return m_newStage;
            }
            set
            {
                m_newStage = value;
            }
        }

        /// <summary>
        /// Empty body that returns nothing; the current zone is only reachable through the
        /// WorldZone property.
        /// </summary>
        public void GetCurrentZone()
        {
            
        }

        public int SelectedDifficult
        {
            get
            {
                return this.m_selectedDifficult;
            }
            set
            {
                this.m_selectedDifficult = value;
            }
        }

        /// <summary>
        /// Empty body as well; the stage is read and set through NewStage.
        /// </summary>
        public void GetNewStage()
        {
            
        }
    }
}
