using SQLite;
using UIKit;

namespace iOSMutliplicationTester
{
    public class AppData
    {
        /// <summary>
        /// A single static instance shared by every screen.
        /// </summary>
        public static Model model;

        protected static AppData instance;

        public static void resetModel()
        {
        }
    }
}
