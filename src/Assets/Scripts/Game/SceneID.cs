namespace Game
{
    /// <summary>
    /// SceneBase.AddNext 로 다음 씬(로비)에 넘기는 컨텐츠 번호 (LobbyFrame.OnNextContents 가 받는다)
    /// </summary>
    public static class SceneID
    {
        /// <summary>PVP 로비</summary>
        public const int LOBBY = 2;

        /// <summary>PVP 로비의 전투 준비 (다시 싸우기)</summary>
        public const int BATTLE = 13;
    }
}
