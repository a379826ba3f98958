using Foundation;
using System;
using UIKit;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using iOSMutliplicationTester.Models.Pages;

namespace iOSMutliplicationTester
{
	[Register ("HistoryController")]
	public class HistoryController : UIViewController
	{
        private HistoryPageModel _model = null;
        private ErrorListController errorPage = null;

        protected const int Old = 0;

        protected const int New = 1;

        protected const int Best = 2;

        protected List<UIButton> segmentButtons = new List<UIButton>();

        protected int activeSegment = 0;

        public HistoryPageModel model { set { _model = value; } }

        public HistoryController(nint handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
        }

        public void detailClick(TestRecord testRecord)
        {
        }

        private void ErrorPage_ReturnClick(object sender, EventData e)
        {
        }

        protected void renderSegments()
        {
        }

        protected void setButtonImages()
        {
        }

        private void segmentButton_TouchUpInside(object sender, EventArgs e)
        {
        }

        protected void resetTable()
        {
        }

        protected void getData()
        {
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnBest { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnNew { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnOld { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView historyTableView { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIImageView imgBackground { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel userName { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
