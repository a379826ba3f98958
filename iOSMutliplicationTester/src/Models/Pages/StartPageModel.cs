using System.Linq;

namespace iOSMutliplicationTester.Models.Pages
{
    /// <summary>
    /// The home page's work before it opens another page.
    /// </summary>
    public class StartPageModel
    {
        public ErrorCountsPageModel errorCountsPageModel { get; protected set; }

        /// <summary>
        /// The current user's missed questions, grouped by how often they were missed, most first.
        /// </summary>
        public void processErrorCountsClick()
        {
            var missed = AppData.database.getErrorCounts(AppSettings.individualInstance.userID).Where(c => c.eventCount > 0).ToList();

            errorCountsPageModel = new ErrorCountsPageModel()
            {
                errorCountGroups = missed.GroupBy(c => c.eventCount).OrderByDescending(g => g.Key)
                    .Select(g => new ErrorCountGroup("Missed " + g.Key + (g.Key == 1 ? " time" : " times"), g.ToList())).ToList(),
                allQuestionsWrongCount = missed.Count,
                user = AppData.database.getUser(AppSettings.individualInstance.userID),
            };
        }

        /// <summary>
        /// The switch-user page marks the current user.
        /// </summary>
        public void processSwitchUserClick()
        {
            DemoSetter.User = AppSettings.individualInstance.userID;
        }

        /// <summary>
        /// The settings page starts from the stored settings.
        /// </summary>
        public void processSettingsClick()
        {
            AppData.resetModel();
        }
    }
}
