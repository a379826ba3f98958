/*
 * ViewDidLoad puts ErrorCount into TestModel's options, creates the test and shows the first
 * question. Each question controller then raises NextClick, which raises the answered counter.
 * Below the test's question count, nextQuestion makes a new controller; at the count,
 * showResultsPage takes over. Once cancelTest is set, the question handlers stop and
 * showResultsPage saves the data and goes home. Saving runs on a background thread and every page
 * change is marshalled back to the main thread. State is shared through the TestModel.instance and
 * TestResult.instance singletons.
 */
using System;

using Foundation;
using UIKit;

using iOSMutliplicationTester.Base;
using iOSMutliplicationTester.Models.Pages;
using iOSMutliplicationTester.Models.Quiz;
using iOSMutliplicationTester.ViewControllers;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// Hosts one quiz run: it adds each question controller's view on top of its own, counts
    /// answered questions against the test's question count, then saves the results and either
    /// pushes the results page or returns home.
    /// </summary>
    [Register("QuizController")]
    public class QuizController : UIViewController
    {
        #region vars

        /// <summary>
        /// The number of NextClick events handled. showResultsPage compares it with
        /// testQuestionCountValue to choose between the results page and home.
        /// </summary>
        protected int counter;
        /// <summary>
        /// Only one question view is on screen at a time, and removeQuestionViews takes off
        /// whichever of these two is set.
        /// </summary>
        protected QuestionController currentQuestion;
        protected QuestionControllerKeyPad currentQuestionKP;
        protected Boolean useKeypadQuestionController;
        /// <summary>
        /// Stays null until the first push. The background thread checks it so that the results
        /// page is pushed at most once from this class.
        /// </summary>
        protected ResultsController resultsPage;
        protected ViewController homePage;
        protected ErrorListController errorPage;
        protected Boolean dataReady;
        /// <summary>
        /// Chooses the argument for prepareForNextQuestion. ViewDidLoad sets it to false.
        /// </summary>
        protected Boolean showErrorPage;
        /// <summary>
        /// Once true, the answer and next handlers return at once and no further question
        /// controller is created.
        /// </summary>
        protected Boolean cancelTest;

        /// <summary>
        /// A repeating timer made in ViewDidAppear and invalidated on disappear and in
        /// showResultsPage.
        /// </summary>
        protected NSTimer secondsCounter;

        #endregion

        #region constructors

        public QuizController (IntPtr handle) : base (handle)
        {
        }

        /// <summary>
        /// Above 0, the test asks the questions missed at least this often.
        /// </summary>
        public int ErrorCount { get; set; }

        #endregion

        #region event handlers
        public override void ViewWillAppear (Boolean animated)
        {
            base.ViewWillAppear (animated);

            // Tells AppNavigator that the quiz page is now the visible page.
            AppNavigator.instance.pageAppearedAndVisible(AppNavigator.PAGE.QUIZ_CONTROLLER);
        }

        /// <summary>
        /// Order matters. The options carrying ErrorCount must be set before createNewTest, and the
        /// test must exist before nextQuestion asks for its first page model. ErrorCount has to be
        /// assigned before the view loads to have any effect.
        /// </summary>
        public override void ViewDidLoad ()
        {
			this.cancelTest = false;

			this.showErrorPage = false;

            this.counter = 0;

            UIView background = this.View.ViewWithTag(ControlsHelper.TAG_BACKGROUND_IMAGE);
            ControlsHelper.initializeStackView(ref background);
            // Re-applies the background layout on each rotation. This handler is added on each
            // load.
            ControlsHelper.instance.DeviceRotated += (sender, e) =>
            {
                UIView background1 = this.View.ViewWithTag(ControlsHelper.TAG_BACKGROUND_IMAGE);
                ControlsHelper.initializeStackView(ref background1);
            };

            TestModel.instance.options = new QuizOptions() { errorCount = this.ErrorCount };
            TestModel.instance.createNewTest();
            nextQuestion();
        }

        public override void ViewDidAppear (Boolean animated)
        {
            base.ViewDidAppear(animated);
            
            // Shows the time at once instead of waiting 0.2 seconds for the first tick.
            this.updateTimerDisplay();
            
            // Create a timer that refreshes the display every 0.2 seconds.
            this.secondsCounter = NSTimer.CreateRepeatingScheduledTimer(0.2, delegate
            {
                this.updateTimerDisplay();
            });
        }

        /// <summary>
        /// The timer stops while the quiz is not shown; ViewDidAppear makes a new one.
        /// </summary>
        public override void ViewDidDisappear (Boolean animated)
        {
            base.ViewDidDisappear(animated);

            // Null-conditional, because no timer exists if the view never appeared.
            this.secondsCounter?.Invalidate();
        }

        protected void updateTimerDisplay ()
        {
            // The label at TAG_MAIN_DISPLAY gets its text on every tick, but is hidden while the
            // user's showTimer setting is off.
            UILabel runTime = (UILabel)this.View.ViewWithTag(ControlsHelper.TAG_MAIN_DISPLAY);
            
            runTime.Text = TestModel.instance.runningTimeText;
            runTime.Hidden = !AppSettings.individualInstance.showTimer;
        }

        /// <summary>
        /// The next question's own type decides which controller shows it.
        /// </summary>
        protected void nextQuestion ()
        {
            if (TestModel.instance.nextIsManualEntry)
            {
                this.nextManualEntryQuestion();
            }
            else
            {
                this.nextMultipleChoiceQuestion();
            }
        }

        /// <summary>
        /// Both the multiple-choice and the keypad controllers' NextClick events are wired to this
        /// handler.
        /// </summary>
        private void CurrentQuestion_NextClick(Object sender, EventData e)  // multiple choice question controller
        {
			if (this.cancelTest)
            {
                return;
            }
            
            this.processNextClick();
        }

        /// <summary>
        /// Removes the old views before adding the new controller, so only one question is on
        /// screen. QuestionDisposedOf later removes NextClick, AnswerClick, QuizReady and itself.
        /// </summary>
        protected void nextMultipleChoiceQuestion ()
		{
			if (this.cancelTest)
			{
				return;
			}

			this.useKeypadQuestionController = false;

			this.removeQuestionViews();
			this.currentQuestion = new QuestionController("QuestionController_MC");
			// The model is taken, and the question spoken when the settings say so, before the
			// view is added.
			this.currentQuestion.model = this.nextPageModel();

			this.currentQuestion.NextClick += CurrentQuestion_NextClick;
			this.currentQuestion.AnswerClick += CurrentQuestion_AnswerClick;
			this.currentQuestion.QuizReady += CurrentQuestion_QuizReady;
			this.currentQuestion.CancelTest += CurrentQuestion_CancelTest;
			this.currentQuestion.QuestionDisposedOf += CurrentQuestion_QuestionDisposedOf;	

			this.AddChildViewController(this.currentQuestion);
			this.View.AddSubview(this.currentQuestion.View);
		}

        /// <summary>
        /// The next question's page model; the question is spoken when the user's settings say so.
        /// </summary>
        protected QuizPageModel nextPageModel ()
        {
            QuizPageModel model = TestModel.instance.getNextPageModel();

            if (model.speakQuestions)
            {
                Speech.instance.speakEquation(model.quizData.firstMultiplier, model.quizData.secondMultiplier);
            }
            return model;
        }

        /// <summary>
        /// Takes the finished question off the screen.
        /// </summary>
        protected void removeQuestionViews ()
        {
            // Either field may still be null, for example before any keypad question. The view
            // leaves its superview before the controller leaves its parent.
            foreach (UIViewController question in new UIViewController[] { this.currentQuestion, this.currentQuestionKP })
            {
                if (question != null)
                {
                    question.View.RemoveFromSuperview();
                    question.RemoveFromParentViewController();
                }
            }
        }

        private void CurrentQuestion_CancelTest(object sender, EventData e)
        {
			this.cancelTest = true;

			// The flag is set first so that later clicks are ignored. Example: cancelling at
			// question 3 of 10 leaves counter 3, below 10, so showResultsPage saves and goes home.
			showResultsPage();
        }

        /// <summary>
        /// Example: with 10 questions, clicks 1 to 9 give counter values 1 to 9 and load the next
        /// question. The 10th click makes counter 10, which is not below 10, so results are shown.
        /// </summary>
        protected void processNextClick ()
        {
            counter = counter + 1;

            if (counter < TestModel.instance.testQuestionCountValue)
            {
                nextQuestion();
            }
            else
            {
                this.showResultsPage();
            }
        }

        private void CurrentQuestion_QuestionDisposedOf(object sender, EventData e)
        {
            // A direct cast: a null sender returns early, and a sender of any other type throws.
            QuestionController question = (QuestionController)sender;

            if (question == null)
            {
                return;
            }

            question.NextClick -= CurrentQuestion_NextClick;
            question.AnswerClick -= CurrentQuestion_AnswerClick;
            question.QuizReady -= CurrentQuestion_QuizReady;
            question.QuestionDisposedOf -= CurrentQuestion_QuestionDisposedOf;

            // Runs only after the handlers are detached, so the disposed controller raises no more
            // events here.
            this.processNextQuestion();
        }

        protected void processNextQuestion ()
        {
            if(this.showErrorPage)
            {
                TestModel.instance.prepareForNextQuestion(false);
            }
            else
            {
                TestModel.instance.prepareForNextQuestion(true);
                
                // When the model's current index is one behind the requested index, QuizReady is
                // subscribed again on the current multiple-choice controller.
                if(TestModel.instance.currentTestIndex == (TestModel.instance.requestNextIndex - 1))
                {
                    this.currentQuestion.QuizReady += CurrentQuestion_QuizReady;
                }
            }
        }

        protected void trackEvery10Tests()
        {
			// Tracks at multiples of 10: 20 is tracked, 25 is not, and 0 also passes the test.
			if (TestModel.instance.testCount % 10 == 0)
			{
				Insights.Track(Insights.NEW_TEST_COUNT_MILESTONE, Insights.PROP_NEW_TEST_COUNT, "" + TestModel.instance.testCount);
			}
        }

        private void CurrentQuestion_AnswerClick(object sender, EventData e)  // MC
        {
			if (this.cancelTest)
			{
				return;
			}   

			// boolData carries whether the answer was correct.
			this.playAnswerSound(e.boolData);
        }

        /// <summary>
        /// With sound on: the good sound for a right answer, the bad one and a vibration for a wrong one.
        /// </summary>
        protected void playAnswerSound (Boolean correct)
        {
            if (!AppSettings.individualInstance.sound)
            {
                return;
            }

            if (correct)
            {
                SoundPlayer.instance.playCorrectSound();
            }
            else
            {
                SoundPlayer.instance.playWrongSound();
                SoundPlayer.instance.vibrate();
            }
        }

        private void CurrentQuestion_QuizReady(object sender, EventData e)
        {
        }

        /// <summary>
        /// The keypad controller's events are wired as the multiple-choice controller's are.
        /// </summary>
        protected void nextManualEntryQuestion()
        {
			if (this.cancelTest)
			{
				return;
			}

			this.useKeypadQuestionController = true;

			this.removeQuestionViews();
			// The keypad path attaches AnswerClick, NextClick and CancelTest but no
			// QuestionDisposedOf. So processNextQuestion is reached only through multiple-choice
			// questions.
			this.currentQuestionKP = new QuestionControllerKeyPad("QuestionController_KP");
			this.currentQuestionKP.model = this.nextPageModel();

			this.currentQuestionKP.AnswerClick += CurrentQuestionKP_AnswerClick;
			this.currentQuestionKP.NextClick += CurrentQuestion_NextClick;
			this.currentQuestionKP.CancelTest += CurrentQuestion_CancelTest;

			this.AddChildViewController(this.currentQuestionKP);
			this.View.AddSubview(this.currentQuestionKP.View);

			// Refreshes the timer label at once for the new keypad view.
			this.updateTimerDisplay();
		}

        private void CurrentQuestionKP_AnswerClick(object sender, EventData e)
        {
            // Routes keypad answers through the same cancel check and sound logic as multiple
            // choice.
            this.CurrentQuestion_AnswerClick(sender, e);
        }

        /// <summary>
        /// Back from the error list to the results page.
        /// </summary>
        private void ErrorPage_ReturnClick(object sender, EventData e)
        {
            // Pops the error list, so the results page under it shows again.
            NavigationController.PopViewController(false);
        }
        
        /// <summary>
        /// At counter at or above the question count, results are saved and the results page is
        /// pushed. Below it, which is the cancel path, only test data is saved and the app goes
        /// home. In both branches the timer stops and the saving runs on a new thread, so the UI is
        /// not blocked.
        /// </summary>
        protected void showResultsPage ()
        {
            if (this.counter >= TestModel.instance.testQuestionCountValue)
            {
                this.secondsCounter.Invalidate();

                // wait here until data has been updated before it is displayed
                new System.Threading.Thread(delegate ()
                {
					// The count of users returned for the last 24 hours, together with this
					// result's error count, is what goes to save.
					var users = TestModel.instance.getUsersForDateRange(DateTime.Now.AddDays(-1), DateTime.Now, TestResult.instance.errorCount);

                    // Saves in order: the result, then the test data, then submission to the
                    // synchronizer, all before any page change.
                    TestResult.instance.save(users.Count);

                    TestModel.instance.saveTestData();

					TestDataSynchronizer.instance.submitTestData();

                    // If a results page already exists, the data is still saved but no second page
                    // is pushed.
                    if (this.resultsPage != null)
                        return;

                    // UIKit work must run on the main thread, so building and pushing the page is
                    // posted there.
                    BeginInvokeOnMainThread(() =>
                    {
                        this.resultsPage = new ResultsController("ResultsController");
                        this.resultsPage.model = TestResult.instance.resultsPageModel;

                        this.resultsPage.HomeClick += ResultsPage_HomeClick;
                        this.resultsPage.AgainClick += ResultsPage_AgainClick;
                        this.resultsPage.ErrorsClick += ResultsPage_ErrorsClick;
                        this.resultsPage.PageDisposedOf += ResultsPage_PageDisposedOf;

                        NavigationController.PushViewController(this.resultsPage, false);
                    });
                }).Start();
            }
            else
            {
                this.secondsCounter.Invalidate();

                // wait here until data has been updated before it is displayed
                new System.Threading.Thread(delegate ()
                {
                    // Cancel path: the test data is still saved and submitted before going home.
                    TestModel.instance.saveTestData();
                    TestDataSynchronizer.instance.submitTestData();

                    BeginInvokeOnMainThread(() =>
                    {
                        this.goHome();
                    });
                }).Start();
            }
        }

        /// <summary>
        /// Example stack [home, quiz, results]: the first pop leaves [home, quiz]. The second pop,
        /// through the root controller's navigation controller, which is the same stack, leaves
        /// [home].
        /// </summary>
        private void ResultsPage_HomeClick(object sender, EventData e)
        {
            this.trackEvery10Tests();

            TestResult.instance.reload();

            NavigationController.PopViewController(false);

            // Only PageDisposedOf is detached here, before the results page can report its
            // disposal.
            this.resultsPage.PageDisposedOf -= ResultsPage_PageDisposedOf;

            UIViewController lastController = NavigationController.ViewControllers[0];

            lastController.NavigationController.PopViewController(false);
        }

        protected void goHome ()
        {
            this.trackEvery10Tests();

            AppNavigator.instance.navigateToHomeController(this.NavigationController);
        }

        private void ResultsPage_AgainClick(object sender, EventData e)
        {
            this.trackEvery10Tests();

            // The cast assumes the event carries EventDataObject<QuizOptions>; any other type
            // throws.
            var data = (EventDataObject<QuizOptions>)e;
            
            if (data.val == null)
            {
                // Null options mean no new test, so this follows the Home path.
                ResultsPage_HomeClick(sender, e);
            }
            else
            {
                TestResult.instance.reload();
                
                NavigationController.PopViewController(false);

                this.resultsPage.PageDisposedOf -= ResultsPage_PageDisposedOf;

                UIViewController lastController = NavigationController.ViewControllers[0];

                lastController.NavigationController.PopViewController(false);

                // The stack is back to home before the new test parameters are handed to
                // AppNavigator.
                AppNavigator.instance.setTestParameters(data.val);
            }
        }

        private void ResultsPage_ErrorsClick(object sender, EventData e)
        {
            this.trackEvery10Tests();

            TestResult.instance.reload();
            

            // Pushes the error list above the results page; ErrorPage_ReturnClick pops it back
            // off.
            this.errorPage = new ErrorListController("ErrorListController");
            this.errorPage.model = TestResult.instance.errorsPageModel;

            this.errorPage.ReturnClick += ErrorPage_ReturnClick;

            NavigationController.PushViewController(this.errorPage, false);
        }

        private void ResultsPage_PageDisposedOf(object sender, EventData e)
        {
            // A direct cast: a null sender returns early, and other types throw.
            ResultsController control = (ResultsController)sender;

            if (control == null)
            {
                return;
            }

            // Detaches all four results-page handlers, including this one.
            control.HomeClick -= ResultsPage_HomeClick;
            control.AgainClick -= ResultsPage_AgainClick;
            control.ErrorsClick -= ResultsPage_ErrorsClick;
            control.PageDisposedOf -= ResultsPage_PageDisposedOf;
        }

        private void ReleaseDesignerOutlets()
        {
        }


        #endregion
    }
}
