using Game.Table;

namespace Game.Network.Process
{
    /// <summary>
    /// 서버가 보낸 보상 처리에 쓰는 스테이지 도우미
    /// </summary>
    public static class Reward
    {
        /// <summary>
        /// 클리어한 스테이지 다음에 열리는 스테이지 (ReqStage 가 그 스테이지인 것, 같은 난이도 우선), 없으면 0
        /// </summary>
        public static int FindNextStage(Stage stage)
        {
            if (stage == null)
                return 0;

            int next = 0;
            foreach (ITableItem item in Manager.GetTable<Stage>().Elements.Values)
            {
                Stage candidate = item as Stage;
                if (candidate == null || candidate.ReqStage != stage.Index)
                    continue;

                if (candidate.Difficult == stage.Difficult)
                    return candidate.Index;

                if (next == 0)
                    next = candidate.Index;
            }

            return next;
        }
    }
}
