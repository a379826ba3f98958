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

		private QuestionKeypad keypad;


		public QuestionControllerKeyPad() {
		}

		public QuestionControllerKeyPad(string nibName) : base(nibName, null) {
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

			userNameLabelQKP.Text = _model.user.userName;
			nextButtonQKP.TouchUpInside += NextButton_TouchUpInside;
			btnSoundQKP.TouchUpInside += BtnSound_TouchUpInside;
			closeButtonQKP.TouchUpInside += CloseButton_TouchUpInside;
			enableNext(false);

			nfloat height = View.Frame.Width * 4 / 3;
			keypad = new QuestionKeypad(new CGRect(0, View.Frame.Height - height, View.Frame.Width, height));
			keypad.ButtonTap += QuestionKeypad_ButtonTap;
			View.AddSubview(keypad);
			setEnterKeyState();
		}


		public override void ViewDidAppear(bool animated) {
			renderUI();
			labelFirstQKP.Text = _model.quizData.firstMultiplier.ToString();
			labelSecondQKP.Text = _model.quizData.secondMultiplier.ToString();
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
			QuizData question = _model.quizData;

			showEvaluationImage(question.correct);
			correctAnswer = new UILabel();
			correctAnswer.Text = question.correct ? "Correct! Looking good!" : "Wrong...the answer is " + question.answer;
			View.AddSubview(correctAnswer);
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
			markEvalImage = new UIImageView(new CGRect(labelAnswerQKP.Frame.X + labelAnswerQKP.Frame.Width, labelAnswerQKP.Frame.Y, 30, 30));
			markEvalImage.Image = UIImage.FromFile(correct ? "evaluation-icon-correct" : "evaluation-icon-incorrect");
			View.AddSubview(markEvalImage);
		}

		protected void renderUI() {
			renderComponents();
			SetNeedsStatusBarAppearanceUpdate();
			renderSoundButton();
		}


		protected void renderSoundButton() {
			showSoundButton(Preferences.getPlaySounds(Helper.iOSStatusSoundPreferencesKey));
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
			resizeNamedControl(ref nextButtonQKP, "NextButton", keypadShadePadding + 54.0f, 36, labelSecondQKP.Frame.X + 72f, labelAnswerQKP.Frame.Y + labelAnswerQKP.Frame.Height + 20.0f);
			resizeNamedControl(ref closeButtonQKP, "CloseButton", 4.0f, 40, View.Frame.Width - 72f, userNameLabelQKP.Frame.Y);
		}


		//
		//  UI Handlers
		//

		private void NextButton_TouchUpInside(object sender, EventArgs e) {
			if (_model.Entered.Length > 0)
				performNextClick();
		}

		protected void performNextClick() {
			NextClick?.Invoke(this, new EventData());
		}


		private void BtnSound_TouchUpInside(object sender, EventArgs e) {
			if (_model != null) {
				bool play = !Preferences.getPlaySounds(Helper.iOSStatusSoundPreferencesKey);
				Preferences.setPlaySounds(Helper.iOSStatusSoundPreferencesKey, play);
				showSoundButton(play);
			}
		}

		/// <summary>
		/// A digit is added (an answer has at most 3), del takes the last one off, enter answers.
		/// </summary>
		private void QuestionKeypad_ButtonTap(object sender, EventData e) {
			string key = (string)e.data["val"];
			if (key == "enter") {
				answerByTyping(_model.Entered);
				return;
			}
			if (key == "del") {
				_model.Entered = _model.Entered.Length > 0 ? _model.Entered.Substring(0, _model.Entered.Length - 1) : "";
			}
			else if (_model.Entered.Length < 3) {
				_model.Entered += key;
			}
			labelAnswerQKP.Text = _model.Entered;
			setEnterKeyState();
		}

		protected void setEnterKeyState() {
			keypad.enableEnter(_model.Entered.Length > 0);
		}

		protected void answerByTyping(string entry) {
			_model.markTypedAnswer(Int32.Parse(entry));
			keypad.enableAll(false);
			displayResult();
			enableNext(true);
			AnswerClick?.Invoke(this, new EventData() { boolData = _model.checkQuestionCorrect() });
			// Skipping the feedback of a right answer goes on at once.
			if (_model.checkQuestionCorrect() && _model.skipCorrect) {
				performNextClick();
			}
		}


		private void CloseButton_TouchUpInside(object sender, EventArgs e) {
			base.displayCancelTestWarning();
		}

		protected override void cancelTestYes() {
			CancelTest?.Invoke(this, new EventData());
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
