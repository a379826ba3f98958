using Foundation;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using UIKit;
using CoreGraphics;
using iOSMutliplicationTester.ViewControllers;
using iOSMutliplicationTester.Tools;
using iOSMutliplicationTester.Models;
using iOSMutliplicationTester.Models.Pages;
using System.Diagnostics;

namespace iOSMutliplicationTester
{
	[Register ("QuestionController")]
	public class QuestionController : QuestionBaseController
	{
		// MARK: Events ------------------------------------------ //
		#region Events

		/// <summary>
		/// Occurs when answer click.
		/// </summary>
		public event System.EventHandler<EventData> AnswerClick;

		/// <summary>
		/// Occurs when next click.
		/// </summary>
		public event System.EventHandler<EventData> NextClick;	

		/// <summary>
		/// Occurs when question disposed of.
		/// </summary>
		public event System.EventHandler<EventData> QuestionDisposedOf;

		/// <summary>
		/// Occurs when quiz ready.
		/// </summary>
		public event System.EventHandler<EventData> QuizReady;

		/// <summary>
		/// Occurs when cancel test.
		/// </summary>
		public event System.EventHandler<EventData> CancelTest;

		#endregion

		protected bool answerClicked = false;
		protected bool nextClicked = false;

		// MARK: Variables ------------------------------------------ //
		#region Variables

		protected List<UIKit.UIButton> choices;
		protected List<string> buttonImages;
		protected int missedCorrectIndex = -1; // stores the "correct answer" to the question on a "missed" answer.
		protected int evaluationIndex = -1; // stores the index for "incorect and Correct" answers.
		private UIKit.UIImageView circleCorrectAnswer;
		private UIKit.UIImageView markEvalImage;

		private QuizPageModel _model;
		private int _startMillisec = 0;
		private int _endMillisec = 0;

		#endregion

		// MARK: Events ------------------------------------------ //
		#region Events

		/// <summary>
		/// Sets the model.
		/// </summary>
		/// <value>The model.</value>
		public QuizPageModel model {
			set {
				this._model = value;
			}
		}

		public QuestionController () : base ()
		{
		}

		public QuestionController (string nibName) : base (nibName, null)
		{
		}

		/// <summary>
		/// Shows the model's question.
		/// </summary>
		protected void initObservableData ()
		{
			this.renderUI ();
		}

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			this.initObservableData ();
		}
		// called after the view has been loaded
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			Debug.WriteLine("2-ViewController ViewDidLoad()");

