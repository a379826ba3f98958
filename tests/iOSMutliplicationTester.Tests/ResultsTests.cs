/*
 * Takes a four-question test that misses questions 0 and 2, then uses the results screen. It
 * covers the error list, where a miss can be counted as right, then sharing and starting again,
 * before checking what the database holds.
 */
using System.Linq;
using System.Text.RegularExpressions;
using iOSMutliplicationTester;
using Xunit;

public class ResultsTests
{
    [Fact]
    public void ResultButtonsErrorListOverruleAndShare()
    {
        using var phone = new Phone();
        phone.Set(DBValues.QUESTION_COUNT, "4");
        phone.Do("tap buttonStart");
        phone.TakeTest(4, 0, 2);

        phone.Do("tap bQuestions");
        Assert.Equal("Errors: 2 of 4", phone.Value("label txtErrorListTitle"));
        // The row text starts with "first x second = ", which is later used to find the overruled
        // question in the database.
        string overruled = phone.Value("  row 0 0");
        Assert.NotNull(phone.Value("  row 0 1"));
        phone.Do("row 0 0");
        Assert.Equal("Count as right?", phone.Value("alert"));
        phone.Do("alert Yes");
        // Counting a miss as right removes it from the list and recomputes the results: 3 of 4,
        // 75%, C.
        Assert.Null(phone.Value("  row 0 1"));
        Assert.Equal("Errors: 1 of 4", phone.Value("label txtErrorListTitle"));
        phone.Do("tap btnBack");
        Assert.Contains("--- ResultsController ---", phone.Screen);
        Assert.Equal(("3", "1", "75%", "C"), (phone.Value("label txtRight"), phone.Value("label txtWrong"), phone.Value("label txtGrade"), phone.Value("label txtGradeLetter")));

        phone.Do("tap bShare");
        // The shared link ends in a Base32 string in the RFC 4648 alphabet: A to Z and 2 to 7,
        // with '=' padding.
        Assert.Matches(@"\[share image\] \d+ bytes: " + Regex.Escape(Settings.SHARE_MESSAGE_TEST + " for User 1: " + Settings.URL_SHARE_RESULTS_PREFIX) + "[A-Z2-7]+=*", phone.Screen);
        phone.Do("tap bAgain");
        Assert.Contains("--- QuizController ---", phone.Screen);
        phone.TakeTest(4);
        phone.Do("tap bHome");
        Assert.Contains("--- ViewController ---", phone.Screen);

        using var db = phone.Database();
        var test = db.Table<TestRecord>().First();
        Assert.Equal((3, 1, 75.0, "C"), (test.correct, test.wrong, test.score, test.grade));
        var question = db.Table<QuestionRecord>().ToList().First(q => overruled.StartsWith(q.firstMultiplier + " x " + q.secondMultiplier + " = "));
        Assert.True(question.correct);
        // The overruled pair's error count drops back to 0, leaving only the other miss counted.
        Assert.Equal(0, db.Table<ErrorCounts>().First(c => c.firstMultiplier == question.firstMultiplier && c.secondMultiplier == question.secondMultiplier).eventCount);
        Assert.Equal(1, db.Table<ErrorCounts>().Where(c => c.eventCount > 0).Count());
        // Starting again adds a second test record rather than replacing the first.
        Assert.Equal(2, db.Table<TestRecord>().Count());
    }
}
