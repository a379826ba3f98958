namespace iOSMutliplicationTester.Models.Pages
{
    /// <summary>
    /// Page data for the settings page; the settings themselves are AppData.model.
    /// </summary>
    public class SettingsPageModel
    {
    }
}
