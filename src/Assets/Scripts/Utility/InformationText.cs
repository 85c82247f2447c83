/*
 * Builds the stamina status strings for the information panel and the lobby from the user's
 * current stamina of one type. Each method reads the count and the refill countdown from
 * Game.User.Information and fills in localized labels from GameText.
 */
namespace Game.SceneUtility
{
    public class TeamSettingString
    {
    }
    public class InformationText
    {
        public static string CreateStaminaName(Game.User.Information information, Share.Const_Stamina.E_StaminaType type, int max)
        {
            var stamina = information.GetStamina(type);

            string text1 = GameText.GetText(InformationString.STAMINA_ENTER_COUNT);
            string text2 = GameText.GetText(InformationString.STAMINA_CHARGE_TIME);

            // At full stamina the countdown is replaced by the literal MAX.
            if (information.IsMaxStamina(type))
            {
                return string.Format("{0} : {1}/{2}\n{3} : MAX", text1, stamina.Count, max, text2);

            }
            else
            {
                // TimeSpan.Minutes drops whole hours, and neither part is zero-padded. A remaining
                // time of 1 minute 5 seconds prints as "1:5".
                return string.Format("{0} : {1}/{2}\n{3} : {4}:{5}", text1, stamina.Count, max, text2, 
                    stamina.RemainingTime.Minutes, stamina.RemainingTime.Seconds);
            }
        }

        public static string CreateLobbyStaminaName(Game.User.Information information, Share.Const_Stamina.E_StaminaType type, int max)
        {
            var stamina = information.GetStamina(type);

            string text1 = GameText.GetText(InformationString.STAMINA_ENTER_COUNT);
            string text2 = GameText.GetText(InformationString.STAMINA_CHARGE_TIME);

            if (information.IsMaxStamina(type))
            {
                // Returns an empty string at full stamina, so the lobby shows no countdown.
                return string.Empty;
            }
            else
            {
                // Uses the same unpadded parts but puts spaces around the colon, so 1 minute 5
                // seconds reads "1 : 5".
                return string.Format("{0} : {1}", stamina.RemainingTime.Minutes, stamina.RemainingTime.Seconds);
            }
        }
    }
}
