namespace Game.Lobby
{
    /// <summary>
    /// GUIInformation.ShowSceneInfo 의 part (EXT_ScenePart 의 번호)
    /// </summary>
    public enum E_ShowSceneInfoTypes
    {
        /// <summary>
        /// Values start at 1 and must stay equal to the EXT_ScenePart numbers.
        /// </summary>
        Common = 1,     // 씬 제목을 보여주는 부분
    }
}
