using System;


namespace iOSMutliplicationTester
{
    public class AppSettings
    {
        /// <summary>
        /// Declared nuint so it can be passed to native iOS APIs that take an unsigned native
        /// integer.
        /// </summary>
        public static nuint iTunesId = 0;
    }
}
