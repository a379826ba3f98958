using Foundation;
using System;
using UIKit;
using System.CodeDom.Compiler;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Components;
using iOSMutliplicationTester.Models.General;

namespace iOSMutliplicationTester
{
    [Register("ErrorListController")]
    public class ErrorListController : UIViewController
    {
        private EventHandler<EventData> returnClick;

        private QuestionListPageModel _model = null;

        public event EventHandler<EventData> ReturnClick
        {
            add
            {
                returnClick = null;
                returnClick += value;
            }
            remove
            {
                returnClick -= value;
            }
        }

        public QuestionListPageModel model { set { _model = value; } }

        public ErrorListController()
        {
        }

        public ErrorListController(string nibName) : base(nibName, null)
        {
        }

        public override void ViewWillAppear(bool animated)
        {
            TestErrorUserOverrideModel.AnswerOverruled += OverrideModel_AnswerOverruled;
        }

        public override void ViewDidLoad()
        {
            btnBack.TouchUpInside += BtnBack_TouchUpInside;
            txtErrorListTitle.Text = _model.title;
            userName.Text = _model.user.userName;
            ErrorListTableView.Source = new ErrorListTableViewSource(_model.questions);
        }

        public override void ViewDidDisappear(bool animated)
        {
            TestErrorUserOverrideModel.AnswerOverruled -= OverrideModel_AnswerOverruled;
        }

        /// <summary>
        /// An answer counted as right is no longer an error.
        /// </summary>
        private void OverrideModel_AnswerOverruled(object sender, EventData e)
        {
            _model.questions.Remove(((EventDataObject<QuizData>)e).val);
            ErrorListTableView.ReloadData();
            // A title that counts the errors ("Errors: 3 of 4") counts one fewer.
            _model.title = _model.title.Replace("Errors: " + (_model.questions.Count + 1) + " of", "Errors: " + _model.questions.Count + " of");
            txtErrorListTitle.Text = _model.title;
        }

        public override void DidReceiveMemoryWarning()
        {
        }

        private void BtnBack_TouchUpInside(object sender, EventArgs e)
        {
            returnClick?.Invoke(this, new EventData());
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnBack { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView ErrorListTableView { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtErrorListTitle { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel userName { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
