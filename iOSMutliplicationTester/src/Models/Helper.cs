using System.Collections.Generic;

namespace iOSMutliplicationTester.Models
{
    /// <summary>
    /// Localized texts and image paths; English is the only language bundled.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The sound preference is the user's SOUND setting.
        /// </summary>
        public const string iOSStatusSoundPreferencesKey = DBValues.SOUND;

        static readonly Dictionary<string, string> english = new Dictionary<string, string>()
        {
            { "cancelTestWarningTitle", "Cancel the test." },
            { "cancelTestWarningMessage", "This will end the current test; the answers given so far are saved, and other tests are kept.\n\nAre you sure you wish to do that?" },
            { "cancelTestNoButton", "No" },
            { "cancelTestYesButton", "Yes" },
        };

        public static string L10NText(string key)
        {
            return english.TryGetValue(key, out string text) ? text : key;
        }

        public static string LocalizedImagePath(string file)
        {
            return file;
        }
    }
}
