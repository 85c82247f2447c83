/*
 * Runs a finite state machine whose states and optional transitions are stored in arrays indexed
 * by state ID. Initialize sizes the arrays, and RegisterState fills a slot and initializes its
 * state. SetCurrentState leaves the old state and enters the new one. UpdateFSM updates the
 * current state, then asks its transition for the next ID. A state requests a change by setting
 * NextStateGoalID, which the base transition reads and UpdateFSM clears on each update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// 유한 상태 기계: 상태(State)와 그 전이(Transition)를 ID로 등록하고, 매 프레임 현재 상태를 갱신한 뒤 전이를 검사한다.
	/// </summary>
	public class FSM
	{
		public abstract class State
		{
			private readonly int m_stateID;
			private FSM m_owner;
			private float m_elapsedTime;

			protected State(int stateID)
			{
				m_stateID = stateID;
			}

			public int StateID { get { return m_stateID; } }
			public FSM Owner { get { return m_owner; } internal set { m_owner = value; } }
			// 이 상태에 들어온 뒤 흐른 시간
			public float ElapsedTime { get { return m_elapsedTime; } }

			public abstract void Initialize();
			public abstract void OnMessage(string Message, params object[] p);

			public virtual void Uninitialize()
			{
				m_owner = null;
			}

			public virtual void OnEnter()
			{
				m_elapsedTime = 0f;
			}

			public virtual void OnLeave()
			{
				m_elapsedTime = 0f;
			}

			public virtual void UpdateState(float deltaTime)
			{
				m_elapsedTime += deltaTime;
			}
		}

		public class Transition
		{
			// 다음 목표 상태가 정해져 있으면 그 상태로 넘어간다
			public virtual void CheckTransition(State currentState, ref int nextState)
			{
				FSM fsm = currentState.Owner;
				// NONE means no request, so nextState keeps the current ID and the state stays
				// put.
				if (fsm != null && fsm.NextStateGoalID != NONE)
					nextState = fsm.NextStateGoalID;
			}
		}

		public const int NONE = -1;

		private State[] m_states;
		private Transition[] m_transitions;
		private State m_current;
		private int m_nextStateGoalID = NONE;

		public int NextStateGoalID
		{
			get { return m_nextStateGoalID; }
			set { m_nextStateGoalID = value; }
		}

		public virtual void Initialize(int maxState)
		{
			m_states = new State[maxState];
			m_transitions = new Transition[maxState];
			m_current = null;
			m_nextStateGoalID = NONE;
		}

		public virtual void Uninitialize()
		{
			if (m_current != null)
				m_current.OnLeave();
			m_current = null;

			if (m_states != null)
			{
				foreach (State state in m_states)
				{
					if (state != null)
						state.Uninitialize();
				}
			}
			m_states = null;
			m_transitions = null;
			m_nextStateGoalID = NONE;
		}

		public void RegisterState(State state, Transition transition)
		{
			state.Owner = this;
			// StateID is used as the array slot, so it must be below the size given to Initialize.
			// A second state with the same ID replaces the first.
			m_states[state.StateID] = state;
			m_transitions[state.StateID] = transition;
			state.Initialize();
		}

		public State GetState(int stateID)
		{
			if (m_states == null || stateID < 0 || stateID >= m_states.Length)
				return null;
			return m_states[stateID];
		}

		public State GetCurState()
		{
			return m_current;
		}

		public int GetCurStateID()
		{
			return m_current != null ? m_current.StateID : NONE;
		}

		public void SetCurrentState(int stateID)
		{
			State next = GetState(stateID);
			if (next == null)
			{
				Debug.LogError("FSM: state not registered : " + stateID);
				return;
			}

			if (m_current != null)
				m_current.OnLeave();
			m_current = next;
			m_current.OnEnter();
		}

		public void SendMessage(string message, params object[] p)
		{
			if (m_current != null)
				m_current.OnMessage(message, p);
		}

		public void UpdateFSM(float deltaTime)
		{
			if (m_current == null)
				return;

			// The state is updated before the transition check, so a goal set during this update
			// is taken in the same frame.
			m_current.UpdateState(deltaTime);

			// Checked again because the update may have cleared the current state, as Uninitialize
			// does.
			if (m_current == null)
				return;

			int nextState = m_current.StateID;
			Transition transition = m_transitions[m_current.StateID];
			if (transition != null)
				transition.CheckTransition(m_current, ref nextState);

			if (nextState == m_current.StateID)
			{
				// A goal equal to the current state, or no goal at all, is dropped rather than
				// kept for later.
				m_nextStateGoalID = NONE;
				return;
			}

			// 전이는 한 번만 일어나도록 목표를 지운 뒤 바꾼다
			m_nextStateGoalID = NONE;
			SetCurrentState(nextState);
		}
	}
}
