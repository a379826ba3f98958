using Foundation;
using System;
using UIKit;
using System.CodeDom.Compiler;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Components;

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

        public override void ViewWillAppear(bool animated)
        {
        }

        public override void ViewDidLoad()
        {
        }

        public override void DidReceiveMemoryWarning()
        {
        }

        private void BtnBack_TouchUpInside(object sender, EventArgs e)
        {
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
