/*
 * Holds one stamina type's count, cap, cooldown in seconds, the start of the current regeneration
 * interval and the time left in it. Count has a private setter that calls the registered delegate
 * after each assignment, so SetStaminaTime, SetCount and IncreaseStamina all notify it.
 */
using UnityEngine;

namespace Game.User
{
	public class StaminaData
	{
		/// <summary>
		/// Only one callback is kept; SetActionValue replaces any earlier one.
		/// </summary>
		private Information.UpdateInformationDelegate m_func = null;

		private double m_Cooltime = 0;
		private int m_count = 0;
		private Share.Const_Stamina.E_StaminaType m_type = Share.Const_Stamina.E_StaminaType.NONE;

		private System.DateTime m_startTime = System.DateTime.MinValue;
		private System.TimeSpan m_remainingTime = System.TimeSpan.Zero;

		private int m_MaxStamina;

		public StaminaData(Share.Const_Stamina.E_StaminaType type, double CoolTime )
		{
			m_type = type;
			m_startTime = System.DateTime.MinValue;
			m_remainingTime = System.TimeSpan.Zero;
			// m_func is still null here, so this assignment notifies no one.
			Count = 0;
			m_Cooltime = CoolTime;
		}

		public void SetActionValue(Information.UpdateInformationDelegate func)
		{
			m_func = null;
			m_func = func;
		}

		public int MaxStamina
		{
			get
			{
				return m_MaxStamina;
			}
			set {
				m_MaxStamina = value;
			}
		}
		public Share.Const_Stamina.E_StaminaType StaminaType
		{
			get {
				return m_type; 
			}
		}
		public double CoolTime
		{
			set {
				m_Cooltime = value;
			}

			get
			{
				return m_Cooltime;
			}
		}
		public System.DateTime StartTime
		{
			set {
				m_startTime = value; 
			}

			get
			{
				return m_startTime;
			}
		}
		public System.TimeSpan RemainingTime
		{
			set {
				m_remainingTime = value; 
			}

			get
			{
				return m_remainingTime; 
			}
		}
		public int Count
		{
			get {
				return m_count;
			}

			private set {
				m_count = value;
				// Fires on every assignment, even when the value is unchanged.
				if (m_func != null)
					m_func();
			}
		}

		/// <summary>
		/// Set Time and Count
		/// </summary>
		/// <param name="startTime"></param>
		/// <param name="count"></param>
		public System.DateTime SetStaminaTime(System.DateTime startTime, int count)
		{
			// Returning the old start lets the caller compare it with the new one; the remaining
			// time is also reset to zero.
			System.DateTime OldTime = m_startTime;
			m_startTime = startTime;

			Count = count;
			m_remainingTime = System.TimeSpan.Zero;

			return OldTime;
		}
		/// <summary>
		/// Set count
		/// </summary>
		/// <param name="count"></param>
		public void SetCount(int count)
		{
			Count = count;
			m_remainingTime = System.TimeSpan.Zero;
		}

		/// <summary>
		/// 스태미너 숫자만 증가
		/// </summary>
		public void IncreaseStamina()
		{
			// This does not check MaxStamina; Stamina checks the cap before calling it.
			Count++;
		}
	}
}
