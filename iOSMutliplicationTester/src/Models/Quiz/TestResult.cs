using System;
using System.Collections.Generic;
using System.Linq;
using iOSMutliplicationTester.Models.Pages;

namespace iOSMutliplicationTester.Models.Quiz
{
    /// <summary>
    /// The result of the test that just finished, as the results page and its error list show it.
    /// </summary>
    public class TestResult
    {
        public static TestResult instance;

        public ResultsPageModel resultsPageModel { get; protected set; }
        public QuestionListPageModel errorsPageModel { get; protected set; }

        /// <summary>
        /// The wrong answers of the running test so far.
        /// </summary>
        public int errorCount
        {
            get { return TestModel.instance.questions.Count(question => question.answered && !question.correct); }
        }

        /// <summary>
        /// Builds the result from the running test's answers. recentUsers, the number of users who
        /// tested in the last day with as many errors, is not shown anywhere.
        /// </summary>
        public void save(int recentUsers)
        {
            TestModel test = TestModel.instance;
            DateTime completedAt = test.completionTime ?? DateTime.Now;
            build(test.questions.Where(question => question.answered).ToList(), completedAt, (long)(completedAt - test.startTime).TotalMilliseconds);
        }

        /// <summary>
        /// Reads the finished test back from the database, so the pages show what is stored.
        /// </summary>
        public void reload()
        {
            TestRecord record = AppData.database.getTestRecord(TestModel.instance.testID);
            if (record != null)
            {
                build(AppData.database.getQuestions(record.testID).Select((question, index) => TestModel.fromRecord(question, index)).ToList(), record.completionTime, record.testTimeMillisecs);
            }
        }

        protected void build(List<QuizData> questions, DateTime completedAt, long testTimeMillisecs)
        {
            User user = AppData.database.getUser(AppSettings.individualInstance.userID);
            int correct = questions.Count(question => question.correct);
            double score = TestModel.scoreOf(correct, questions.Count);

            resultsPageModel = new ResultsPageModel()
            {
                totalQuestions = questions.Count,
                correct = correct,
                wrong = questions.Count - correct,
                score = score,
                gradeLetter = TestModel.gradeLetter(score),
                questions = questions,
                testTimeMillisecs = testTimeMillisecs,
                useSound = AppSettings.individualInstance.sound,
                user = user,
                completedAt = completedAt,
                // Each question as first * 100 + second, in the order asked: 708 is 7 x 8.
                questionSequence = questions.Select(question => question.firstMultiplier * 100 + question.secondMultiplier).ToList(),
            };
            errorsPageModel = new QuestionListPageModel()
            {
                title = "Errors: " + resultsPageModel.wrong + " of " + questions.Count,
                questions = questions.Where(question => !question.correct).ToList(),
                user = user,
            };
        }
    }
}
