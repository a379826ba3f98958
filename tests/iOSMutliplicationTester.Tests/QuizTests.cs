/*
 * Plays a four-question multiple-choice test with spoken questions and checks the feedback, the
 * results screen and the saved records. It then checks grade boundaries, per-user error counts and
 * per-user test numbering directly on the database layer.
 */
using System.Collections.Generic;
using System.Linq;
using iOSMutliplicationTester;
using iOSMutliplicationTester.Models;
using iOSMutliplicationTester.Models.Quiz;
using Xunit;

public class QuizTests
{
    [Fact]
    public void MultipleChoiceQuizShowsResultsAndIsSaved()
    {
        using var phone = new Phone();
        phone.Set(DBValues.QUESTION_COUNT, "4");
        phone.Set(DBValues.SPEAK_QUESTIONS, DBValues.YES);

        phone.Do("tap buttonStart");
        // With speaking on, each question is spoken as the first number, "times", then the second.
        Assert.Matches(@"\[speak\] \d+ times \d+", phone.Screen);
        int first = int.Parse(phone.Value("label labelFirst")), second = int.Parse(phone.Value("label labelSecond"));
        phone.Answer(false);
        Assert.Equal("Wrong...the answer is " + first * second, phone.Value("label labelAnswer"));
        Assert.Contains("[sound] bad.wav", phone.Screen);
        phone.Do("tap nextButton");
        phone.Answer(true);
        Assert.Equal("Correct! Looking good!", phone.Value("label labelAnswer"));
        // Skipping correct answers is switched on mid-test. From then on a right answer moves
        // straight to the next question, with no next button and no feedback text.
        phone.Set(DBValues.SKIP_CORRECT, DBValues.YES);
        phone.Do("tap nextButton");
        phone.Answer(true);
        Assert.DoesNotContain("button nextButton", phone.Screen);
        Assert.Equal("", phone.Value("label labelAnswer") ?? "");
        phone.Answer(true);
        phone.TakeTest(0);

        Assert.Equal(new[] { "4", "3", "1", "75%", "C", "User 1" },
            new[] { "txtQuestions", "txtRight", "txtWrong", "txtGrade", "txtGradeLetter", "userName" }.Select(l => phone.Value("label " + l)));
        phone.Do("tap bHome");
        Assert.Contains("--- ViewController ---", phone.Screen);

        using var db = phone.Database();
        var test = db.Table<TestRecord>().Single();
        // 0xFFF has the low 12 bits set, one for each table from 1 to 12, all of them active by
        // default.
        Assert.Equal((1, 1, 4, 3, 1, 75.0, "C", 0xFFF), (test.userID, test.userTestID, test.totalQuestions, test.correct, test.wrong, test.score, test.grade, test.activeMultipliersInt));
        var questions = db.Table<QuestionRecord>().ToList();
        Assert.Equal(4, questions.Count);
        Assert.All(questions, q => Assert.Equal(test.testID, q.testID));
        var missed = db.Table<ErrorCounts>().Where(c => c.eventCount > 0).ToList();
        // Only the one missed pair gets an error count, and that count is 1.
        Assert.Equal((first, second, 1), (missed.Single().firstMultiplier, missed.Single().secondMultiplier, missed.Single().eventCount));
    }

    [Fact]
    public void GradesCountsAndTestNumbersFollowTheirRules()
    {
        // Boundaries are inclusive: 90 is A, 89.9 is B, and anything below 60 is F.
        Assert.Equal("A,B,B,C,D,F", string.Join(",", new[] { 90, 89.9, 80, 70, 60, 59.9 }.Select(TestModel.gradeLetter)));

        using var phone = new Phone();
        var database = AppData.database;
        database.addUser("Second");
        QuestionRecord Question(bool correct) => new QuestionRecord() { testID = 9, firstMultiplier = 6, secondMultiplier = 7, userAnswer = correct ? 42 : 41, correct = correct };
        database.addQuestions(new List<QuestionRecord>() { Question(false), Question(true) }, 1);
        database.addQuestions(new List<QuestionRecord>() { Question(false) }, 1);
        // Each wrong record adds one to the user's count for its pair and the correct one adds
        // nothing, so two wrong answers give 2. The second user's row for the same pair stays 0.
        Assert.Equal(2, database.getErrorCounts(1).Single(c => c.firstMultiplier == 6 && c.secondMultiplier == 7).eventCount);
        Assert.Equal(0, database.getErrorCounts(2).Single(c => c.firstMultiplier == 6 && c.secondMultiplier == 7).eventCount);

        foreach (int user in new[] { 1, 2, 1 })
        {
            database.addTestRecord(new TestRecord() { userID = user, testID = user });
        }
        // userTestID counts per user: user 1's second record gets 2 and user 2's first gets 1.
        // Both of user 1's records pass testID 1, so the testID passed in does not decide the
        // number.
        Assert.Equal(new[] { 1, 2 }, database.getTestRecords(1).Select(t => t.userTestID));
        Assert.Equal(new[] { 1 }, database.getTestRecords(2).Select(t => t.userTestID));
    }
}
