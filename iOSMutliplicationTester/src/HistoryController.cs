using Foundation;
using System;
using UIKit;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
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
            segmentButtons = new List<UIButton>() { btnOld, btnNew, btnBest };
            foreach (UIButton button in segmentButtons)
            {
                button.TouchUpInside += segmentButton_TouchUpInside;
            }
            userName.Text = AppSettings.individualInstance.userName;

            setButtonImages();
        }

        /// <summary>
        /// Coming back from a test's error list, the rows show the scores as they are stored now.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            getData();
            resetTable();
        }

        /// <summary>
        /// Opens the error list of the test, whose questions getTestDataByDate has loaded.
        /// </summary>
        public void detailClick(TestRecord testRecord)
        {
            var display = new TestRowDisplayData();
            display.createFromTestRecord(testRecord);

            errorPage = new ErrorListController("ErrorListController");
            errorPage.model = new QuestionListPageModel()
            {
                title = display.popupTitle,
                questions = TestModel.instance.testData.Where(question => !question.correct).ToList(),
                user = User.GetUser(testRecord.userID),
            };
            errorPage.ReturnClick += ErrorPage_ReturnClick;

            NavigationController.PushViewController(errorPage, false);
        }

        private void ErrorPage_ReturnClick(object sender, EventData e)
        {
            NavigationController.PopViewController(false);
        }

        protected void renderSegments()
        {
        }

        /// <summary>
        /// The button of the active order shows selected.
        /// </summary>
        protected void setButtonImages()
        {
            for (int i = 0; i < segmentButtons.Count; i++)
            {
                segmentButtons[i].Selected = i == activeSegment;
            }
        }

        private void segmentButton_TouchUpInside(object sender, EventArgs e)
        {
            activeSegment = segmentButtons.IndexOf((UIButton)sender);

            setButtonImages();
            getData();
            resetTable();
        }

        protected void resetTable()
        {
            historyTableView.Source = new HistoryTableCellSource(_model.testRecordGroups, this);
            historyTableView.ReloadData();
        }

        /// <summary>
        /// The user's tests, oldest first, newest first or best score first (newest first among
        /// equals), each under its completion date and time.
        /// </summary>
        protected void getData()
        {
            User user = User.GetUser(AppSettings.individualInstance.userID);
            List<TestRecord> records = AppData.database.getTestRecords(user.userID);

            if (activeSegment == New)
            {
                records = records.OrderByDescending(t => t.completionTime).ToList();
            }
            else if (activeSegment == Best)
            {
                records = records.OrderByDescending(t => t.score).ThenByDescending(t => t.completionTime).ToList();
            }

            _model = new HistoryPageModel()
            {
                testRecords = records,
                testCount = records.Count,
                user = user,
                testRecordGroups = records.Select(t => new TestRecordGroup(t.completionTime.ToString("yyyy-MM-dd HH:mm:ss"), new List<TestRecord>() { t })).ToList(),
                type = (HistoryList)activeSegment,
            };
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
