using System.Linq;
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
        string overruled = phone.Value("  row 0 0");
        Assert.NotNull(phone.Value("  row 0 1"));
        phone.Do("row 0 0");
        Assert.Equal("Count as right?", phone.Value("alert"));
        phone.Do("alert Yes");
        Assert.Null(phone.Value("  row 0 1"));
        phone.Do("tap btnBack");
        Assert.Contains("--- ResultsController ---", phone.Screen);

        phone.Do("tap bShare");
        Assert.Matches(@"\[share image\] \d+ bytes: Times Table Test Result for User 1: http://cdn\.timestables\.example/timesx/001/share6\.html\?d=[A-Z2-7]+=*", phone.Screen);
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
        Assert.Equal(0, db.Table<ErrorCounts>().First(c => c.firstMultiplier == question.firstMultiplier && c.secondMultiplier == question.secondMultiplier).eventCount);
        Assert.Equal(1, db.Table<ErrorCounts>().Where(c => c.eventCount > 0).Count());
        Assert.Equal(2, db.Table<TestRecord>().Count());
    }
}
