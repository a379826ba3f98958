using System;
using System.Collections.Generic;
using System.Linq;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Models.Quiz;

namespace iOSMutliplicationTester.Models
{
    /// <summary>
    /// The running test: its questions, built from the current user's settings or from the user's
    /// most-missed questions, the question handed to the screen, the clock, and saving it. A new
    /// TestModel becomes the instance.
    /// </summary>
    public class TestModel
    {
        static readonly Random random = new Random();

        public event EventHandler<EventData> QuizDataReady;
        public event EventHandler<EventData> TestSaved;

        protected int activeMultipliersInt;

        public TestModel()
        {
            instance = this;
        }

        public static TestModel instance { get; protected set; }

        /// <summary>
        /// The options of the test; QuizController sets them before createNewTest.
        /// </summary>
        public QuizOptions options { get; set; } = new QuizOptions();
        public List<QuizData> questions { get; protected set; } = new List<QuizData>();
        public long testID { get; protected set; }
        public DateTime startTime { get; protected set; }
        /// <summary>
        /// The completion time to save; null saves the time of saving. Simulated tests are backdated.
        /// </summary>
        public DateTime? completionTime { get; set; }
        public int currentTestIndex { get; protected set; }
        public int requestNextIndex { get; protected set; }
        public int testQuestionCountValue { get { return questions.Count; } }
        public bool nextIsManualEntry { get { return questions[requestNextIndex].isManualEntryQuestion; } }
        /// <summary>
        /// The list of questions the test data in the history loaded last.
        /// </summary>
        public List<QuizData> testData { get; protected set; } = new List<QuizData>();

        public string runningTimeText
        {
            get
            {
                TimeSpan elapsed = DateTime.Now - startTime;
                return String.Format("{0}:{1:00}", (int)elapsed.TotalMinutes, elapsed.Seconds);
            }
        }

        /// <summary>
        /// The number of tests the current user has finished.
        /// </summary>
        public int testCount
        {
            get { return AppData.database.getTestRecords(AppSettings.individualInstance.userID).Count; }
        }

        /// <summary>
        /// Builds the questions: an error count test asks the pairs missed at least that often,
        /// most missed first; any other test asks random pairs of the active tables up to the largest
        /// second factor, as many as the question count.
        /// </summary>
        public void createNewTest()
        {
            AppSettings settings = AppSettings.individualInstance;
            List<int[]> pairs = options.errorCount > 0 ? errorCountPairs(settings.userID, options.errorCount) : tablePairs(settings);

            questions = pairs.Select((pair, index) => newQuestion(index, pair[0], pair[1],
                settings.entryTyping && (!settings.entryMultipleChoice || random.Next(2) == 0))).ToList();
            testID = DateTime.UtcNow.Ticks;
            startTime = DateTime.Now;
            completionTime = null;
            currentTestIndex = 0;
            requestNextIndex = 0;
        }

        protected List<int[]> tablePairs(AppSettings settings)
        {
            List<int> tables = AppData.database.getMultipliers().Where(m => m.active).Select(m => m.ID).ToList();
            if (tables.Count == 0)
            {
                tables = Enumerable.Range(1, Settings.MAX_MULTIPLIER).ToList();
            }
            activeMultipliersInt = tables.Aggregate(0, (bits, table) => bits | 1 << (table - 1));

            List<int[]> all = tables.SelectMany(table => Enumerable.Range(1, settings.maxMultiplier).Select(second => new[] { table, second })).ToList();
            var pairs = new List<int[]>();
            while (pairs.Count < settings.testQuestionCountValue)
            {
                pairs.AddRange(all.OrderBy(pair => random.Next()).Take(settings.testQuestionCountValue - pairs.Count));
            }
            return pairs;
        }

        /// <summary>
        /// At most MAX_ERROR_COUNTS_FOR_TEST pairs; fewer than MIN_ERROR_COUNTS_FOR_TEST are asked
        /// again until the test has that many questions.
        /// </summary>
        protected List<int[]> errorCountPairs(int userID, int errorCount)
        {
            List<int[]> missed = AppData.database.getErrorCounts(userID)
                .Where(c => c.eventCount >= errorCount)
                .OrderByDescending(c => c.eventCount)
                .Take(Settings.MAX_ERROR_COUNTS_FOR_TEST)
                .Select(c => new[] { c.firstMultiplier, c.secondMultiplier }).ToList();
            activeMultipliersInt = missed.Aggregate(0, (bits, pair) => bits | 1 << (pair[0] - 1));
            var pairs = new List<int[]>(missed);
            while (pairs.Count < Settings.MIN_ERROR_COUNTS_FOR_TEST && missed.Count > 0)
            {
                pairs.Add(missed[pairs.Count % missed.Count]);
            }
            return pairs;
        }

        protected QuizData newQuestion(int index, int first, int second, bool typed)
        {
            var question = new QuizData() { questionIndex = index, firstMultiplier = first, secondMultiplier = second, isManualEntryQuestion = typed };
            question.updateAnswerFromFactors();

            // Three distinct wrong choices near the answer, then the answer at a random place.
            int answer = question.answer;
            question.choices = new[] { first * (second + 1), first * (second - 1), (first + 1) * second, (first - 1) * second, answer + 1, answer - 1, answer + 2, answer + 10 }
                .Where(choice => choice > 0 && choice != answer).Distinct()
                .OrderBy(choice => random.Next()).Take(3)
                .Append(answer).OrderBy(choice => random.Next()).ToList();
            return question;
        }

