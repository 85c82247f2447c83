/*
 * Stores one egg's ID, index and evol grade. SetGachaEgg writes all three at once, and the
 * read-only properties return them; each stays zero until it is called.
 */
using UnityEngine;
using Game;
using Game.User;
using Game.Table;
using Game.Lobby;

namespace Game.Lobby
{
	public class GachaPopup
	{
		private long m_eggID;
		private int m_eggIndex;
		private int m_evolGrade;

		public GachaPopup()
		{

		}

		public long EggID { get { return m_eggID; } }
		public int EggIndex { get { return m_eggIndex; } }
		public int EggEvolGrade { get { return m_evolGrade; } }

		public void SetGachaEgg(long id, int index, int evolGrade) { m_eggID = id; m_eggIndex = index; m_evolGrade = evolGrade; }
	}
}
