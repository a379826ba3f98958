namespace iOSMutliplicationTester
{
    /// <summary>
    /// One row of the switch-user list.
    /// </summary>
    public class GenericUserItem
    {
        public string itemTitle { get; set; }
        public int itemDescription { get; set; }
        public int itemId { get; set; }
        public bool canEdit { get; set; }
    }
}
