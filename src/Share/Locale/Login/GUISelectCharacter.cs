/*
 * Shows the character picked on the tutorial start screen as a Spine skeleton and plays its attack
 * and idle motions. SetSelected stores the index and loads the Unit row with that same index.
 * ShowEvolution looks up the SelectCharacter row for an index and loads its EvolutionIndex unit
 * instead, without changing the stored index. AttackMotion plays a one-shot attack on track 0, and
 * Update goes back to a looping idle once that track is empty.
 */
using Game.SceneUtility;
using Game.Table;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;

namespace Game.Login
{
    /// <summary>
    /// 튜토리얼 시작 캐릭터 선택 (SelectCharacter 테이블)
    /// </summary>
    class GUISelectCharacter : GameGUIIElement
    {
        public SkeletonAnimation EXT_Draderex;

        int m_selectIndex;
        bool m_attack;

        public override void OnBegin()
        {

        }
        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {

        }

        void Update()
        {
            // 공격 모션이 끝나면 대기 모션으로
            if (m_attack && EXT_Draderex.state != null && EXT_Draderex.state.GetCurrent(0) == null)
            {
                m_attack = false;
                EXT_Draderex.state.SetAnimation(0, AniName.IDLE, true);
            }
        }

        public void SetSelected(int index)
        {
            m_selectIndex = index;
            ShowDraderex(index);
        }

        public int GetSelectIndex()
        {
            return m_selectIndex;
        }

        // 선택 캐릭터의 진화 모습
        public void ShowEvolution(int index)
        {
            var select = Manager.Get<SelectCharacter>(index);
            if (select == null)
                return;

            ShowDraderex(select.EvolutionIndex);
        }

        public void AttackMotion()
        {
            if (EXT_Draderex.state == null)
                return;

            EXT_Draderex.state.SetAnimation(0, AniName.ATTACK, false);
            m_attack = true;
        }

        void ShowDraderex(int unitIndex)
        {
            var unit = Manager.Get<Unit>(unitIndex);
            if (unit == null)
                return;

            // Cleared before loading, so Update does not switch a freshly loaded skeleton to idle
            // because of an attack flag left from the previous one.
            m_attack = false;
            EXT_Draderex.gameObject.SetActive(true);
            Animation.LoadDraderex(ref EXT_Draderex, unit.UnitPath, E_SkinDirection.Left);
        }
    }
}
