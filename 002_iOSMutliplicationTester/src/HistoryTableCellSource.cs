using System.Collections.Generic;

using Foundation;
using UIKit;

using iOSMutliplicationTester.Data;
using iOSMutliplicationTester.Utilities;

namespace iOSMutliplicationTester
{
	public partial class HistoryTableCellSource : UITableViewSource
	{
		#region vars

		protected List<TestRecordGroup> groupedTestHistory;
		protected HistoryController historyController;

		#endregion

		#region constructors

		public HistoryTableCellSource (List<TestRecordGroup> tests, HistoryController owner_)
		{
			groupedTestHistory = tests;
			historyController = owner_;
		}

		#endregion

		#region methods

		/// <summary>
		/// Rows are grouped by section, so every row in a section loads the same start-to-end date
		/// range.
		/// </summary>
		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			TestRecordGroup group = groupedTestHistory[indexPath.Section];

			TestModel.instance.getTestDataByDate(group.start, group.end);
		}


		/// <summary>
		/// The accessory button does the same as selecting the row.
		/// </summary>
		public override void AccessoryButtonTapped (UITableView tableView, NSIndexPath indexPath)
		{
			TestRecordGroup group = groupedTestHistory[indexPath.Section];

			TestModel.instance.getTestDataByDate(group.start, group.end);
		}

		#endregion
	}
}
