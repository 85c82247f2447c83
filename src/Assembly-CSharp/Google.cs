using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

#if UNITY_ANDROID
public class GoogleAchievementData
{
    public Share.Const.E_AchieveType m_Type = 0;
    public int m_Value = 0;
    public string m_GoogleAchievementString;

    public GoogleAchievementData() { }
    public GoogleAchievementData(Share.Const.E_AchieveType type, int Value, string GoogleAchievementString)
    {
        m_Type = type;
        m_Value = Value;
        m_GoogleAchievementString = GoogleAchievementString;
    }
};
#endif
