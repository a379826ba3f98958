using System;

using Foundation;
using UIKit;
using ValleLor.TouchSupport;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Models;
using iOSMutliplicationTester.Contracts;
using iOSMutliplicationTester.TableViewsAndCells;
using CoreGraphics;
using static ValleLor.TouchSupport.Fonts;
using static ValleLor.TouchSupport.Colors;
using static ValleLor.TouchSupport.SpacingAndSizing;


namespace iOSMutliplicationTester.ViewControllers {
	[Register("QuestionControllerKeyPad")]
	public partial class QuestionControllerKeyPad : QuestionBaseController {
		public event EventHandler<EventData> AnswerClick;
		public event EventHandler<EventData> NextClick;
		public event EventHandler<EventData> QuestionDisposedOf;
		public event EventHandler<EventData> QuizReady;
		public event EventHandler<EventData> CancelTest;

		protected bool answerClicked = false;
		protected bool nextClicked = false;
		protected int missedCorrectIndex;

		protected int evaluationIndex = 0;

		UIImageView markEvalImage;
		UIImageView circleCorrectAnswer = null;

		UILabel correctAnswer = null;

		protected nfloat keypadShadePadding = 4;


		private QuizPageModel _model;

		private int _startMillisec = 0;
		private int _endMillisec = 0;


		private UIButton btnSoundQKP;
		private UIButton closeButtonQKP;
		private UILabel labelAnswerQKP;
		private UILabel labelFirstQKP;
		private UILabel labelSecondQKP;
		private UIButton nextButtonQKP;
		private UILabel userNameLabelQKP;


		public QuestionControllerKeyPad() {
		}


		//
		//  Public Getters
		//

		public QuizPageModel model {
			set {
				_model = value;
			}
		}


		//
		//  Management Methods
		//

		public override void ViewWillAppear(bool animated) {
			base.ViewWillAppear(animated);
		}


		public override void ViewDidLoad() {
			base.ViewDidLoad();
		}


		public override void ViewDidAppear(bool animated) {
			renderUI();
			labelFirstQKP.Text = _model.Multiplier_1.ToString();
			labelSecondQKP.Text = _model.Multiplier_2.ToString();
		}
		public override void ViewDidDisappear(bool animated) {
			base.ViewDidDisappear(animated);
		}

		public override void DidRotate(UIInterfaceOrientation fromInterfaceOrientation) {
			renderUI();
		}

		public void dismiss() {
			DismissModalViewController(false);
		}

		public void enableNext(bool enable) {
			if (enable) {
				nextButtonQKP.Enabled = true;
				nextButtonQKP.BackgroundColor = GreenColor;
			}
			else {
				nextButtonQKP.Enabled = false;
				nextButtonQKP.BackgroundColor = RedColor;
			}
		}

		public override void DidReceiveMemoryWarning() {
			base.DidReceiveMemoryWarning();
		}


		public void displayResult() {

		}


		public void setTimerText(string txt) {

		}


		public int startMillisec {
			set { _startMillisec = value; }
		}

		public int endMillisec {
			set { _endMillisec = value; }
		}

		//
		// Protected methods
		//

		protected void showEvaluationImage(bool correct) {

		}

		protected void renderUI() {
			renderComponents();
			setNeedsStatusBarAppearanceUpdate();
			renderSoundButton();
		}


		protected void renderSoundButton() {
			bool showSoundButtons = Preferences.getPlaySounds(Helper.iOSStatusSoundPreferencesKey);

			showSoundButton(showSoundButtons);
		}


		protected void showSoundButton(bool on) {
			if (on) {
				btnSoundQKP.SetImage(UIImage.FromFile(Helper.LocalizedImagePath("st_on.png")), UIControlState.Normal);
			}
			else {
				btnSoundQKP.SetImage(UIImage.FromFile(Helper.LocalizedImagePath("st_off.png")), UIControlState.Normal);
			}
		}


