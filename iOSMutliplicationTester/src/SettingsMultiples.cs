using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;
using CoreGraphics;

using Plugin.Share;

namespace iOSMutliplicationTester
{
	[Register("SettingsMultiples")]
	public class SettingsMultiples : UIView
	{
        public event EventHandler<EventData> MultipleClick;
        public event EventHandler<EventData> ShareClick;
        public event EventHandler<EventData> BackupClick;
        public event EventHandler<EventData> RestoreClick;
        public void setVersionLabel(String txt) {
			aboutLabel.Text = txt;
		}
		/// <summary>
		/// Wires the links and the items.
		/// </summary>
		public void start() {
			bHelp.TouchUpInside += BHelp_TouchUpInside;
			bRate.TouchUpInside += BRate_TouchUpInside;
			bFacebook.TouchUpInside += BFacebook_TouchUpInside;
			bShare.TouchUpInside += BShare_TouchUpInside;
			bBackup.TouchUpInside += (sender, e) => BackupClick?.Invoke(sender, new EventData());
			bRestore.TouchUpInside += (sender, e) => RestoreClick?.Invoke(sender, new EventData());
			bReport.TouchUpInside += (sender, e) => ShareClick?.Invoke(sender, new EventData());
		}

		public string AboutText { set { setVersionLabel(value); } }
		public string UseRecommended { get; set; }
		public string WatchVideo { get; set; }
		public string UserSwitch { get; set; }
		public string ParentsWebText { get; set; }
		public string UpdateSettingsText { get; set; }
		public string RateUsText { get; set; }
		public string TryOurOtherApps { get; set; }
		public bool canUpdate { get; set; }

		// The switches under the names the settings page uses.
		public UISwitch SwitchAllX { get { return switchAllTablesOn; } }
		public UISwitch SwitchMultipleChoice { get { return switchMultiChoice; } }
		public UISwitch SwitchOpenEnded { get { return switchTypeAnswer; } }
		public UISwitch SwitchMax { get { return switchMax; } }
		public UISwitch SwitchTimer { get { return switchTimer; } }
		public UISwitch SwitchSpeakQuestions { get { return switchSpeak; } }
		public UISwitch SwitchSkipCorrectFeedback { get { return switchFeedback; } }

		/// <summary>
		/// The button of times table 1 to 12.
		/// </summary>
		public UIButton multiplierButton(int table) {
			return new[] { m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12 }[table - 1];
		}
        void BHelp_TouchUpInside (object sender, EventArgs e)
		{
			DependencyService.instance.openURL("https://tables.example/multipliermadness-help");
		}
        void BRate_TouchUpInside (object sender, EventArgs e)
		{
			DependencyService.instance.openURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID?action=write-review");
		}
        void BFacebook_TouchUpInside (object sender, EventArgs e)
		{
			DependencyService.instance.openURL(Settings.URL_FB_PAGE);
		}
        void BShare_TouchUpInside (object sender, EventArgs e)
		{
			CrossShare.Current.ShareLink("https://tables.example/multipliermadness", "Play Multiplier Madness!", String.Format("{0} Download Multiplier Madness, a fun multiplication flash card game available for all your Apple devices!\nhttps://itunes.apple.com/app/idYOUR_APP_ID", Environment.NewLine));
		}
        public override void AwakeFromNib()
		{
            base.AwakeFromNib();
			start();
		}
        public void updateStates(List<Boolean> multipliers) {
			int sc = 0;
			foreach (UIButton btn in Subviews.OfType<UIButton>())	{
				if (btn != null) {
					if (multipliers[sc]) {
						btn.SetImage(UIImage.FromBundle("checked square.png"), UIControlState.Normal);
					}
					else {
						btn.SetImage(null, UIControlState.Normal);
					}
					sc++;
					if (sc == multipliers.Count) {
						break;
					}
				}
			}
		}
        void multiplierButton_TouchUpInside (object sender, EventArgs e)
		{
			UIImage img = ((UIButton)sender).ImageForState(UIControlState.Normal);
			if (img != null) {
				((UIButton)sender).SetImage(null, UIControlState.Normal);
			}
			else {
				((UIButton)sender).SetImage(UIImage.FromBundle("checked square.png"), UIControlState.Normal);
            }
		}

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel aboutLabel { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bFacebook { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bHelp { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bRate { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bShare { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bBackup { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bRestore { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton bReport { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m1 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m10 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m11 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m12 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m2 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m3 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m4 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m5 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m6 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m7 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m8 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UIButton m9 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchAllTablesOn { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchFeedback { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchMax { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchMultiChoice { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchSpeak { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchTimer { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UISwitch switchTypeAnswer { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (aboutLabel != null) {
				aboutLabel.Dispose ();
				aboutLabel = null;
			}
			if (bFacebook != null) {
				bFacebook.Dispose ();
				bFacebook = null;
			}
			if (bHelp != null) {
				bHelp.Dispose ();
				bHelp = null;
			}
			if (bRate != null) {
				bRate.Dispose ();
				bRate = null;
			}
			if (bShare != null) {
				bShare.Dispose ();
				bShare = null;
			}
			if (m1 != null) {
				m1.Dispose ();
				m1 = null;
			}
			if (m10 != null) {
				m10.Dispose ();
				m10 = null;
			}
			if (m11 != null) {
				m11.Dispose ();
				m11 = null;
			}
			if (m12 != null) {
				m12.Dispose ();
				m12 = null;
			}
			if (m2 != null) {
				m2.Dispose ();
				m2 = null;
			}
			if (m3 != null) {
				m3.Dispose ();
				m3 = null;
			}
			if (m4 != null) {
				m4.Dispose ();
				m4 = null;
			}
			if (m5 != null) {
				m5.Dispose ();
				m5 = null;
			}
			if (m6 != null) {
				m6.Dispose ();
				m6 = null;
			}
			if (m7 != null) {
				m7.Dispose ();
				m7 = null;
			}
			if (m8 != null) {
				m8.Dispose ();
				m8 = null;
			}
			if (m9 != null) {
				m9.Dispose ();
				m9 = null;
			}
			if (switchAllTablesOn != null) {
				switchAllTablesOn.Dispose ();
				switchAllTablesOn = null;
			}
			if (switchFeedback != null) {
				switchFeedback.Dispose ();
				switchFeedback = null;
			}
			if (switchMax != null) {
				switchMax.Dispose ();
				switchMax = null;
			}
			if (switchMultiChoice != null) {
				switchMultiChoice.Dispose ();
				switchMultiChoice = null;
			}
			if (switchSpeak != null) {
				switchSpeak.Dispose ();
				switchSpeak = null;
			}
			if (switchTimer != null) {
				switchTimer.Dispose ();
				switchTimer = null;
			}
			if (switchTypeAnswer != null) {
				switchTypeAnswer.Dispose ();
				switchTypeAnswer = null;
			}
		}
    }
}
