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
			get { return testRecords_; }
			set { testRecords_ = value; }
		}
		public int testCount
		{
			get { return testCount_; }
			set { testCount_ = value; }
		}

		public User user
		{
			get { return user_; }
			set { user_ = value; }
		}

		public List<TestRecordGroup> testRecordGroups
		{
			get { return testRecordGroups_; }
			set { testRecordGroups_ = value; }
		}

		public HistoryList type
		{
			get { return type_; }
			set { type_ = value; }
		}
	}
}
