/*
 * Drives the settings screen: table buttons, switches, save and cancel, the rules between the
 * entry-mode switches, the max and timer settings, and the links and report. Saving writes
 * settings that later quizzes follow, while cancel drops every change made on the screen.
 */
using System.Linq;
using iOSMutliplicationTester;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsAreShownSavedFollowedAndCancelled()
    {
        using var phone = new Phone();
        phone.Set(DBValues.QUESTION_COUNT, "6");
        phone.Do("tap buttonSettings");
        Assert.Contains("button m3: x3 (selected)", phone.Screen);
        // Save stays disabled until something on the screen changes.
        Assert.Contains("button btnSave (disabled)", phone.Screen);
        Assert.Equal(("on", "off"), (phone.Value("switch switchMax"), phone.Value("switch switchSpeak")));

        // All tables start selected, so tapping every one but 3 and 7 leaves just those two
        // active.
        foreach (int table in Enumerable.Range(1, 12).Where(n => n != 3 && n != 7))
        {
            phone.Do("tap m" + table);
        }
        Assert.Contains("button btnSave\n", phone.Screen.Replace("\r", ""));
        // Turning max off limits the second number to 10, as the quiz below checks, and speaking
        // is turned on.
        phone.Do("switch switchMax");
        phone.Do("switch switchSpeak");
        phone.Do("tap btnSave");
        Assert.Contains("--- ViewController ---", phone.Screen);

        phone.Do("tap buttonStart");
        for (int i = 0; i < 6; i++)
        {
            Assert.Contains("[speak] ", phone.Screen);
            Assert.Contains(int.Parse(phone.Value("label labelFirst")), new[] { 3, 7 });
            Assert.InRange(int.Parse(phone.Value("label labelSecond")), 1, 10);
            phone.Answer(true);
            phone.Do("tap nextButton");
        }
        phone.TakeTest(0);
        phone.Do("tap bHome");

        phone.Do("tap buttonSettings");
        // The saved choices show when the screen reopens: table 1 unselected, max off, speak on.
        Assert.Contains("button m1: x1\n", phone.Screen.Replace("\r", ""));
        Assert.Equal(("off", "on"), (phone.Value("switch switchMax"), phone.Value("switch switchSpeak")));
        phone.Do("tap m1");
        phone.Do("switch switchSpeak");
        phone.Do("tap btnCancel");
        Assert.Contains("--- ViewController ---", phone.Screen);
        // Cancel discards both changes: table 1 stays inactive and speaking stays on.
        Assert.False(AppData.database.getMultipliers().First().active);
        Assert.Equal(DBValues.YES, AppData.database.getSetting(DBValues.SPEAK_QUESTIONS));
    }

    [Fact]
    public void AnEntryModeStaysOnMaxOffAsksTo10AndTheTimerComesBackOn5()
    {
        using var phone = new Phone();
        phone.Do("tap buttonSettings");
        // One entry mode must stay on. Turning multiple choice off turns typing on, and turning
        // typing off after that leaves it on.
        phone.Do("switch switchMultiChoice");
        Assert.Equal(("off", "on"), (phone.Value("switch switchMultiChoice"), phone.Value("switch switchTypeAnswer")));
        phone.Do("switch switchTypeAnswer");
        Assert.Equal("on", phone.Value("switch switchTypeAnswer"));
        phone.Do("switch switchTimer");
        // The timer switch sets the model's Timeout straight away: null when off, and 5 when it
        // comes back on.
        Assert.Null(AppData.model.Timeout);
        phone.Do("switch switchTimer");
        Assert.Equal(5, AppData.model.Timeout);
        phone.Do("switch switchMax");
        phone.Do("tap btnSave");

        // Max off is stored as a MAX_MULTIPLIER of 10.
        Assert.Equal(new[] { "10", DBValues.NO, DBValues.YES, DBValues.YES },
            new[] { DBValues.MAX_MULTIPLIER, DBValues.ENTRY_MULTIPLE_CHOICE, DBValues.ENTRY_TYPING, DBValues.SHOW_TIMER }.Select(AppData.database.getSetting));
    }

    [Fact]
    public void TheLinksOpenAndTheReportListsTheTests()
    {
        using var phone = new Phone();
        phone.Set(DBValues.QUESTION_COUNT, "2");
        phone.Do("tap buttonStart");
        phone.TakeTest(2, 1);
        phone.Do("tap bHome");

        phone.Do("tap buttonSettings");
        Assert.Contains("[open url] " + Settings.URL_FB_PAGE, phone.Do("tap bFacebook"));
        Assert.Matches(@"\[open url\] https://\S+-help", phone.Do("tap bHelp"));
        Assert.Matches(@"\[share link\] https://\S+", phone.Do("tap bShare"));
        phone.Do("tap bReport");
        // The share sheet offers these five activities; sorting keeps the check independent of
        // their order.
        Assert.Equal(new[] { "AirDrop", "CopyToPasteboard", "Mail", "Message", "Print" }, phone.Value("  offers").Split(", ").Order());
        // The report is one screen line with its fields joined by " / ". It names the user, the
        // mode and each answer with its score.
        string report = phone.Screen.Split('\n').First(l => l.Contains("UserName: User 1"));
        Assert.Contains(" User 1 Version 6 /  User details /  UserName: User 1 /  / Multiple choice mode / ", report);
        Assert.Contains(" Duration : ", report);
        // These are the two answers of the test taken above: the first right and scoring 1, the
        // second wrong and scoring 0.
        Assert.Matches(@"Answers \(2\) / Answers Question \d+ x \d+ = \d+ +Correct Score for 1 / Answers Question \d+ x \d+ = \d+ +Incorrect Score for 0", report);
        phone.Do("alert Share");
        Assert.Equal("Report Sent", phone.Value("alert"));
    }
}
