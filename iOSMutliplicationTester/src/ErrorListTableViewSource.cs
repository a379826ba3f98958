/*
 * Feeds a one-section table with one row for each missed question: the operands with the user's
 * answer, and the correct answer below them. Tapping a row opens TestErrorUserOverrideModel for
 * that question, then clears the row's highlight.
 */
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

        /// <summary>
        /// Row index equals list index.
        /// </summary>
        protected List<QuizData> errors;

        #endregion

        #region constructors

        public ErrorListTableViewSource (List<QuizData> _errors)
        {
            errors = _errors;
        }

        #endregion

        #region methods

        public override nint RowsInSection (UITableView tableView, nint section)
        {
            return errors.Count;
        }

        /// <summary>
        /// A row shows the question with the user's answer, and the right answer.
        /// </summary>
        public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
        {
            var question = errors[indexPath.Row];
            // Reuses a queued cell or builds a Subtitle-style one, so that DetailTextLabel is
            // available.
            var cell = tableView.DequeueReusableCell ("ErrorListCell") ?? new UITableViewCell (UITableViewCellStyle.Subtitle, "ErrorListCell");

            // Example: 6 x 7 answered with 40 reads "6 x 7 = 40", with "right: 42" below it.
            cell.TextLabel.Text = question.firstMultiplier + " x " + question.secondMultiplier + " = " + question.userAnswer;
            cell.DetailTextLabel.Text = "right: " + question.answer;
            return cell;
        }

        public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
        {
            var question = errors[indexPath.Row];
            
            new TestErrorUserOverrideModel(question).show();
            
            // Deselects after show() has been called, so the row does not stay highlighted once
            // the popup is open.
            tableView.DeselectRow(indexPath, true);
        }

        #endregion
    }
}
