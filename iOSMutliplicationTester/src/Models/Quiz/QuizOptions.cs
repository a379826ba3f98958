namespace iOSMutliplicationTester.Models.Quiz
{
    /// <summary>
    /// What a test is built from besides the user's settings: an error count above 0 makes it a
    /// test of the questions missed at least that often.
    /// </summary>
    public class QuizOptions
    {
        public int errorCount { get; set; }
    }
}
