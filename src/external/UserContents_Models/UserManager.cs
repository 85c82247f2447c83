/*
 * Defines base classes for per-user content modules and items, and a holder for creation
 * parameters. A module receives its UserManager through the write-only Parent setter, and
 * GetContents forwards lookups of sibling modules to it, so Parent must be set first. Items expose
 * ID, type, grade and lock state; subclasses supply indices and sell price.
 */
using System;
using Share;
using Game.Security;
using Game.Security.CheckSums;
using Game.Lobby;
using Game.Table;

namespace Game.User
{
    public abstract class IContents
    {
        /// <summary>
        /// Null until Parent is set; GetContents dereferences it.
        /// </summary>
        private UserManager m_parent;


        public UserManager Parent
        {
            set { m_parent = value; }
        }

        public Type GetContents<Type>() where Type : IContents
        {
            return m_parent.Get<Type>();
        }

        public abstract void OnRegist();
        public abstract void OnFixedUpdate();
        public virtual void OnUpdate() { }
        public virtual void OnApplicationPause(bool IsPause) { }
    }

    public abstract class IItem
    {
        protected long			m_ID;
		protected E_Type		m_type;
        protected E_DraderexGrade m_maxGrade;
        protected E_DraderexState m_lockState;

        public long ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public E_Type Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Items report level 0 unless a subclass overrides this.
        /// </summary>
        public virtual int GetLevel()
        {
            return 0;
        }

        public E_DraderexGrade MaxGrade
        {
            get { return m_maxGrade; }
            set { m_maxGrade = value; }
        }

        public E_DraderexState LockState
        {
            get { return m_lockState; }
            set { m_lockState = value; }
        }
        public abstract int Index();
        public abstract int GetNameStringIndex();
        public abstract int GetDescStringIndex();
        public abstract int GetSellMoney();
    }

	public class DraderexCreateData
	{
        /// <summary>
        /// StrengthenLevel defaults to 0, so new DraderexCreateData(5, 3) gives Index 5, Level 3,
        /// StrengthenLevel 0.
        /// </summary>
        public DraderexCreateData(int index, int level, int strengthenLevel = 0)
        {
            Index = index;
            Level = level;
            StrengthenLevel = strengthenLevel;
        }

        public int Index { get; set; }
        public int Level { get; set; }
        public int StrengthenLevel { get; set; }
    }
}
