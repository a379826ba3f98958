/*
 * Fixed values shared across the app: layout factors, quiz limits, page texts, prompts and web
 * addresses. The database code builds its times-table rows and error-count grid from
 * MAX_MULTIPLIER. It seeds each new user's question count from DEFAULT_QUESTION_COUNT. It
 * validates user names against ILLEGAL_INPUT_CHARS.
 */
namespace iOSMutliplicationTester
{
	public class Settings
	{
		public const double FACTOR_SMALL_FONT = 0.05;
		public const double FACTOR_BIG_FONT = 0.1;
		public const double FACTOR_TINY_FONT = 0.02;

		/// <summary>
		/// Stored as the text "25" in a new user's QUESTION_COUNT when there is no first user to
		/// copy from.
		/// </summary>
		public const int DEFAULT_QUESTION_COUNT = 25;
		/// <summary>
		/// Sets both how many Multiplier rows exist and the first factor's range in each user's
		/// error-count grid, so 12 gives 144 grid rows.
		/// </summary>
		public const int MAX_MULTIPLIER = 12;
		/// <summary>
		/// Save stores MAX_MULTIPLIER as 12 when 12 is among the chosen second factors, otherwise
		/// as MIN_2ND_MULTIPLIER, 10; 12 is also the new-user default.
		/// </summary>
		public const int MAX_2ND_MULTIPLIER = 12;
		public const int MIN_2ND_MULTIPLIER = 10;
		public const int MAX_DISPLAY_TESTS = 10;    // 4s: 9-10, 5: 10
		public const int MIN_ERROR_COUNTS_FOR_TEST = 10;
		public const int MAX_ERROR_COUNTS_FOR_TEST = 25;
		public const double iPhone4SWidth = 320.0;
		public const float pageSpacing = 50;        // left and right of a page
		/// <summary>
		/// A user name holding any one of these characters is rejected, and the rejection message
		/// quotes the whole string.
		/// </summary>
		public const string ILLEGAL_INPUT_CHARS = "´’·‚*@?=;:./+&$!<>#%{()}|\\^~[]—–-'\",";
		public const string PAGE_HISTORY_DESCRIPTION = "History of all tests: date, time, score, and times tables used in test. Tap for error list.";
		public const string PAGE_ERROR_COUNT_DESCRIPTION = "See which questions are answered wrong the most often.";
		public const string PAGE_SETTINGS_DESCRIPTION = "Customize testing.";
		public const string PAGE_RESULTS_DESCRIPTION = "Test Results.";
		public const string PAGE_START_DESCRIPTION = "Start testing, Check History or Error Counts, or customize test Settings.";
		/// <summary>
		/// Opens with two CRLF pairs, leaving a blank line after whatever text comes before it.
		/// </summary>
		public const string PAGE_ADV_SETTINGS_INITIAL_MESSAGE = "\r\n\r\nis the restore code for this device. It can be used with TimesX on another device, where 'Restore from Code' will use backup data from this device";

		public const string RESTORE_CODE_TITLE = "Restore From Code";
		public const string RESTORE_CODE_DESCRIPTION = "Enter the Restore Code from another device or if you re-installed TimesX. This will only work for a valid code if a Backup was previously done.";
		public const string REPLACE_DATA_TITLE = "Replace Your Data?";
		public const string REPLACE_DATA_DESCRIPTION = "Are you sure you want to REPLACE the data on the device with restore data?";

		public const int SESSIONS_TRIGGER_RATINGS = 15;    // how many sessions until trigger ratings
		public const int FIRST_TRIGGER_RATINGS = 5;        // how many sessions until first ratings
		public const string URL_RATINGS = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_ID&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8";
		public const string URL_SUPPORT = "http://www.timestables.example/timesx-multiplication-tester";
		public const string URL_FB_PAGE = "http://www.facebook.com/timesxmultiplicationtester";
		public const string URL_FREE_APP = "https://itunes.apple.com/us/app/timesx-lite-times-tables-quiz/idYOUR_LITE_APP_ID";
		public const string URL_FREE_APP_EASY = "https://timesxlite.app.link";
		/// <summary>
		/// Ends with the query parameter d, so the shared data is appended straight after it.
		/// </summary>
		public const string URL_SHARE_RESULTS_PREFIX = "http://cdn.timestables.example/timesx/001/share6.html?d=";
		public const string RATINGS_TITLE = "Do You Like TimesX?";
		public const string RATINGS_DESCRIPTION = "Ratings and Reviews help us improve the app you are using!";
		public const string SHARE_MESSAGE = "Free Times Tables Practice App for the Kids!";
		public const string SHARE_MESSAGE_TEST = "Times Table Test Result";


	}
}
