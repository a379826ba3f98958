using System;
using System.Collections.Generic;

namespace ValleLor.Multiplication
{
    /// <summary>
    /// One finished test as the share report lists it.
    /// </summary>
    public class TestSession
    {
        public string Title { get; set; }
        public DateTime StartTime { get; set; }
        public TimeSpan Duration { get; set; }
        public List<AnswerDetails> Answers { get; set; } = new List<AnswerDetails>();
    }

    public class AnswerDetails
    {
        public Question Question { get; set; }
        public bool IsCorrect { get; set; }
        public string KeysPressed { get; set; }
        public int Score { get; set; }
    }

    public class Question
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>
    /// What the share report is built from: the user's tests.
    /// </summary>
    public class ShareText
    {
        public int userID { get; set; }
        public string currVersion { get; set; }
        public List<UserReport> userReports { get; set; } = new List<UserReport>();
    }

    public class UserReport
    {
        public string userName { get; set; }
        public List<TestSession> TestSessions { get; set; } = new List<TestSession>();
    }
}
