using System.Collections.Generic;

using Foundation;
using UIKit;

using iOSMutliplicationTester.Base;
using iOSMutliplicationTester.Data;

namespace iOSMutliplicationTester
{
    public partial class ErrorCountTableViewSource : UITableViewSource
    {
        #region vars

        protected List<ErrorCountGroup> errorCountsGrouped;

        #endregion

        #region constructors

        /// <summary>
        /// The list is kept by reference, so row indexes match the caller's list as it is when a
        /// row is tapped.
        /// </summary>
        public ErrorCountTableViewSource (List<ErrorCountGroup> _errorCounts)
        {
            errorCountsGrouped = _errorCounts;
        }

        #endregion

        #region methods

        public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
        {
			// Each row maps to one group by row index; the chosen error count goes to the
			// navigator, which starts the test.
			var data = EventDataFactory.errorCountTest(errorCountsGrouped[indexPath.Row].getErrorCount());

			AppNavigator.instance.testByErrorCount(data);
		}

        #endregion
    }
}
