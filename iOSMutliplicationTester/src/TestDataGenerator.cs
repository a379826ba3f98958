using System;
using System.Collections.Generic;
using System.Linq;

using CoreFoundation;
using Foundation;
using UIKit;

using iOSMutliplicationTester.Utilities;

namespace iOSMutliplicationTester
{
    public partial class TestDataGenerator
    {
        #region CONSTANTS

        /// <summary>
        /// Compile-time switch for builds that generate simulated test data.
        /// </summary>
        public const Boolean MAKE_TEST_DATA_BUILD = false;

        #endregion

        #region vars

        private static TestDataGenerator sharedInstance;

        protected Int32 testCount;
        protected Int32 testIndex;
        protected String status;
        protected List<Boolean> corrects;
        protected List<DateTime> simulatedDates;
        protected NSTimer secondsCounter;
        protected nint backgroundTaskID;

        #endregion

        #region events

        public event EventHandler<EventData> TestUpdateEvent;

        #endregion

        #region constructors

        public TestDataGenerator()
        {

        }

        #endregion

        #region properties

        public static TestDataGenerator instance
        {
            get { return sharedInstance; }
            set { sharedInstance = value; }
        }

        /// <summary>
        /// The test being made, as the update event tells it ("5 of 82"); empty once all are made.
        /// </summary>
        public String getStatus()
        {
            return testIndex < testCount ? (testIndex + 1) + " of " + testCount : "";
        }

        #endregion

        #region helpers

        protected void updateTimerDisplay()
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Sets up the shared instance to simulate 82 tests, starting from index 0 with one date a
        /// test and an empty result list, and starts the first test model.
        /// </summary>
        public static void create()
        {
            instance = new TestDataGenerator();
            instance.testCount = 82;
            instance.testIndex = 0;
            instance.simulatedDates = new List<DateTime>();
            instance.corrects = new List<Boolean>();
            // One simulated test a day, the last one yesterday.
            instance.simulatedDates.AddRange(Enumerable.Range(0, instance.testCount).Select(day => DateTime.Today.AddDays(day - instance.testCount).AddHours(17)));

			var model = new Models.TestModel();

			model.QuizDataReady += instance.Model_QuizDataReady;
			model.TestSaved += instance.Model_TestSaved;
			model.completionTime = instance.simulatedDates[instance.testIndex];

			model.startTest();
		}

		protected void nextTest()
		{
			var model = new Models.TestModel();

			model.QuizDataReady += Model_QuizDataReady;
			model.TestSaved += Model_TestSaved;
			model.completionTime = simulatedDates[testIndex];

			model.startTest();
		}

		/// <summary>
		/// Keeps the app running in the background while a simulated test is finished off.
		/// </summary>
		public void StartBackgroundTask()
		{
			backgroundTaskID = UIApplication.SharedApplication.BeginBackgroundTask(() => UIApplication.SharedApplication.EndBackgroundTask(backgroundTaskID));
		}

		private void Model_QuizDataReady(object sender, EventData e)
		{
			var data = (EventDataObject<String>)e;

			status = data.val;

			// An empty status means the quiz data is finished, so saving starts; a non-empty
			// status only reports progress.
			if (String.IsNullOrEmpty(status))
			{
				// Get the shared instance of NSProcessInfo
				NSProcessInfo pInfo = NSProcessInfo.ProcessInfo;

				// keep the app from being terminated while the data is saved
				pInfo.DisableAutomaticTermination("Disconnect");

				// MAKE TEST DATA
				nint taskID = 0;
				// The expiration handler ends the task and turns automatic termination back on, so
				// both are undone if the system runs out of background time.
				taskID = UIApplication.SharedApplication.BeginBackgroundTask((() =>
						{
					// End the task so the system doesn't kill the app

					UIApplication.SharedApplication.EndBackgroundTask(taskID);

					//Allow for normal termination.
					pInfo.EnableAutomaticTermination("Disconnect");
				}));

				//Run the task asynchronously
				DispatchQueue.DefaultGlobalQueue.DispatchAsync(() =>
				{
					TestModel.instance.saveTestData();

					// Saved: the task ends and normal termination is allowed again.
					UIApplication.SharedApplication.EndBackgroundTask(taskID);
					pInfo.EnableAutomaticTermination("Disconnect");

                    instance.simulateQuestion();
                });

            }
			else
			{
				if (TestUpdateEvent != null)
				{
					System.Console.WriteLine("testdata generator event here");

					// testIndex is zero-based, so it is shown plus one, for example "1 of 82".
					TestUpdateEvent(this, EventDataFactory.updateTestDataStatus("" + (testIndex + 1) + " of " + instance.testCount));
				}
			}
		}

		private void Model_TestSaved(object sender, EventData e)
		{
			if (TestUpdateEvent != null)
			{
				TestUpdateEvent(this, EventDataFactory.updateTestDataStatus("")); // test saved but we are done
			}
		}

		protected void simulateQuestion()
		{
			if (TestUpdateEvent != null)
			{
				TestUpdateEvent(this, EventDataFactory.updateTestDataStatus("" + (testIndex + 1) + " of " + instance.testCount));
			}

            instance.StartBackgroundTask();

            // One second is 1 * 1,000,000,000 nanoseconds; continueQuiz runs once on the global
            // queue after that delay.
            DispatchQueue.DefaultGlobalQueue.DispatchAfter(new DispatchTime(DispatchTime.Now, 1 * 1000000000), () => { this.continueQuiz(); }); 
        }

		/// <summary>
		/// The next simulated test, until all are made; then an empty status says the data is done.
		/// </summary>
		protected void continueQuiz()
		{
			UIApplication.SharedApplication.EndBackgroundTask(backgroundTaskID);

			if (++testIndex < testCount)
			{
				nextTest();
				return;
			}

			if (TestUpdateEvent != null)
			{
				TestUpdateEvent(this, EventDataFactory.updateTestDataStatus("")); // test saved but we are done
			}
		}
        #endregion
    }
}
