using System;

namespace iOSMutliplicationTester.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// For example "2 min 5 s", or "45 s" under a minute.
        /// </summary>
        public static string ToReadableString(this TimeSpan span)
        {
            return span.TotalMinutes >= 1 ? String.Format("{0} min {1} s", (int)span.TotalMinutes, span.Seconds) : String.Format("{0} s", span.Seconds);
        }
    }
}
