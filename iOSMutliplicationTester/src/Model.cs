using System.Collections.Generic;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// The current user's quiz settings as the settings page edits them: the active times tables,
    /// the largest second factor ({12}, or empty for 10), the timer (null is off) and the switches.
    /// </summary>
    public class Model
    {
        public List<int> Multiple { get; set; } = new List<int>();
        public List<int> Multiplicand { get; set; } = new List<int>();
        public int? Timeout { get; set; }
        public bool SpeakQuestions { get; set; }
        public bool ConfirmationPage { get; set; }
        public bool AllowOptions { get; set; }
        public bool AllowOpenEnded { get; set; }
    }
}
