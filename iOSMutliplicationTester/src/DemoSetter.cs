namespace iOSMutliplicationTester
{
    /// <summary>
    /// Plain holder of the user the switch-user page marks and of the list variant.
    /// </summary>
    public static class DemoSetter
    {
        public static int User;
        public static int Variant;
    }
}
