namespace iOSMutliplicationTester.Models.Pages
{
    /// <summary>
    /// Page data for the switch-user list: the users, one section each.
    /// </summary>
    public class SwitchUserPageModel
    {
        public User[] pageUsers { get; set; }
    }
}
