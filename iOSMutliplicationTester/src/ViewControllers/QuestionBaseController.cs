using System;
using Foundation;
using UIKit;
using iOSMutliplicationTester.Models;
using static ValleLor.TouchSupport.Fonts;
using static ValleLor.TouchSupport.Colors;
using static ValleLor.TouchSupport.SpacingAndSizing;
using static iOSMutliplicationTester.Models.Helper;


namespace iOSMutliplicationTester.ViewControllers {
	public class QuestionBaseController : UIViewController {
		public QuestionBaseController(nint handle) : base(handle) {

		}

		public QuestionBaseController() {
		}

		public QuestionBaseController(NSCoder coder) : base(coder) {
		}
		public QuestionBaseController(NSObjectFlag t) : base(t) {
		}
		public QuestionBaseController(string nibName, NSBundle bundle) : base(nibName, bundle) {
		}


		/// <summary>
		/// Shows a Yes/No alert before cancelling; nothing is cancelled until the user picks Yes.
		/// </summary>
		protected void displayCancelTestWarning() {
			string title = L10NText("cancelTestWarningTitle"); // "Cancel the test."
			string message = L10NText("cancelTestWarningMessage"); // "This will end the current test; the answers given so far are saved, and other tests are kept.\n\nAre you sure you wish to do that?";
			string cancelTxt = L10NText("cancelTestNoButton");    // "No"
			string okTxt = L10NText("cancelTestYesButton");       // "Yes"

			UIAlertController cancelTest = UIAlertController.Create(title, message, UIAlertControllerStyle.Alert);
			UIAlertAction cancel = UIAlertAction.Create(cancelTxt, UIAlertActionStyle.Cancel, cancelTestNo);
			// Yes is styled destructive and routes through the private overload below to the
			// virtual cancelTestYes, so subclasses override the parameterless one.
			UIAlertAction ok = UIAlertAction.Create(okTxt, UIAlertActionStyle.Destructive, cancelTestYes);

			cancelTest.AddAction(cancel);
			cancelTest.AddAction(ok);
			this.PresentViewController(cancelTest, true, null);
		}

		/// <summary>
		/// Empty by default; a subclass that does not override it makes Yes do nothing.
		/// </summary>
		protected virtual void cancelTestYes() {

		}

		protected virtual void cancelTestNo() {

		}

		/// <summary>
		/// Adapts the alert's Action&lt;UIAlertAction&gt; callback to the parameterless virtual so
		/// overrides need not take the action.
		/// </summary>
		private void cancelTestYes(UIAlertAction action) {
			cancelTestYes();
		}

		private void cancelTestNo(UIAlertAction action) {
			cancelTestNo();
		}

		/// <summary>
		/// Takes the view off its parent view; dispose also releases it.
		/// </summary>
		protected void RemoveViewFromParent(UIView view, bool dispose) {
			view.RemoveFromSuperview();
			if (dispose) {
				view.Dispose();
			}
		}


	}
}
