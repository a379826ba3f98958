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

        public ErrorCountsPageModel model { set { _model = value; } }

        public ErrorCountController(nint handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
        }

        public override void ViewDidDisappear(bool animated)
        {
        }

        private void ButtonTest_TouchUpInside(object sender, EventArgs e)
        {
        }

        private void ButtonBack_TouchUpInside(object sender, EventArgs e)
        {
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
