namespace iOSMutliplicationTester.Contracts
{
    /// <summary>
    /// On/off preferences, stored as the current user's setting of that name.
    /// </summary>
    public static class Preferences
    {
        public static bool getPlaySounds(string key)
        {
            return AppData.database.getSetting(key) == DBValues.YES;
        }

        public static void setPlaySounds(string key, bool play)
        {
            AppData.database.setSpecicUserSetting(key, play ? DBValues.YES : DBValues.NO);
            AppData.resetModel();
        }
    }
}
