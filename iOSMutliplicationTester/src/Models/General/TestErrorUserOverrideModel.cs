using System;
using UIKit;

namespace iOSMutliplicationTester.Models.General
{
    /// <summary>
    /// Lets the user overrule a wrong mark, such as a mis-tap: Yes counts the answer as right in the
    /// stored question, its test's totals, score and grade, and lowers that question's error count.
    /// </summary>
    public class TestErrorUserOverrideModel
    {
        /// <summary>
        /// Raised with the overruled question, so a list showing it can refresh.
        /// </summary>
        public static event EventHandler<EventData> AnswerOverruled;

        protected QuizData question;

        public TestErrorUserOverrideModel(QuizData question)
        {
            this.question = question;
        }

        /// <summary>
        /// Asks on the page on screen whether the answer should count as right.
        /// </summary>
        public void show()
        {
            var alert = UIAlertController.Create("Count as right?", String.Format("{0} x {1} = {2} was marked wrong. Count it as right?", question.firstMultiplier, question.secondMultiplier, question.userAnswer), UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("No", UIAlertActionStyle.Cancel, null));
            alert.AddAction(UIAlertAction.Create("Yes", UIAlertActionStyle.Default, action => overrule()));

            var navigation = (UINavigationController)UIApplication.SharedApplication.KeyWindow.RootViewController;
            navigation.TopViewController.PresentViewController(alert, true, null);
        }

        public void overrule()
        {
            AppData.database.overruleAnswer(question.recordID);
            question.correct = true;
            AnswerOverruled?.Invoke(this, new EventDataObject<QuizData>(question));
        }
    }
}
