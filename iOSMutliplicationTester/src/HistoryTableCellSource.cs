/*
 * Maps grouped test records onto a sectioned table: the section index picks a TestRecordGroup and
 * the row index picks a record inside it. Cells come from the "HistoryTableCell" reuse queue and
 * fill themselves through UpdateCell. Tapping a row and tapping its accessory button do the same
 * two things in order. First TestModel loads the data for the group's start–end range, then the
 * record goes to the owning HistoryController's detailClick.
 */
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
		/// <summary>
		/// The controller that receives detail clicks for the tapped record.
		/// </summary>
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
		/// One section for each group, one row for each of its tests.
		/// </summary>
		public override nint NumberOfSections (UITableView tableView)
		{
			return groupedTestHistory.Count;
		}

		public override nint RowsInSection (UITableView tableView, nint section)
		{
			// The nint section is cast to int to index the list.
			return groupedTestHistory[(int)section].Count;
		}

		public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
		{
			// No fallback cell is made here, so "HistoryTableCell" must be registered with the
			// table for the dequeue and cast to succeed.
			var cell = (HistoryTableCell)tableView.DequeueReusableCell ("HistoryTableCell");

			cell.UpdateCell (groupedTestHistory[indexPath.Section][indexPath.Row]);
			return cell;
		}

		public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
		{
			TestRecordGroup group = groupedTestHistory[indexPath.Section];

			// The data for the group's whole date range is requested before the record is passed
			// to detailClick.
			TestModel.instance.getTestDataByDate(group.start, group.end);
			historyController.detailClick(group[indexPath.Row]);
		}


		/// <summary>
		/// Same two steps as RowSelected.
		/// </summary>
		public override void AccessoryButtonTapped (UITableView tableView, NSIndexPath indexPath)
		{
			TestRecordGroup group = groupedTestHistory[indexPath.Section];

			TestModel.instance.getTestDataByDate(group.start, group.end);
			historyController.detailClick(group[indexPath.Row]);
		}

		#endregion
	}
}
