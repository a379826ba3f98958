using System.Collections.Generic;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// A list of test records under one Key, for grouped table sections.
    /// </summary>
    public class TestRecordGroup : List<TestRecord>
    {
        private string _key = null;

        public string Key { set { _key = value; } }

        public TestRecordGroup(string key, List<TestRecord> items)
        {
        }
    }
}
