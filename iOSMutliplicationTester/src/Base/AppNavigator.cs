using System;
using UIKit;
using iOSMutliplicationTester.Models.Quiz;

namespace iOSMutliplicationTester.Base
{
    /// <summary>
    /// Navigation for the pages that do not own it: back home, and new tests, which the home page
    /// opens when TestRequested is raised with the test's error count (0 for a normal test).
    /// </summary>
    public class AppNavigator
    {
        public enum PAGE { QUIZ_CONTROLLER }

        public static AppNavigator instance;

        public event EventHandler<EventData> TestRequested;

        public PAGE visiblePage { get; protected set; }

        public void pageAppearedAndVisible(PAGE page)
        {
            visiblePage = page;
        }

        public void navigateToHomeController(UINavigationController navigationController)
        {
            while (navigationController.PopViewController(false) != null)
            {
            }
        }

        public void setTestParameters(QuizOptions options)
        {
            TestRequested?.Invoke(this, EventDataFactory.errorCountTest(options.errorCount));
        }

        public void testByErrorCount(EventData data)
        {
            TestRequested?.Invoke(this, data);
        }
    }
}
