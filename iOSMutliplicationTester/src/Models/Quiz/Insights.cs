using System.Diagnostics;

namespace iOSMutliplicationTester.Models.Quiz
{
    /// <summary>
    /// Usage events. No analytics service is part of the app, so each event goes to the debug log.
    /// </summary>
    public static class Insights
    {
        public const string NEW_TEST_COUNT_MILESTONE = "New Test Count Milestone";
        public const string PROP_NEW_TEST_COUNT = "New Test Count";

        public static void Track(string trackEvent, string property, string value)
        {
            Debug.WriteLine("Insights: " + trackEvent + " " + property + "=" + value);
        }
    }
}
