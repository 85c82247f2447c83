using Game.Lobby;
using System.Collections.Generic;

namespace Game.User
{
    /// <summary>
    /// 메일 관리 클래스. 
    /// </summary>
    public class Mail : IContents
    {
        private Dictionary<long, MailData> m_dataList = new Dictionary<long, MailData>();
        public Mail() { }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for an id already present, so an existing mail
        /// is never silently replaced.
        /// </summary>
        public void AddMailData(long id, MailData data)
        {
            m_dataList.Add(id, data);
        }

        public void ClearMail()
        {
            m_dataList.Clear();
        }

        /// <summary>
        /// 메일 목록
        /// </summary>
        public Dictionary<long, MailData> MailList
        {
            // Returns the live dictionary, so changes by callers alter this store directly.
            get { return m_dataList; }
        }

        /// <summary>
        /// 해당 index로 메일데이터 리턴.
        /// </summary>
        public MailData GetData(long id)
        {
            // Throws KeyNotFoundException for an unknown id, while RemoveMailData ignores one.
            return m_dataList[id];
        }

        /// <summary>
        /// 해당 index의 메일 데이터 삭제.
        /// </summary>
        public void RemoveMailData(long id)
        {
            m_dataList.Remove(id);
        }

        /// <summary>
        /// 메일 보유 수
        /// </summary>
        public int MailCount
        {
            get { return m_dataList.Count; }
        }

        public override void OnRegist()
        {
        }

        public override void OnFixedUpdate()
        {
        }

        /// <summary>
        /// Same result as MailCount &gt; 0.
        /// </summary>
        public bool IsRemainMail()
        {
            if (MailList.Count > 0)
                return true;
            
            
            return false;
        }
    }

}
