namespace Game.User
{
    /// <summary>
    /// 친구 목록 종류 : 친구, 신청(주고받은 초대), 추천(무작위)
    /// </summary>
    public enum FriendListType
    {
        FRIEND = 0,
        CONNENT,
        RANDOM,
        /// <summary>
        /// An alias with the same value as RANDOM; the switch statements in Friend use this
        /// spelling.
        /// </summary>
        Random = RANDOM,
    }
}
