using Foundation;
using UIKit;

using iOSMutliplicationTester.Base;
using iOSMutliplicationTester.Models.Data;
using iOSMutliplicationTester.Models.Quiz;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// Creates the shared helpers and opens the database (the first start creates the first user)
    /// before the home page loads.
    /// </summary>
    [Register("AppDelegate")]
    public class AppDelegate : UIApplicationDelegate
    {
        public override UIWindow Window { get; set; }

        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            ControlsHelper.instance = new ControlsHelper();
            AppNavigator.instance = new AppNavigator();
            new TestModel();
            TestResult.instance = new TestResult();
            TestDataSynchronizer.instance = new TestDataSynchronizer();
            SoundPlayer.instance = new SoundPlayer() { EffectsVolume = 1 };
            Speech.instance = new Speech();
            new BackupAndRestore();

            AppData.database = new TesterDatabase();
            AppData.database.DBReady += Database_DBReady;
            AppData.database.open();

            if (TestDataGenerator.MAKE_TEST_DATA_BUILD)
            {
                TestDataGenerator.create();
            }
            else
            {
                TestDataGenerator.instance = new TestDataGenerator();
            }

            return true;
        }

        /// <summary>
        /// Each start is a session; then the current user's settings are loaded.
        /// </summary>
        private void Database_DBReady(object sender, EventData e)
        {
            var database = (TesterDatabase)sender;
            database.setSpecicUserSetting(DBValues.SESSION_COUNT, "" + (System.Int32.Parse(database.getSetting(DBValues.SESSION_COUNT)) + 1));
            AppData.resetModel();
        }
    }
}
