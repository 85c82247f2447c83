/*
    PlayerPrefabs로 쓸 Key값들을 모아놓았습니다.
    한 곳에서 관리하도록 수정합니다.
*/

public class PlayerPrefabs
{
    public const string KEY_SKILL_AUTO  = "KEY_SKILL_AUTO";
    public const string KEY_2XSPEED     = "KEY_2XSPEED";

    public const string PROVISION_AGREE = "PROVISION_AGREE";

	/// <summary>
	/// The Day and Show keys form a pair for each of the event and notice pop-ups. Their stored
	/// strings drop the underscores used in the field names.
	/// </summary>
	public const string DayOnce_EventPopUP_Day = "DayOnceEventPopUPDay";
	public const string DayOnce_EventPopUP_Show = "DayOnceEventPopUPShow";
	public const string DayOnce_NorticePopUP_Day = "DayOnceNorticePopUPDay";
	public const string DayOnce_NorticePopUP_Show = "DayOnceNorticePopUPShow";
}
