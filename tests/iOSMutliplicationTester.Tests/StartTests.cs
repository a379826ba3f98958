/*
 * Launches the app twice on one home directory: the first launch creates User 1, and the second
 * finds that user rather than adding another.
 */
using System.Linq;
using iOSMutliplicationTester;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartMakesTheFirstUserAndTheNextFindsThem()
    {
        string home;
        using (var phone = new Phone())
        {
            Assert.StartsWith("--- ViewController ---", phone.Screen);
            Assert.Equal("User 1", phone.Value("label userName"));
            home = phone.Home;
        }
        using (var phone = new Phone(home))
        {
            Assert.Equal("User 1", phone.Value("label userName"));
            using var db = phone.Database();
            Assert.Single(db.Table<User>());
            // There is one error-count row for each pair of the 12 by 12 tables, 144 in all, and
            // the session count is 2 after two launches.
            Assert.Equal(144, db.Table<ErrorCounts>().Count());
            Assert.Equal("2", db.Find<UserSettings>(DBValues.SESSION_COUNT).settingValue);
            // The device id is 16 characters from an alphabet without I, L, O and U.
            Assert.Matches("^[0-9A-HJKMNP-TV-Z]{16}$", db.Find<UserSettings>(DBValues.DEVICE_DATA_ID).settingValue);
        }
    }
}
