/*
 * Feeds a one-section table with one row for each group of missed questions. Each row shows the
 * group's key, with the group's questions listed below it. Tapping a row sends that group's error
 * count through AppNavigator to start a test of those questions.
 */
using System.Collections.Generic;
using System.Linq;

using Foundation;
using UIKit;

using iOSMutliplicationTester.Base;
using iOSMutliplicationTester.Data;

namespace iOSMutliplicationTester
{
    public partial class ErrorCountTableViewSource : UITableViewSource
    {
        #region vars

        /// <summary>
        /// Row index equals list index, so rows keep the order of this list.
        /// </summary>
        protected List<ErrorCountGroup> errorCountsGrouped;

        #endregion

        #region constructors

        public ErrorCountTableViewSource (List<ErrorCountGroup> _errorCounts)
        {
            errorCountsGrouped = _errorCounts;
        }

        #endregion

        #region methods

        /// <summary>
        /// The section argument is ignored, since every group is a row of the one default section.
        /// </summary>
        public override nint RowsInSection (UITableView tableView, nint section)
        {
            return errorCountsGrouped.Count;
        }

        public override string TitleForHeader (UITableView tableView, nint section)
        {
            // An empty list swaps the header for a prompt, and the row count is then 0 as well.
            return errorCountsGrouped.Count == 0 ? "No questions missed yet." : Settings.PAGE_ERROR_COUNT_DESCRIPTION;
        }

        /// <summary>
        /// A row is one group: how often its questions were missed, and the questions.
        /// </summary>
        public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
        {
            var group = errorCountsGrouped[indexPath.Row];
            // Reuses a queued cell when there is one, or else builds a Subtitle-style cell so that
            // DetailTextLabel exists.
            var cell = tableView.DequeueReusableCell ("ErrorCountCell") ?? new UITableViewCell (UITableViewCellStyle.Subtitle, "ErrorCountCell");

            cell.TextLabel.Text = group.Key;
            // Example: a group holding 3 x 4 and 6 x 7 shows "3 x 4, 6 x 7".
            cell.DetailTextLabel.Text = string.Join (", ", group.Select (c => c.firstMultiplier + " x " + c.secondMultiplier));
            return cell;
        }

        public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
        {
			// What is passed on is the group's own error count, not the row index.
			var data = EventDataFactory.errorCountTest(errorCountsGrouped[indexPath.Row].getErrorCount());

			AppNavigator.instance.testByErrorCount(data);
		}

        #endregion
    }
}
