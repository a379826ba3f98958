namespace iOSMutliplicationTester.Models.Pages
{
    /// <summary>
    /// The order of the test history: oldest first, newest first, best score first.
    /// </summary>
    public enum HistoryList { Old = 0, New = 1, Best = 2 }
}