        /// <summary>
        /// The page model of the next question to show.
        /// </summary>
        public QuizPageModel getNextPageModel()
        {
            AppSettings settings = AppSettings.individualInstance;

            return new QuizPageModel()
            {
                quizData = questions[requestNextIndex++],
                user = AppData.database.getUser(settings.userID),
                useSound = settings.sound,
                speakQuestions = settings.speakQuestions,
                showTimer = settings.showTimer,
                skipCorrect = settings.skipCorrect,
                totalQuestions = questions.Count,
                quizProgress = questions.Where(question => question.answered).Select(question => question.correct).ToList(),
                TimeElapsed = runningTimeText,
            };
        }

        /// <summary>
        /// moveOn is false while the current question stays on screen.
        /// </summary>
        public void prepareForNextQuestion(bool moveOn)
        {
            if (moveOn)
            {
                currentTestIndex++;
            }
        }

        /// <summary>
        /// Builds a test and answers it as a simulated user would, then reports an empty status.
        /// </summary>
        public void startTest()
        {
            DateTime? simulatedCompletion = completionTime;
            createNewTest();
            completionTime = simulatedCompletion;

            foreach (QuizData question in questions)
            {
                question.userAnswer = random.Next(5) == 0 ? question.choices.First(choice => choice != question.answer) : question.answer;
                question.correct = question.userAnswer == question.answer;
                question.answered = true;
                question.duration = random.Next(1500, 9000);
                QuizDataReady?.Invoke(this, EventDataFactory.updateTestDataStatus((question.questionIndex + 1) + " of " + questions.Count));
            }
            startTime = (completionTime ?? DateTime.Now).AddMilliseconds(-questions.Sum(question => question.duration));

            QuizDataReady?.Invoke(this, EventDataFactory.updateTestDataStatus(""));
        }

        /// <summary>
        /// The users who finished a test in the range with at least errorCount wrong answers.
        /// </summary>
        public List<User> getUsersForDateRange(DateTime from, DateTime to, int errorCount)
        {
            return AppData.database.getUsersForDateRange(from, to, errorCount);
        }

        /// <summary>
        /// Saves the answered questions as one test of the current user, with its totals, score and
        /// grade; a test with no answer is not saved.
        /// </summary>
        public void saveTestData()
        {
            List<QuizData> answered = questions.Where(question => question.answered).ToList();
            if (answered.Count == 0)
            {
                return;
            }

            int correct = answered.Count(question => question.correct);
            double score = scoreOf(correct, answered.Count);
            DateTime completed = completionTime ?? DateTime.Now;
            var record = new TestRecord()
            {
                completionTime = completed,
                testID = testID,
                testTimeMillisecs = (long)(completed - startTime).TotalMilliseconds,
                totalQuestions = answered.Count,
                correct = correct,
                wrong = answered.Count - correct,
                score = score,
                activeMultipliersInt = activeMultipliersInt,
                grade = gradeLetter(score),
                userID = AppSettings.individualInstance.userID,
            };

            AppData.database.addTestRecord(record);
            AppData.database.addQuestions(answered.Select(question => new QuestionRecord()
            {
                testID = testID,
                firstMultiplier = question.firstMultiplier,
                secondMultiplier = question.secondMultiplier,
                userAnswer = question.userAnswer,
                correct = question.correct,
                durationMilliSec = question.duration,
                isManualEntryQuestion = question.isManualEntryQuestion,
            }).ToList(), record.userID);

            TestSaved?.Invoke(this, new EventData());
        }

        /// <summary>
        /// Loads the questions of the current user's tests finished between start and end.
        /// </summary>
        public List<QuizData> getTestDataByDate(DateTime start, DateTime end)
        {
            testData = AppData.database.getTestRecordsByDate(AppSettings.individualInstance.userID, start, end)
                .SelectMany(test => AppData.database.getQuestions(test.testID))
                .Select((record, index) => fromRecord(record, index)).ToList();
            return testData;
        }

        public static QuizData fromRecord(QuestionRecord record, int index)
        {
            var question = new QuizData()
            {
                questionIndex = index,
                firstMultiplier = record.firstMultiplier,
                secondMultiplier = record.secondMultiplier,
                userAnswer = record.userAnswer,
                correct = record.correct,
                answered = true,
                duration = record.durationMilliSec,
                isManualEntryQuestion = record.isManualEntryQuestion,
                recordID = record.ID,
            };
            question.updateAnswerFromFactors();
            return question;
        }

        /// <summary>
        /// The share of right answers in percent, to one decimal.
        /// </summary>
        public static double scoreOf(int correct, int total)
        {
            return total == 0 ? 0 : Math.Round(100.0 * correct / total, 1);
        }

        /// <summary>
        /// A from 90 %, B from 80 %, C from 70 %, D from 60 %, else F.
        /// </summary>
        public static string gradeLetter(double score)
        {
            return score >= 90 ? "A" : score >= 80 ? "B" : score >= 70 ? "C" : score >= 60 ? "D" : "F";
        }
    }
}
