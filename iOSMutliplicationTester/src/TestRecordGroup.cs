using System;
using System.Collections.Generic;
using System.Linq;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// A list of test records under one Key, for grouped table sections.
    /// </summary>
    public class TestRecordGroup : List<TestRecord>
    {
        private string _key = null;

        public string Key { get { return _key; } set { _key = value; } }

        public TestRecordGroup(string key, List<TestRecord> items)
        {
            Key = key;
            AddRange(items);
        }

        /// <summary>
        /// The first and the last completion time of the group's tests.
        /// </summary>
        public DateTime start { get { return this.Min(t => t.completionTime); } }
        public DateTime end { get { return this.Max(t => t.completionTime); } }
    }
}
