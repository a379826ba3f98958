using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;
using iOSMutliplicationTester.ViewControllers;
using iOSMutliplicationTester.Models;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Models.Quiz;
using iOSMutliplicationTester.Tools;
using Plugin.Share;

namespace iOSMutliplicationTester
{
    [Register ("ResultsController")]
    public class ResultsController : UIViewController
    {

		#region Events

		/// <summary>
		/// Occurs when home click.
		/// </summary>
		public event System.EventHandler<EventData> HomeClick;

		/// <summary>
		/// Occurs when errors click.
		/// </summary>
		public event System.EventHandler<EventData> ErrorsClick;	

		/// <summary>
		/// Occurs when again click.
		/// </summary>
		public event System.EventHandler<EventData> AgainClick;

		/// <summary>
		/// Occurs when page disposed of.
		/// </summary>
		public event System.EventHandler<EventData> PageDisposedOf;

		#endregion

		/// <summary>
		/// Sets the model.
		/// </summary>
		/// <value>The model.</value>
		public ResultsPageModel model {
			set { 
				this.homeResultsModel = value;
			}
		}

		protected int percentScore;

		#region Private Data Members
		private ViewController home;
		private ResultsPageModel homeResultsModel;
        #endregion

        public ResultsController() { }

        public ResultsController(string nibName) : base(nibName, null) { }

        /// <summary>
        /// Views the did load.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.bHome.TouchUpInside += BHome_TouchUpInside;
            this.bQuestions.TouchUpInside += BErrors_TouchUpInside;
            this.bAgain.TouchUpInside += BAgain_TouchUpInside;
            this.bShare.TouchUpInside += BShare_TouchUpInside;

            if (this.homeResultsModel.useSound)
            {
                SoundPlayer.instance.playFinishedSound();
            }
        }

        /// <summary>
        /// Fills the labels from the test as it is stored, so that coming back from the error list
        /// they show the answers overruled there.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            TestResult.instance.reload();
            this.homeResultsModel = TestResult.instance.resultsPageModel;

            this.percentScore = (int)Math.Round(this.homeResultsModel.score);
            this.txtQuestions.Text = "" + this.homeResultsModel.totalQuestions;
            this.txtRight.Text = "" + this.homeResultsModel.correct;
            this.txtWrong.Text = "" + this.homeResultsModel.wrong;
            this.txtGrade.Text = this.percentScore + "%";
            this.txtGradeLetter.Text = this.homeResultsModel.gradeLetter;
            this.userName.Text = this.homeResultsModel.user.userName;
        }

        #region Sharing
       
		/// <summary>
		/// Share this instance.
		/// </summary>
		protected void share (){
			string shareMessage = MNC.buildShareMesage (this.homeResultsModel.user.userName);

			byte[] image;
			using (NSData imageData = View.ToJpegImage ()) {
				image = new byte[imageData.Length];
				System.Runtime.InteropServices.Marshal.Copy (imageData.Bytes, image, 0, Convert.ToInt32 (imageData.Length));
			}

			CrossShare.Current.ShareImage (image, null, shareMessage);
		}
        #endregion

        #region Memory_Management
        #region Memory_Management_Methods                                     
        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
			// Only leaving for good disposes of the page; the error list pushed on top does not.
			if (this.IsMovingFromParentViewController) {
				this.PageDisposedOf (this, new EventData(){wasHandled=false});
			}
		}
		#endregion
		#endregion

		#region Controllers
		private void BHome_TouchUpInside(Object sender, EventArgs e){
			this.HomeClick(this, new EventData(){wasHandled=false});
			Console.WriteLine( "\n\n=============== COMPLETED HOME_CLICK ===============\n" );
		}
		private void BErrors_TouchUpInside(Object sender, EventArgs e){
			this.ErrorsClick(this, new EventData(){wasHandled=false});
			Console.WriteLine( "\n\n=============== COMPLETED QUESTIONS_CLICK ===============\n" );
		}
		private void BAgain_TouchUpInside(Object sender, EventArgs e){
			this.AgainClick(this, new EventDataObject<QuizOptions>(TestModel.instance.options){wasHandled=false});
			Console.WriteLine( "\n\n=============== COMPLETED AGAIN_CLICK ===============\n" );
		}

		private void BShare_TouchUpInside(Object sender, EventArgs e){
			share ();
		}

		#endregion

		#region Interface_Builder_Designer_Outlets

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton bAgain { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton bHome { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton bQuestions { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UIButton bShare { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel txtGrade { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel txtGradeLetter { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel txtQuestions { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel txtRight { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel txtWrong { get; set; }

		[Outlet]
		[GeneratedCodeAttribute ("iOS Designer", "1.0")]
		UILabel userName { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (bAgain != null) {
				bAgain.Dispose ();
				bAgain = null;
			}

			if (bHome != null) {
				bHome.Dispose ();
				bHome = null;
			}

			if (bQuestions != null) {
				bQuestions.Dispose ();
				bQuestions = null;
			}

			if (bShare != null) {
				bShare.Dispose ();
				bShare = null;
			}

			if (txtGrade != null) {
				txtGrade.Dispose ();
				txtGrade = null;
			}

			if (txtGradeLetter != null) {
				txtGradeLetter.Dispose ();
				txtGradeLetter = null;
			}

			if (txtQuestions != null) {
				txtQuestions.Dispose ();
				txtQuestions = null;
			}

			if (txtRight != null) {
				txtRight.Dispose ();
				txtRight = null;
			}

			if (txtWrong != null) {
				txtWrong.Dispose ();
				txtWrong = null;
			}

			if (userName != null) {
				userName.Dispose ();
				userName = null;
			}
		}


		#endregion
    }
}
