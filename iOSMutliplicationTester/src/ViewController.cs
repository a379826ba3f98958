using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;

using iOSMutliplicationTester.ViewControllers;
using iOSMutliplicationTester.Base;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Data;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace iOSMutliplicationTester
{
    [Register("ViewController")]
    public class ViewController : UIViewController
    {
        #region vars

        protected StartPageModel startPageModel;
        protected SettingsController settingsPage;
        protected ErrorCountController errorCountsPage;
        protected SwitchUserController switchUserPage;
        protected AdvancedSettings advancedSettings;
        protected QuizController quizPage;
        protected bool showSharePopup;
        protected NSTimer waitForUserInfo;
        protected bool ratingChecked;

        #endregion

        #region constructors

        public ViewController (IntPtr handle) : base (handle)
        {
        }

        #endregion

        #region event handlers

        public override void ViewDidLoad ()
        {
            base.ViewDidLoad ();

            startPageModel = new StartPageModel();

			UIImageView background = (UIImageView)View.ViewWithTag(ControlsHelper.TAG_BACKGROUND_IMAGE);
			ControlsHelper.initializeStackView(ref background);
			ControlsHelper.instance.DeviceRotated += (sender, e) =>
			{
				UIImageView background1 = (UIImageView)View.ViewWithTag(ControlsHelper.TAG_BACKGROUND_IMAGE);
				ControlsHelper.initializeStackView(ref background1);
			};

			adjustUIForUser();

            TestDataGenerator.instance.TestUpdateEvent += TestGenerator_TestUpdateEvent;

            buttonStart.TouchUpInside += ButtonStart_TouchUpInside;
            buttonHistory.TouchUpInside += ButtonHistory_TouchUpInside;
            buttonErrorCount.TouchUpInside += ButtonErrorCount_TouchUpInside;
            buttonSwitchUser.TouchUpInside += ButtonSwitchUser_TouchUpInside;
            buttonSettings.TouchUpInside += ButtonSettings_TouchUpInside;
            buttonData.TouchUpInside += ButtonData_TouchUpInside;
            AppNavigator.instance.TestRequested += ErrorCountsPage_ErrorCountsTestClick;
		}

		/// <summary>
		/// Asks for a rating once a start, when the session count calls for it.
		/// </summary>
		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);

			if (!this.ratingChecked)
			{
				this.ratingChecked = true;
				if (AppSettings.individualInstance.ratingDue)
				{
					displayRatingAlert();
				}
			}
		}

		/// <summary>
		/// The share popup that an answer to the rating alert leads to: the app's message and link.
		/// </summary>
		protected void openSharePopup ()
		{
			if (this.showSharePopup)
			{
				this.showSharePopup = false;
				CrossShare.Current.ShareLink(Settings.URL_FREE_APP_EASY, Settings.SHARE_MESSAGE);
			}
		}

		protected void adjustUIForUser ()
		{
			if (String.IsNullOrEmpty(AppSettings.individualInstance.userName))
				userName.Text = "";
			else
				userName.Text = AppSettings.individualInstance.userName;
		}

		private void TestGenerator_TestUpdateEvent(object sender, EventData e)
		{
			// display on screen
			if (e.focusOn() == EventDataEnum.focus.updateStatus)
			{
				UILabel mainDisplay = (UILabel)this.View.ViewWithTag(ControlsHelper.TAG_MAIN_DISPLAY);
				mainDisplay.Text = "Test " + TestDataGenerator.instance.getStatus();
			}
		}

		protected void displayRatingAlert ()
		{
			var alert = UIAlertController.Create("Rate iOS", "Help others know iOS is brain exercise.  They should download it too.", UIAlertControllerStyle.Alert);

			alert.AddAction(UIAlertAction.Create("Don\'t Show Again", UIAlertActionStyle.Default, (action) =>
			{
				AppSettings.individualInstance.neverAskToRate = true;

				this.showSharePopup = true;
				this.openSharePopup();
			}));

			alert.AddAction(UIAlertAction.Create("Later", UIAlertActionStyle.Default, (action) =>
			{
				this.showSharePopup = true;
				this.openSharePopup();
			}));

			alert.AddAction(UIAlertAction.Create("Rate", UIAlertActionStyle.Default, (action) =>
			{
				AppSettings.individualInstance.neverAskToRate = true;
				UIApplication.SharedApplication.OpenUrl(new NSUrl("itms://itunes.apple.com/us/app/ilovemathtimes/idYOUR_APP_ID?ls=1&mt=8&action=write-review"));

				this.showSharePopup = true;
				this.openSharePopup();
			}));

			PresentViewController(alert, true, null);
		}

		public override void DidReceiveMemoryWarning ()
		{
			base.DidReceiveMemoryWarning();
		}

		private void ButtonErrorCount_TouchUpInside(object sender, EventArgs e)
		{
			this.startPageModel.processErrorCountsClick();

            this.errorCountsPage = new ErrorCountController("ErrorCountController");
            this.errorCountsPage.model = this.startPageModel.errorCountsPageModel;

            this.errorCountsPage.ReturnClick += ErrorCountsPage_ReturnClick;
            this.errorCountsPage.ErrorCountsTestClick += ErrorCountsPage_ErrorCountsTestClick;
            this.errorCountsPage.ViewRemoved += ErrorCountsPage_ViewRemoved;


            NavigationController.PushViewController(this.errorCountsPage, false);
        }

        private void ErrorCountsPage_ReturnClick(object sender, EventData e)
        {
            UIViewController control = NavigationController.ViewControllers[0];

            control.NavigationController.PopViewController(false);

            NavigationController.PopViewController(false);
        }

        private void ErrorCountsPage_ErrorCountsTestClick(object sender, EventData e)
        {
            EventDataObject<int> data = (EventDataObject<int>)e;


            this.quizPage = (QuizController)this.Storyboard.InstantiateViewController("QuizController");

            this.quizPage.ErrorCount = data.val;

            NavigationController.PushViewController(this.quizPage, false);
        }

        private void ErrorCountsPage_ViewRemoved(object sender, EventData e)
        {
            this.errorCountsPage.ReturnClick -= ErrorCountsPage_ReturnClick;
            this.errorCountsPage.ErrorCountsTestClick -= ErrorCountsPage_ErrorCountsTestClick;
            this.errorCountsPage.ViewRemoved -= ErrorCountsPage_ViewRemoved;
        }

        private void ButtonStart_TouchUpInside(object sender, EventArgs e)
        {
            this.gotoQuiz();
        }

        protected void gotoQuiz ()
		{ 
			this.quizPage = (QuizController)this.Storyboard.InstantiateViewController("QuizController");

			NavigationController.PushViewController(this.quizPage, false);
        }

        private void ButtonHistory_TouchUpInside(object sender, EventArgs e)
        {
            NavigationController.PushViewController(this.Storyboard.InstantiateViewController("HistoryController"), false);
        }

        private void ButtonSwitchUser_TouchUpInside(object sender, EventArgs e)
		{
            this.startPageModel.processSwitchUserClick();

			// go to new page
			this.switchUserPage = new SwitchUserController("SwitchUserController");
			this.switchUserPage.ReturnClick += SwitchUserPage_ReturnClick;

			NavigationController.PushViewController(this.switchUserPage, false);
        }

        /// <summary>
        /// intData holds the user chosen with Switch; 0 changes nothing.
        /// </summary>
        private void SwitchUserPage_ReturnClick(object sender, EventData e)
        {
            if (e.intData != 0)
            {
                AppData.database.setCurrentUser(e.intData);
            }
            AppData.resetModel();
            adjustUIForUser();

			UIViewController control = NavigationController.ViewControllers[0];

            control.NavigationController.PopViewController(false);

            NavigationController.PopViewController(false);
        }

        private void ButtonSettings_TouchUpInside(object sender, EventArgs e)
		{
            this.startPageModel.processSettingsClick();

            // go to new page
            this.settingsPage = new SettingsController("SettingsController");
            this.settingsPage.ReturnClick += SettingsPage_ReturnClick;

            NavigationController.PushViewController(this.settingsPage, false);
        }

        private void SettingsPage_ReturnClick(object sender, EventData e)
        {
            UIViewController control = NavigationController.ViewControllers[0];

            control.NavigationController.PopViewController(false);

            NavigationController.PopViewController(false);
        }

        private void ButtonData_TouchUpInside(object sender, EventArgs e)
        {
            this.advancedSettings = new AdvancedSettings("AdvancedSettings");
            this.advancedSettings.ReturnClick += AdvancedSettings_ReturnClick;
            
            NavigationController.PushViewController(this.advancedSettings, false);
        }

        /// <summary>
        /// A restore may have changed the current user.
        /// </summary>
        private void AdvancedSettings_ReturnClick(object sender, EventData e)
        {
            adjustUIForUser();

            UIViewController control = NavigationController.ViewControllers[0];

            control.NavigationController.PopViewController(false);

            NavigationController.PopViewController(false);
        }

        private void ReleaseDesignerOutlets()
        {
            if (this.backgroundImage != null) {
                this.backgroundImage.Dispose ();
                this.backgroundImage = null;
            }
            if (this.buttonData != null) {
                this.buttonData.Dispose ();
                this.buttonData = null;
            }
            if (this.buttonErrorCount != null) {
                this.buttonErrorCount.Dispose ();
                this.buttonErrorCount = null;
            }
            if (this.buttonHistory != null) {
                this.buttonHistory.Dispose ();
                this.buttonHistory = null;
            }
            if (this.buttonSettings != null) {
                this.buttonSettings.Dispose ();
                this.buttonSettings = null;
            }
            if (this.buttonStart != null) {
                this.buttonStart.Dispose ();
                this.buttonStart = null;
            }
            if (this.buttonSwitchUser != null) {
                this.buttonSwitchUser.Dispose ();
                this.buttonSwitchUser = null;
            }
            if (this.title != null) {
                this.title.Dispose ();
                this.title = null;
            }
            if (this.userName != null) {
                this.userName.Dispose ();
                this.userName = null;
            }
        }

        #endregion

		#region UI components

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIImageView backgroundImage { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIButton buttonData { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIButton buttonErrorCount { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIButton buttonHistory { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIButton buttonSettings { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIButton buttonStart { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UIButton buttonSwitchUser { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UILabel title { get; set; }


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		private UILabel userName { get; set; }
		#endregion
	}
}