			Debug.WriteLine ("QuestionController - ViewDidLoad");
		}
		public override void ViewDidAppear (bool animated)
		{
			base.ViewDidAppear (animated);
			Debug.WriteLine("2-ViewController ViewDidAppear()");
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
			Debug.WriteLine("2-ViewController ViewDidDisappear()");
		}

		public override void DidRotate (UIInterfaceOrientation fromInterfaceOrientation)
		{
			base.DidRotate (fromInterfaceOrientation);
			this.initObservableData ();
		}


		public void dismiss(){
			this.DismissViewController (true, null);
		}

		public void enableNext(Boolean enable){
			this.nextButton.Enabled = enable;
		}

		public override void DidReceiveMemoryWarning ()
		{
			base.DidReceiveMemoryWarning ();
			Debug.WriteLine("QuestionsController 'DidReceiveMemoryWarning'");
		}

		public void displayResult (){
			QuizData question = this._model.quizData;
			this.labelAnswer.Text = "Wrong...the answer is " + question.answer;
			for (int i = 0; i < 4; i ++){
				choices[i].Enabled = false;
			}
			this.showMissedCorrectImage (question.choices.IndexOf (question.answer));
			this.showEvaluationImage(question.userAnswerIndex, question.correct);
		}

		public void setTimerText (String txt){
			
		}

		public int startMillisec {
			set{
				this._startMillisec = value;
			}
		}

		public int endMillisec {
			set{
				this._endMillisec = value;
			}
		}

		#endregion
		// MARK: End - Events ------------------------------------------ //

		#region UI_Action

		protected void showMissedCorrectImage(int btnIndex){
			missedCorrectIndex = btnIndex;
		}

		protected void showEvaluationImage(int btnIndex, Boolean correct){
			int widthDivisor = correct?2:3;
			int heightDivisor = correct?2:3;
			string[] assetNames = new string[] { "evaluation-icon-correct", "evaluation-icon-incorrect" };
			if (MNC.isPad) assetNames = new string[] { "evaluation-icon-correct-ipad", "evaluation-icon-incorrect-ipad" };
			if (MNC.isPhone6Plus) assetNames = new string[] { "evaluation-icon-correct-iphone6p", "evaluation-icon-incorrect-iphone6p" };
			if (MNC.isPhone6) assetNames = new string[] { "evaluation-icon-correct-iphone6", "evaluation-icon-incorrect-iphone6" };
			if (MNC.isPhone5) assetNames = new string[] { "evaluation-icon-correct-iphone5", "evaluation-icon-incorrect-iphone5" };
			if (MNC.isPhone4) assetNames = new string[] { "evaluation-icon-correct-iphone4", "evaluation-icon-incorrect-iphone4" };
			if (MNC.isPad) {
				assetNames = new string[] { "evaluation-icon-correct-ipad", "evaluation-icon-incorrect-ipad-25" };
			}
			if (markEvalImage != null){
				markEvalImage.Hidden = false;
				this.choices[btnIndex].AddSubview (markEvalImage);
				markEvalImage.Image = UIImage.FromFile(assetNames[correct? 0 : 1]);
				markEvalImage.Frame = new CGRect(choices[btnIndex].Frame.Width -  markEvalImage.Frame.Width/widthDivisor, markEvalImage.Frame.Height + 2 - markEvalImage.Frame.Height/heightDivisor, markEvalImage.Frame.Width, markEvalImage.Frame.Height);
			} else {
				markEvalImage = new UIImageView(new CGRect(choices[btnIndex].Frame.Width - 30, 30, 30, 30));
				markEvalImage.Image = UIImage.FromFile(assetNames[correct? 0 : 1]);
				this.choices[btnIndex].AddSubview (markEvalImage);
			}
		}
		//  Renders the ui for the quiz layout.

		/// <summary>
		/// Renders the UI.
		/// </summary>
		protected void renderUI (){
			this.choices = new List<UIKit.UIButton> ();
			for (int i = 0; i < 4; i ++){
				this.choices.Add (i == 0? this.choice1 : i == 1? this.choice2 : i == 2? this.choice3 : this.choice4);
				this.choices[i].SetTitle("????", UIControlState.Normal);
				this.choices[i].UserInteractionEnabled = true;
				this.choices[i].AddTarget(Answer_TouchUpInside, UIControlEvent.TouchUpInside);
			}
			this.showSoundButton (false);
			this.nextButton.Hidden = true;
			this.centerPlace.Image = UIImage.FromFile ("question-times");
			QuizData question = this._model.quizData;
			labelAnswer.Text = "";
			this.labelFirst.Text = "" + question.firstMultiplier;
			this.labelSecond.Text = "" + question.secondMultiplier;
			if (this.circleCorrectAnswer != null) {
				RemoveViewFromParent (this.circleCorrectAnswer, true);
			}
			this.renderSoundButton ();
			this.labelFirst.TextColor = UIColor.LightGray;
			this.labelSecond.TextColor = UIColor.LightGray;
			this.renderInfoBar ();
			for (int i = 0; i < 4; i ++){
				this.choices[i].SetTitle( "" + question.choices [i], UIControlState.Normal );
			}
		}

		protected void renderSoundButton (){
			this.View.BringSubviewToFront (this.btnSound);
			this.btnSound.AddTarget(BtnSound_TouchUpInside, UIControlEvent.TouchUpInside);
		}

		protected void showSoundButton (Boolean on){
			this.btnSound.Hidden = !on;
		}

		protected void renderInfoBar (){
			Debug.WriteLine("renderInfoBar");
			this.userName.Text = this._model.user.userName;
			this.closeButton.AddTarget (CloseButton_TouchUpInside, UIControlEvent.TouchUpInside);
			if (this.circleCorrectAnswer != null){
				RemoveViewFromParent (this.circleCorrectAnswer, true);
			}
			if (this.markEvalImage != null){
				RemoveViewFromParent (this.markEvalImage, true);
			}
			if (!this.nextClicked) {
				this.nextButton.TouchUpInside += this.NextButton_TouchUpInside;
			}
		}


		#endregion
		#region Controllers

		// MARK: Events: Next Button Clicked - Or - Timeout ------------------------------------------ //

		/// <summary>
		/// Handles the Next Button (nextButton) click event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		private void NextButton_TouchUpInside(Object sender, EventArgs e){

			Debug.WriteLine("Clicked Next");
			if (!this.nextClicked) {
				this.performNextClick ();
			}
		}

		/// <summary>
		/// Performs the next click.
		/// </summary>
		protected void performNextClick (){
			this.nextClicked = true;
			this.labelAnswer.Text = "";
			Console.Write ("Attempt total time: ");
			Console.Write (_endMillisec - _startMillisec);
			Console.WriteLine (" milliseconds.");
			this.nextButton?.RemoveTarget (this.NextButton_TouchUpInside, UIControlEvent.TouchUpInside);

			if (this.nextButton != null) {

				NextClick (this, new EventData(){wasHandled=false});
				if (this._model.quizData.questionIndex == this._model.totalQuestions - 1) {
					this.userName.Text = "";

					// Notify parent...for event state...
					Console.WriteLine ("Notify parent... for event state...");

					// Completed: so show popup
					this.QuizReady (this, new EventData(){wasHandled=false});

				} else {

					// Event is thrown to clear the graphics and prepare for next question.
					this.QuestionDisposedOf (this, new EventData(){wasHandled=false});
				}
				this.nextButton.RemoveTarget (this.NextButton_TouchUpInside, UIControlEvent.TouchUpInside);
			}
		}

		/// <summary>
		/// Answers the question clicked button
		/// </summary>
		/// <param name="choice">Choice.</param>
		protected void answerQuestion(int choice){
			if(!this.answerClicked) {
				QuizData question = this._model.quizData;
				if (choice < 4){
					_model.markQuestionClick(choice);
					this.choices[choice].Highlighted = true;
					this.answerClicked = true;
				}
				if (_model.checkQuestionCorrect()) {
					this.answerClicked = false;
					this.labelAnswer.Text = "Correct! Looking good!";
					this.circleCorrectAnswer = new UIImageView ( new CGRect (this.choices [choice].Frame.X - 30, this.choices [choice].Frame.Y - 30, this.choices [choice].Frame.Width + 10, this.choices [choice].Frame.Height + 10));
					this.View.InsertSubview (this.circleCorrectAnswer, 1);
					this.circleCorrectAnswer.Image = UIImage.FromFile ("circle-correctanswer" + (MNC.isPad ? "-ipad" : (MNC.isPhone6 ? "-iphone6" : (MNC.isPhone5 ? "-iphone5" : (MNC.isPhone4 ? "-iphone4" : "")))));
					this.View.SetNeedsDisplay();
					if (this.choices[choice].TitleLabel != null) this.choices [choice].TitleLabel.Text = "" + question.choices [choice];
					this.userName.Enabled = false;
					this.nextButton.Hidden = false;
					this.markEvalImage = new UIImageView (new CGRect (this.choices [choice].Frame.Width - 30, 30, 30, 30));
					this.markEvalImage.Image = UIImage.FromFile ("evaluation-icon-correct");
					this.choices [choice].AddSubview (this.markEvalImage);
					try {
						foreach (UIButton btn in choices){
							btn.TouchUpInside -= Answer_TouchUpInside;
						}
					} catch(Exception ex){
						
					}
				} else {
					this.displayResult ();
					this.nextButton.Hidden = false;
				}
				this.AnswerClick?.Invoke (this, new EventData () { boolData = _model.checkQuestionCorrect () });
				// Skipping the feedback of a right answer goes on at once.
				if (_model.checkQuestionCorrect () && _model.skipCorrect) {
					this.performNextClick ();
				}
			}
		}

		/// <summary>
		/// Handles the button touch up inside.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">The alpha component.</param>
		private void Answer_TouchUpInside(Object sender, EventArgs e){
			Debug.WriteLine("Answer_TouchUpInside");
			int choice = choices.IndexOf ((UIButton)sender);
			answerQuestion (choice);
		}

		private void BtnSound_TouchUpInside(Object sender, EventArgs e){
			Debug.WriteLine("Clicked BtnSound_TouchUpInside");
			UIAlertView alert = new UIAlertView () { 
				Title = "Title", 
				Message = "Alert Box Message" 
			};
			alert.AddButton ("OK");
			alert.Show ();
		}

		private void CloseButton_TouchUpInside(Object sender, EventArgs e){
			Debug.WriteLine("\n\nCloseButton_TouchUpInside");
			Debug.WriteLine("QuestionsController 'CloseButton_TouchUpInside' - Activated");
			this.displayCancelTestWarning ();
		}

		protected override void cancelTestYes()
		{
			base.cancelTestYes();
			if (CancelTest != null) {
				// Implies that they really don't want the popup
				CancelTest (this, new EventData () { wasHandled = false });
			}
		}
		#endregion

		#region Interface_Builder_Designer_Outlets


		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton btnSound { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIImageView centerPlace { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton choice1 { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton choice2 { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton choice3 { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton choice4 { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton closeButton { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel labelAnswer { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel labelFirst { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel labelSecond { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton nextButton { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel userName { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnSound != null) {
				btnSound.Dispose ();
				btnSound = null;
			}

			if (centerPlace != null) {
				centerPlace.Dispose ();
				centerPlace = null;
			}

			if (choice1 != null) {
				choice1.Dispose ();
				choice1 = null;
			}

			if (choice2 != null) {
				choice2.Dispose ();
				choice2 = null;
			}

			if (choice3 != null) {
				choice3.Dispose ();
				choice3 = null;
			}

			if (choice4 != null) {
				choice4.Dispose ();
				choice4 = null;
			}

			if (closeButton != null) {
				closeButton.Dispose ();
				closeButton = null;
			}

			if (labelAnswer != null) {
				labelAnswer.Dispose ();
				labelAnswer = null;
			}

			if (labelFirst != null) {
				labelFirst.Dispose ();
				labelFirst = null;
			}

			if (labelSecond != null) {
				labelSecond.Dispose ();
				labelSecond = null;
			}

			if (nextButton != null) {
				nextButton.Dispose ();
				nextButton = null;
			}

			if (userName != null) {
				userName.Dispose ();
				userName = null;
			}
		}


		#endregion


	}
}
