using System.Collections.Generic;
using Newtonsoft.Json;

namespace iOSMutliplicationTester.Models.Pages
{
	/// <summary>
	/// Page data for the test history list. The flat records and their grouped form describe the
	/// same tests.
	/// </summary>
	public class HistoryPageModel
	{
		// all datavals for display in the list
		private List<TestRecord> testRecords_;

		// count of tests currently in db for the user
		private int testCount_;

		// user for the tests
		private User user_;

		// group the list by date and time - for display of list
		private List<TestRecordGroup> testRecordGroups_;

		// list type enum
		private HistoryList type_;

		public HistoryPageModel() { }
		public List<TestRecord> testRecords
		{
			// data elements that are displayed on the page
			set { }
		}
		public int testCount
		{
			set { }
		}

		public User user
		{
			set { }
		}

		public List<TestRecordGroup> testRecordGroups
		{
			set { }
		}

		public HistoryList type
		{
			set { }
		}
	}
}