		protected void renderComponents() {
			if (this._model == null) {
				return;
			}

			nfloat padding = 4;
			resizeNamedControl(ref userNameLabelQKP, "UserName", 4.0f, TextSize_24, 0, 8.0f);
			resizeNamedControl(ref btnSoundQKP, "BtnSound", 4.0f, TextSize_36, padding, (8.0f + userNameLabelQKP.Frame.Height));

			var x = View.Frame.Width - (userNameLabelQKP.Text.Length * TextSize_24);
			userNameLabelQKP.Frame = new CGRect(x, userNameLabelQKP.Frame.Y, userNameLabelQKP.Frame.Width, userNameLabelQKP.Frame.Height);



			resizeNamedControl(ref labelFirstQKP, "Num_1", 3, 120, 0, 80);
			resizeNamedControl(ref labelSecondQKP, "Num_2", labelFirstQKP.Frame.X + labelFirstQKP.Frame.Width + 10, 120, 0, labelFirstQKP.Frame.Y);
			resizeNamedControl(ref labelAnswerQKP, "Num_3", labelSecondQKP.Frame.X + labelSecondQKP.Frame.Width, 150, 0, labelFirstQKP.Frame.Y - 10);
			resizeNamedControl(ref nextButtonQKP, "NextButton", (float)keypadShadePadding + 54.0f, 36, (float)labelSecondQKP.Frame.X + 72f, (float)labelAnswerQKP.Frame.Y + labelAnswerQKP.Frame.Height + 20.0f);
			resizeNamedControl(ref closeButtonQKP, "CloseButton", 4.0f, 40, View.Frame.Width - 72f, userNameLabelQKP.Frame.Y);
		}


		//
		//  UI Handlers
		//

		private void NextButton_TouchUpInside(object sender, EventArgs e) {
			if (_model.Entered.Length > 1)
				performNextClick();
		}

		protected void performNextClick() {
			NextClick(null, null);
		}


		private void BtnSound_TouchUpInside(object sender, EventArgs e) {
			if (_model != null) {
				bool play = !Preferences.getPlaySounds(Helper.iOSStatusSoundPreferencesKey);
				Preferences.setPlaySounds(Helper.iOSStatusSoundPreferencesKey, play);
				showSoundButton(play);
			}
		}

		private void QuestionKeypad_ButtonTap(object sender, EventData e) {
			labelAnswerQKP.Text = _model.Entered;
		}

		protected void setEnterKeyState() {

		}

		protected void answerByTyping(string entry) {
			AnswerClick(null, null);
		}


		private void CloseButton_TouchUpInside(object sender, EventArgs e) {
			switch (evaluationIndex) {
				case 1070:
					base.displayCancelTestWarning();
					break;

				case 1065:
					base.cancelTestYes();
					break;

				default:
					CancelTest(null, null);
					break;

			}
		}

		protected override void cancelTestYes() {
			QuestionDisposedOf(null, null);
		}


		//
		//  Designer outlets
		//

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UIButton btnSound {
			set { btnSoundQKP = value; }
		}

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UIButton closeButton {
			set { closeButtonQKP = value; }
		}

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UILabel labelAnswer {
			set { labelAnswerQKP = value; }
		}

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UILabel labelFirst {
			set { labelFirstQKP = value; }
		}

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UILabel labelSecond {
			set { labelSecondQKP = value; }
		}

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UIButton nextButton {
			set { nextButtonQKP = value; }
		}

		[Outlet]
		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		private UILabel userName {
			set { userNameLabelQKP = value; }
		}

		private void ReleaseDesignerOutlets() {
			if (btnSoundQKP != null) {
				btnSoundQKP.Dispose();
				btnSoundQKP = null;
			}

			if (closeButtonQKP != null) {
				closeButtonQKP.Dispose();
				closeButtonQKP = null;
			}

			if (labelAnswerQKP != null) {
				labelAnswerQKP.Dispose();
				labelAnswerQKP = null;
			}

			if (labelFirstQKP != null) {
				labelFirstQKP.Dispose();
				labelFirstQKP = null;
			}

			if (labelSecondQKP != null) {
				labelSecondQKP.Dispose();
				labelSecondQKP = null;
			}

			if (nextButtonQKP != null) {
				nextButtonQKP.Dispose();
				nextButtonQKP = null;
			}

			if (userNameLabelQKP != null) {
				userNameLabelQKP.Dispose();
				userNameLabelQKP = null;
			}
		}

	}
}
