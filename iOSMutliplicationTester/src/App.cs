namespace iOSMutliplicationTester
{
    public static class App
    {
        /// <summary>
        /// This build has no purchase in it, so it is never the paid version.
        /// </summary>
        public static bool isPaidVersion()
        {
            return false;
        }
    }
}
