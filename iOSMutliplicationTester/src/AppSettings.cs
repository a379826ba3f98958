/*
 * Holds the current user's settings as plain fields, filled in one pass by load from
 * TesterDatabase settings and that user's record. A flag counts as set only when its stored value
 * equals DBValues.YES. neverAskToRate reads and writes HAS_RATED through AppData.database on each
 * access, and ratingDue combines it with sessionCount.
 */
using System;


namespace iOSMutliplicationTester
{
    public class AppSettings
    {
        public static nuint iTunesId = 0;

        /// <summary>
        /// The current user and that user's settings, read from the database by load.
        /// </summary>
        public static AppSettings individualInstance;

        public int userID;
        public string userName;
        public int testQuestionCountValue;
        public int maxMultiplier;
        public bool showTimer;
        public bool skipCorrect;
        public bool speakQuestions;
        public bool sound;
        public bool entryMultipleChoice;
        public bool entryTyping;
        public int sessionCount;

        /// <summary>
        /// Stored for the device as HAS_RATED.
        /// </summary>
        public bool neverAskToRate
        {
            get { return AppData.database.getSetting(DBValues.HAS_RATED) == DBValues.YES; }
            set { AppData.database.setSpecicUserSetting(DBValues.HAS_RATED, value ? DBValues.YES : DBValues.NO); }
        }

        /// <summary>
        /// A rating is asked for after FIRST_TRIGGER_RATINGS sessions, then every
        /// SESSIONS_TRIGGER_RATINGS, unless the user rated or asked never to be asked.
        /// </summary>
        public bool ratingDue
        {
            get
            {
                int first = Settings.FIRST_TRIGGER_RATINGS;
                // Example with a first trigger of 3 and an interval of 5: sessions 3, 8 and 13
                // leave a remainder of 0 and are due, while session 2 is below the first trigger.
                return !neverAskToRate && sessionCount >= first && (sessionCount - first) % Settings.SESSIONS_TRIGGER_RATINGS == 0;
            }
        }

        /// <summary>
        /// Replaces individualInstance with a new object on each call; anything still holding the
        /// previous instance keeps its old values.
        /// </summary>
        public static void load(TesterDatabase database)
        {
            // Int32.Parse throws if CURRENT_USER is null or not a number, so load fails before
            // individualInstance is assigned.
            int userID = Int32.Parse(database.getSetting(DBValues.CURRENT_USER));
            // Any other stored value, including a missing setting, reads as false.
            Func<string, bool> flag = name => database.getSetting(name) == DBValues.YES;

            individualInstance = new AppSettings()
            {
                userID = userID,
                userName = database.getUser(userID).userName,
                testQuestionCountValue = Int32.Parse(database.getSetting(DBValues.QUESTION_COUNT)),
                maxMultiplier = Int32.Parse(database.getSetting(DBValues.MAX_MULTIPLIER)),
                showTimer = flag(DBValues.SHOW_TIMER),
                skipCorrect = flag(DBValues.SKIP_CORRECT),
                speakQuestions = flag(DBValues.SPEAK_QUESTIONS),
                sound = flag(DBValues.SOUND),
                entryMultipleChoice = flag(DBValues.ENTRY_MULTIPLE_CHOICE),
                entryTyping = flag(DBValues.ENTRY_TYPING),
                sessionCount = Int32.Parse(database.getSetting(DBValues.SESSION_COUNT)),
            };
        }
    }
}
