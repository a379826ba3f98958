using Foundation;
using System;
using UIKit;
using System.CodeDom.Compiler;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Components;

namespace iOSMutliplicationTester
{
	[Register ("ErrorCountController")]
	public class ErrorCountController : UIViewController
	{
        private EventHandler<EventData> testClick;
        private EventHandler<EventData> returnClick;
        private EventHandler<EventData> viewRemoved;

        private ErrorCountsPageModel _model = null;

        public event EventHandler<EventData> TestClick
        {
            add
            {
                testClick = null;
                testClick += value;
            }
            remove
            {
                testClick -= value;
            }
        }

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

        public event EventHandler<EventData> ViewRemoved
        {
            add
            {
                viewRemoved = null;
                viewRemoved += value;
            }
            remove
            {
                viewRemoved -= value;
            }
        }

        /// <summary>
        /// The home page's name for TestClick.
        /// </summary>
        public event EventHandler<EventData> ErrorCountsTestClick
        {
            add { TestClick += value; }
            remove { TestClick -= value; }
        }

        public ErrorCountsPageModel model { set { _model = value; } }

        public ErrorCountController(nint handle) : base(handle)
        {
        }

        public ErrorCountController(string nibName) : base(nibName, null)
        {
        }

        /// <summary>
        /// The test is offered once enough questions have been missed.
        /// </summary>
        public override void ViewDidLoad()
        {
            buttonTest.TouchUpInside += ButtonTest_TouchUpInside;
            buttonBack.TouchUpInside += ButtonBack_TouchUpInside;
            userName.Text = _model.user.userName;
        }

        /// <summary>
        /// Coming back from a test, the page shows the counts as they are stored now.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            var startPageModel = new StartPageModel();
            startPageModel.processErrorCountsClick();
            _model = startPageModel.errorCountsPageModel;

            buttonTest.Enabled = _model.allQuestionsWrongCount >= Settings.MIN_ERROR_COUNTS_FOR_TEST;
            ErrorCountTableView.Source = new ErrorCountTableViewSource(_model.errorCountGroups);
            ErrorCountTableView.ReloadData();
        }

        /// <summary>
        /// Only leaving for good removes the page; a test pushed on top does not.
        /// </summary>
        public override void ViewDidDisappear(bool animated)
        {
            if (IsMovingFromParentViewController)
            {
                viewRemoved?.Invoke(this, new EventData());
            }
        }

        /// <summary>
        /// A test of every missed question, most missed first.
        /// </summary>
        private void ButtonTest_TouchUpInside(object sender, EventArgs e)
        {
            testClick?.Invoke(this, EventDataFactory.errorCountTest(1));
        }

        private void ButtonBack_TouchUpInside(object sender, EventArgs e)
        {
            returnClick?.Invoke(this, new EventData());
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton buttonBack { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton buttonTest { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView ErrorCountTableView { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel userName { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
