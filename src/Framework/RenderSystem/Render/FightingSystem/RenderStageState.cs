/*
 * Plays stage-state animations and level-up effects in battle. Play starts the clip named by the
 * state and stores a callback. OnUpdate polls the animator each frame. Once the clip reaches its
 * end, OnUpdate hides the animator and runs the callback once. OnBegin and OnEnd drop any callback
 * still pending.
 */
using System;
using UnityEngine;

namespace Game.Battle
{
	// 스테이지 상태 연출: 시작 문구(일반/PVP)와 결과 화면의 레벨업 효과.
	public class RenderStageState : GameRenderIElement
	{
		public enum E_State
		{
			Start,
			P_Start
		}

		public Animator EXT_Animator = null;
		public Animator EXT_PVPResultAnimator = null;
		public GameObject EXT_LevelUpSingle = null;
		public GameObject[] EXT_LevelUp = null;

		private Action m_endProc = null;

		public void Play(E_State state, Action endProc)
		{
			m_endProc = endProc;
			EXT_Animator.gameObject.SetActive(true);
			// The clip is picked by the enum name, so each E_State value needs an Animator state
			// of the same name; time 0 restarts the clip.
			EXT_Animator.Play(state.ToString(), 0, 0f);
		}

		// 유저 레벨업
		public void PlayLevelUpSingle(Vector3 localPosition)
		{
			playEffect(EXT_LevelUpSingle, localPosition);
		}

		// 드라덱스(몬스터) 레벨업
		public void PlayLevelUp(int index, Vector3 localPosition)
		{
			if (EXT_LevelUp == null || index < 0 || index >= EXT_LevelUp.Length)
				return;

			playEffect(EXT_LevelUp[index], localPosition);
		}

		private void playEffect(GameObject effect, Vector3 localPosition)
		{
			if (effect == null)
				return;

			effect.transform.localPosition = localPosition;
			// Turning the effect off and then on restarts it even if it is already showing.
			effect.SetActive(false);
			effect.SetActive(true);
		}

		public override void OnBegin()
		{
			m_endProc = null;
		}

		public override void OnUpdate()
		{
			if (m_endProc == null)
				return;

			if (EXT_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
				return;

			// 연출이 끝나면 한 번만 알린다
			Action endProc = m_endProc;
			// The field is cleared before the call, so a Play made inside the callback keeps its
			// new callback.
			m_endProc = null;
			EXT_Animator.gameObject.SetActive(false);
			endProc();
		}

		public override void OnEnd()
		{
			m_endProc = null;
		}
	}
}
