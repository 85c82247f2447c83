/*
 * Holds one StaminaData per E_StaminaType from STAGE_STAMINA up to but not including MAX, created
 * by InitStamina. Until InitStamina runs, every lookup finds nothing, so getters return 0 and
 * setters do nothing. Each entry is found by a linear Find on its type. UpdateTimer, called
 * repeatedly, adds one point per elapsed cooldown, measured from each entry's StartTime against
 * SynchronizationTime.GetSysDate, and refreshes RemainingTime.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.User
{
	public class Stamina
	{		
		private List<StaminaData> m_staminas = new List<StaminaData>();
		
		public Stamina()
		{}

		/// <summary>
		/// A zero cooldown makes UpdateStamina skip the entry, so regeneration stops until
		/// SetStaminaCooltime sets a nonzero value; counts are kept.
		/// </summary>
		public void Clear()
		{
			for(int i = 0 ; i < m_staminas.Count ; i++)
			{
				m_staminas[i].CoolTime = 0;
			}
		}
		public void SetStaminaCooltime(Share.Const_Stamina.E_StaminaType type, double time)
		{
			StaminaData data = FindStamina(type);
			if (data == null)
				return;

			data.CoolTime = time;
		}

		public int GetMaxStamina(Share.Const_Stamina.E_StaminaType type)
		{
			StaminaData data = FindStamina(type);
			if (data == null)
				return 0;

			return data.MaxStamina;
		}

		public void SetMaxStamina(Share.Const_Stamina.E_StaminaType type, int MaxStamina )
		{
			StaminaData data = FindStamina(type);
			if (data == null)
				return;

			data.MaxStamina = MaxStamina;
		}

		public StaminaData FindStamina(Share.Const_Stamina.E_StaminaType type)
		{
			return m_staminas.Find(data => data.StaminaType == type);
		}

		public int GetStaminaCount(Share.Const_Stamina.E_StaminaType type)
		{
			StaminaData data = FindStamina(type);
			if (data == null)
				return 0;

			return data.Count;
		}

		/// <summary>
		/// 스테미너 꽉차 있는지 체크 
		/// </summary>
		public bool IsMaxStamina(Share.Const_Stamina.E_StaminaType type)
		{
			// A missing type gives 0 and 0, which reads as full.
			int currentStamina = GetStaminaCount(type);
			int maxStamina = GetMaxStamina (type);
			if (currentStamina < maxStamina)
				return false;

			return true;
		}

		/// <summary>
		/// 현재 스테미나가 갯수보다 많이 있는지 체크
		/// </summary>
		public bool IsEnoughStamina(Share.Const_Stamina.E_StaminaType type, int requireStamina)
		{
			int currentStamina = GetStaminaCount(type);

			// An equal count is enough: count 5 with requirement 5 returns true.
			if (currentStamina < requireStamina)
				return false;

			return true;
		}

		public void InitStamina()
		{
			// 스테미너 생성 
			for( Share.Const_Stamina.E_StaminaType i = Share.Const_Stamina.E_StaminaType.STAGE_STAMINA; i < Share.Const_Stamina.E_StaminaType.MAX; ++i )
			{
				m_staminas.Add(new StaminaData(i, 0));
			}
		}

		/// <summary>
		/// Set StaminaCount
		/// </summary>
		/// <param name="type"></param>
		/// <param name="count"></param>
		public void SetStaminaCountOnly(Share.Const_Stamina.E_StaminaType type, int count)
		{
			StaminaData data = FindStamina(type);
			if (data == null)
				return;

			data.SetCount(count);
		}

		public bool SetStamina(Share.Const_Stamina.E_StaminaType type, System.DateTime startTime, int count, ref System.DateTime OldTime)
		{
			StaminaData data = FindStamina(type);
			if (data == null)
				return false;

			// The previous start time comes back through OldTime; on an unknown type OldTime is
			// left unchanged.
			OldTime = data.SetStaminaTime(startTime, count);
			return true;
		}

		public void UpdateTimer()
		{
			foreach (StaminaData data in m_staminas)
				UpdateStamina(data);
		}

		private void UpdateStamina(StaminaData data)
		{
			// MinValue means no start time has been set yet.
			if ( data.StartTime.Equals(System.DateTime.MinValue) == true)
				return;

			if ( data.CoolTime == 0 )
				return;

			double cooltime = data.CoolTime;
			System.DateTime lastTime = SynchronizationTime.GetSysDate();
			System.DateTime nextStaminaTime = data.StartTime.AddSeconds( cooltime );

			// Becomes negative once the next point is due.
			data.RemainingTime = ( nextStaminaTime - lastTime ) ;
		
			// Example: StartTime 10:00:00, cooldown 300 s, now 10:06 gives a due time of 10:05,
			// which is not after now, so if the count is under the cap one point is added. Only
			// one point is added per call even when several intervals have passed.
			if( IsIncreaseStamina( data, lastTime, nextStaminaTime ) == false )
				return;

			data.IncreaseStamina();
			// Advancing by exactly one cooldown, not to the current time, keeps the leftover
			// seconds for the next interval.
			data.StartTime = data.StartTime.AddSeconds( cooltime );
		}


		/// <summary>
		/// Despite the parameter names, the first is the current time and the second is the due
		/// time; the method returns true only when the point is due and the count is below
		/// MaxStamina.
		/// </summary>
		private bool IsIncreaseStamina( StaminaData data, System.DateTime startTime, System.DateTime endTime )
		{
			if( endTime > startTime )
				return false;

			if( data.Count >= data.MaxStamina )
				return false;

			return true;
		}
	}
}
