/*
 * Holds the mail count limit of 200 and the reward kinds mail can carry, numbered in groups by
 * tens.
 */
namespace Share
{
	public class Const_Mail
	{
		public const int MAIL_MAX_COUNT = 200;

		public Const_Mail()
		{
			
		}
		public enum E_MailType
		{
			GOLD = 0,
			DIGIRUBY = 1,
			FRIENDPOINT = 2,
			EVENTPOINT = 3,
			INFINITYPOINT = 4,
			RANDOM_DRADEREX = 11,
			RANDOM_ARTIFACT = 12,
			RANDOM_EMBLEM = 13,
			TARGET_DRADEREX = 21,
			TARGET_ARTIFACT = 22,
			ITEM = 23,
			EMBLEM = 24,
			STAMINA_PERCENT = 31,
			STAMINA = 32,
			SELECT_DRADEREX = 41,
		}
	}
}
