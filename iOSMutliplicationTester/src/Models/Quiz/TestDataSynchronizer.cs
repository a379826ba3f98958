using System;
using CoreFoundation;
using iOSMutliplicationTester.Models.Data;

namespace iOSMutliplicationTester.Models.Quiz
{
    /// <summary>
    /// Sends the saved test data off the device.
    /// </summary>
    public class TestDataSynchronizer
    {
        public static TestDataSynchronizer instance;

        /// <summary>
        /// Backs the data up in the background under the device's restore code; a failure is only
        /// logged.
        /// </summary>
        public void submitTestData()
        {
            string code = AppData.database.getSetting(DBValues.DEVICE_DATA_ID);

            DispatchQueue.DefaultGlobalQueue.DispatchAsync(() =>
            {
                try
                {
                    BackupAndRestore.instance.Backup(code);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Backup after the test failed: " + e.Message);
                }
            });
        }
    }
}
