/*
 * Drives the error-count screen, which lists multiplication pairs by how often they were missed,
 * and the tests built from those misses. Misses are written straight into the database for user 1
 * through addQuestions, one wrong record per repeat, so each pair's count equals its repeat
 * number.
 */
using System.Collections.Generic;
using System.Linq;
using iOSMutliplicationTester;
using iOSMutliplicationTester.Models;
using iOSMutliplicationTester.Models.Quiz;
using Xunit;

public class ErrorCountTests
{
    static void Miss(int first, int second, int times)
    {
        var wrong = new QuestionRecord() { firstMultiplier = first, secondMultiplier = second, userAnswer = 0, correct = false };
        AppData.database.addQuestions(Enumerable.Repeat(wrong, times).ToList(), 1);
    }

    [Fact]
    public void TheMostMissedQuestionsAreListedAndTested()
    {
        using var phone = new Phone();
        phone.Do("tap buttonErrorCount");
        Assert.Contains("section 0: No questions missed yet.", phone.Screen);
        Assert.Contains("button buttonTest (disabled)", phone.Screen);
        phone.Do("tap buttonBack");

        // 2 x 3 gets two misses and 1 x 12 to 9 x 12 get one each. The first row shows the
        // two-time pair and the second row groups the nine one-time pairs.
        Miss(2, 3, 2);
        for (int n = 1; n <= 9; n++)
        {
            Miss(n, 12, 1);
        }
        phone.Do("tap buttonErrorCount");
        Assert.Equal("Missed 2 times | 2 x 3", phone.Value("  row 0 0"));
        Assert.StartsWith("Missed 1 time | 1 x 12, 2 x 12", phone.Value("  row 0 1"));
        Assert.Contains("button buttonTest\n", phone.Screen.Replace("\r", ""));

        // Opening a row starts a test on that pair, so its question shows 2 and 3.
        phone.Do("row 0 0");
        Assert.Equal(("2", "3"), (phone.Value("label labelFirst"), phone.Value("label labelSecond")));
        phone.TakeTest(10);
        Assert.Equal("10", phone.Value("label txtQuestions"));
        phone.Do("tap bHome");
        Assert.Contains("--- ErrorCountController ---", phone.Screen);

        phone.Do("tap buttonTest");
        phone.TakeTest(10);
        phone.Do("tap bHome");
        phone.Do("tap buttonBack");
        Assert.Contains("--- ViewController ---", phone.Screen);
    }

    [Fact]
    public void AnErrorCountTestAsksAtMost25PairsMostMissedFirst()
    {
        using var phone = new Phone();
        for (int n = 1; n <= 30; n++)
        {
            // n % 12 + 1 and n / 12 + 1 give a distinct pair for each n: n = 26 gives 3 x 3 and n
            // = 30 gives 7 x 3. The five values above 25 get two misses.
            Miss(n % 12 + 1, n / 12 + 1, n > 25 ? 2 : 1);
        }

        TestModel.instance.options = new QuizOptions() { errorCount = 1 };
        TestModel.instance.createNewTest();

        var asked = TestModel.instance.questions.Select(q => (q.firstMultiplier, q.secondMultiplier)).ToList();
        Assert.Equal(25, asked.Count);
        Assert.Equal(25, asked.Distinct().Count());
        // Order within the top five is not fixed, so both sides are sorted before comparing.
        Assert.Equal(Enumerable.Range(26, 5).Select(n => (n % 12 + 1, n / 12 + 1)).OrderBy(p => p), asked.Take(5).OrderBy(p => p));
    }
}
