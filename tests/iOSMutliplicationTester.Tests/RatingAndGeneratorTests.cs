/*
 * Checks when the app asks for a rating across restarts on the same home directory. It also checks
 * that the test-data generator, run from a launch override, saves all its simulated tests. Session
 * counts are written to the database before a phone is disposed, so the next launch reads them.
 */
using System;
using System.Linq;
using Foundation;
using UIKit;
using iOSMutliplicationTester;
using Xunit;

public class RatingAndGeneratorTests
{
    [Fact]
    public void TheRatingIsAskedAfter5SessionsThenEvery15UntilNeverAgain()
    {
        string home;
        using (var phone = new Phone())
        {
            home = phone.Home;
            var settings = AppSettings.individualInstance;
            // The rating is due at session 5 and then every 15 sessions: 5, 20 and 35 within 1 to
            // 40.
            Assert.Equal(new[] { 5, 20, 35 }, Enumerable.Range(1, 40).Where(n => { settings.sessionCount = n; return settings.ratingDue; }));
            Assert.Null(phone.Value("alert"));
            // Launching adds one session, so 4 becomes 5 on the next phone and the prompt shows.
            AppData.database.setSpecicUserSetting(DBValues.SESSION_COUNT, "4");
        }
        using (var phone = new Phone(home))
        {
            Assert.Equal("Rate iOS", phone.Value("alert"));
            Assert.Contains("[share link] " + Settings.URL_FREE_APP_EASY, phone.Do("alert Don't Show Again"));
            // 19 becomes 20 on launch, which is a due count, but the choice made above suppresses
            // the prompt.
            AppData.database.setSpecicUserSetting(DBValues.SESSION_COUNT, "19");
        }
        using (var phone = new Phone(home))
        {
            Assert.Null(phone.Value("alert"));
            Assert.Equal(DBValues.YES, AppData.database.getSetting(DBValues.HAS_RATED));
        }
    }

    class GeneratorDelegate : AppDelegate
    {
        /// <summary>
        /// The generator is started only after the base launch has set the app up.
        /// </summary>
        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            base.FinishedLaunching(application, launchOptions);
            TestDataGenerator.create();
            return true;
        }
    }

    [Fact]
    public void TheGeneratorSavesItsSimulatedTestsToTheEnd()
    {
        using var phone = new Phone(appDelegate: typeof(GeneratorDelegate));
        Assert.Matches(@"Test \d+ of 82", phone.Value("label mainDisplay"));
        using var db = phone.Database();
        // Polls up to 40 times, 3 seconds each, until all 82 tests are saved. It then waits 2 more
        // seconds for the display to clear.
        for (int i = 0; i < 40 && db.Table<TestRecord>().Count() < 82; i++)
        {
            phone.Do("wait 3");
        }
        phone.Do("wait 2");

        Assert.Equal("Test ", phone.Value("label mainDisplay"));
        var tests = db.Table<TestRecord>().OrderBy(t => t.userTestID).ToList();
        Assert.Equal(Enumerable.Range(1, 82), tests.Select(t => t.userTestID));
        Assert.Equal(82, tests.Select(t => t.completionTime.Date).Distinct().Count());
        Assert.True(tests.Last().completionTime < DateTime.Today);
    }
}
