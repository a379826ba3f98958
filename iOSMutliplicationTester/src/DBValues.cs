/*
 * Names the rows of the UserSettings table and the YES/NO strings stored in them. TesterDatabase
 * keeps device-wide names (current user, session count, rating, settings version, data id) bare,
 * and stores every other name under the user's id, a colon, then the name.
 */
namespace iOSMutliplicationTester
{
	public class DBValues {
		public const string CURRENT_USER = "CURRENT_USER";
		public const string HAS_RATED = "HAS_RATED";
		public const string MAX_MULTIPLIER = "MAX_MULTIPLIER";
		public const string NO = "NO";
		public const string SESSION_COUNT = "SESSION_COUNT";
		public const string SETTINGS_VERSION = "SETTINGS_VERSION";
		/// <summary>
		/// Written only when the device's settings are first created; later opens find the
		/// SETTINGS_VERSION row and leave it unchanged.
		/// </summary>
		public const string SETTINGS_VERSION_VALUE = "6";
		public const string SHOW_TIMER = "SHOW_TIMER";
		public const string SKIP_CORRECT = "SKIP_CORRECT";
		public const string SPEAK_QUESTIONS = "SPEAK_QUESTIONS";
		public const string SOUND = "SOUND";
		public const string YES = "YES";
		public const string ENTRY_MULTIPLE_CHOICE = "ENTRY_MULTIPLE_CHOICE";
		public const string ENTRY_TYPING = "ENTRY_TYPING";
		/// <summary>
		/// The stored key text is DATA_ID, so changing it would lose the restore code held under
		/// the old key.
		/// </summary>
		public const string DEVICE_DATA_ID = "DATA_ID";
		/// <summary>
		/// How many questions a test asks, for each user.
		/// </summary>
		public const string QUESTION_COUNT = "QUESTION_COUNT";

	}

}
