/*
 * One named setting with a text value, both empty by default.
 */
namespace iOSMutliplicationTester
{
    [System.Serializable()]
    public class UserSettings
    {
        private string _settingName = "";
        private string _settingValue = "";
        /// <summary>
        /// As primary key, each name holds at most one row.
        /// </summary>
        [SQLite.PrimaryKey]
        public string settingName { get { return _settingName; } set { _settingName = value; } }
        public string settingValue { get { return _settingValue; } set { _settingValue = value; } }
    }
}
