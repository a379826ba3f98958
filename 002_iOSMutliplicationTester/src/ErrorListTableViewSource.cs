using System.Collections.Generic;

using Foundation;
using UIKit;

using iOSMutliplicationTester.ViewControllers;
using iOSMutliplicationTester.Data;
using iOSMutliplicationTester.Utilities;
using iOSMutliplicationTester.Models.General;

namespace iOSMutliplicationTester
{
    public partial class ErrorListTableViewSource : UITableViewSource
    {
        #region vars

        protected List<QuizData> errors;

        #endregion

        #region constructors

        public ErrorListTableViewSource (List<QuizData> _errors)
        {
            errors = _errors;
        }

        #endregion

        #region methods

        /// <summary>
        /// Each row is one wrongly answered question; tapping it opens the override model for that
        /// question, then clears the selection highlight.
        /// </summary>
        public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
        {
            var question = errors[indexPath.Row];
            
            TestErrorUserOverrideModel overrideModel = new TestErrorUserOverrideModel(question);
            
            overrideModel.show();
            
            tableView.DeselectRow(indexPath, true);
        }

        #endregion
    }
}
