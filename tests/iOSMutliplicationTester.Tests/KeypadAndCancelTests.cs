/*
 * Exercises the typed-answer mode, which is set through the database before starting. It covers
 * the on-screen keypad, its enter and delete keys, the saved records of typed answers, and
 * cancelling a test halfway. Phone.Answer(false) enters the right product plus one, as the label
 * check shows.
 */
using System.Linq;
using iOSMutliplicationTester;
using Xunit;

public class KeypadAndCancelTests
{
    [Fact]
    public void TypedAnswersAreTakenOnTheKeypadAndSavedWithTheirType()
    {
        using var phone = new Phone();
        phone.Set(DBValues.QUESTION_COUNT, "3");
        phone.Set(DBValues.ENTRY_MULTIPLE_CHOICE, DBValues.NO);
        phone.Set(DBValues.ENTRY_TYPING, DBValues.YES);

        phone.Do("tap buttonStart");
        Assert.Null(phone.Value("button choice1"));
        // The correct product is read from the screen so the typed wrong answer and the feedback
        // text can be checked against it.
        int answer = int.Parse(phone.Value("label labelFirst")) * int.Parse(phone.Value("label labelSecond"));
        phone.Answer(false);
        Assert.Equal("" + (answer + 1), phone.Value("label labelAnswer"));
        Assert.Equal("Wrong...the answer is " + answer, phone.Value("label UILabel"));
        // After an answer the digit keys stay disabled until the next question.
        Assert.Contains("button UIButton: 5 (disabled)", phone.Screen);
        phone.Do("tap nextButton");
        phone.TakeTest(2);

        Assert.Equal(("3", "2"), (phone.Value("label txtQuestions"), phone.Value("label txtRight")));
        using var db = phone.Database();
        // Every saved question carries isManualEntryQuestion, and the wrong one stores the value
        // that was typed.
        Assert.All(db.Table<QuestionRecord>().ToList(), q => Assert.True(q.isManualEntryQuestion));
        Assert.Equal(answer + 1, db.Table<QuestionRecord>().First(q => !q.correct).userAnswer);
    }

    [Fact]
    public void EnterNeedsDigitsAndDeleteTakesTheLastOff()
    {
        using var phone = new Phone();
        phone.Set(DBValues.ENTRY_MULTIPLE_CHOICE, DBValues.NO);
        phone.Set(DBValues.ENTRY_TYPING, DBValues.YES);
        phone.Do("tap buttonStart");

        Assert.Contains("button UIButton: enter (disabled)", phone.Screen);
        // With nothing typed, tapping next is refused, and Do returns the refusal.
        Assert.Contains("disabled: nextButton", phone.Do("tap nextButton"));
        phone.Do("tap 1");
        phone.Do("tap 2");
        Assert.Equal("12", phone.Value("label labelAnswer"));
        Assert.DoesNotContain("enter (disabled)", phone.Screen);
        phone.Do("tap 3");
        phone.Do("tap 4");
        // The fourth digit is dropped, so an answer holds at most three digits: typing 1, 2, 3, 4
        // gives 123.
        Assert.Equal("123", phone.Value("label labelAnswer"));
        phone.Do("tap del");
        phone.Do("tap del");
        phone.Do("tap del");
        // A cleared label may read as null, so null counts as empty here.
        Assert.Equal("", phone.Value("label labelAnswer") ?? "");
        Assert.Contains("button UIButton: enter (disabled)", phone.Screen);
    }

    [Fact]
    public void CancelAsksThenSavesTheAnsweredPartAndGoesHome()
    {
        using var phone = new Phone();
        phone.Do("tap buttonStart");
        phone.TakeTest(2, 1);

        phone.Do("tap closeButton");
        Assert.Equal("Cancel the test.", phone.Value("alert"));
        phone.Do("alert No");
        Assert.Contains("--- QuizController ---", phone.Screen);
        phone.Do("tap closeButton");
        phone.Do("alert Yes");
        // The move home after the confirmation can lag, so one wait is allowed before the check.
        if (!phone.Screen.Contains("--- ViewController"))
        {
            phone.Do("wait 1");
        }

        Assert.Contains("--- ViewController ---", phone.Screen);
        using var db = phone.Database();
        var test = db.Table<TestRecord>().Single();
        // Only the two answered questions are saved: one right of two is 50%, grade F.
        Assert.Equal((2, 1, "F"), (test.totalQuestions, test.correct, test.grade));
        Assert.Equal(2, db.Table<QuestionRecord>().Count());
    }
}
