/*
 * Holds app-wide static state: the open database and the Model built from the current user's
 * settings. resetModel loads AppSettings from database, reads the loaded instance, and assigns a
 * new Model. Because of this, database must be set before resetModel runs, and code still holding
 * the previous model keeps its old values.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using UIKit;

namespace iOSMutliplicationTester
{
    public class AppData
    {
        public static Model model;

        protected static AppData instance;

        /// <summary>
        /// The app's one database, opened at start.
        /// </summary>
        public static TesterDatabase database;

        /// <summary>
        /// Reloads the current user's settings, and the model from them.
        /// </summary>
        public static void resetModel()
        {
            AppSettings.load(database);
            AppSettings settings = AppSettings.individualInstance;

            // Multiplicand is a one-item list holding MAX_2ND_MULTIPLIER only when maxMultiplier
            // equals it, and is empty otherwise; Timeout is 5 when the timer shows, else null.
            model = new Model()
            {
                Multiple = database.getMultipliers().Where(m => m.active).Select(m => m.ID).ToList(),
                Multiplicand = settings.maxMultiplier == Settings.MAX_2ND_MULTIPLIER ? new List<int>() { Settings.MAX_2ND_MULTIPLIER } : new List<int>(),
                Timeout = settings.showTimer ? 5 : (int?)null,
                SpeakQuestions = settings.speakQuestions,
                ConfirmationPage = !settings.skipCorrect,
                AllowOptions = settings.entryMultipleChoice,
                AllowOpenEnded = settings.entryTyping,
            };
        }
    }
}
