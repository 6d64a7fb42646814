using System;
using System.Globalization;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Timestamps of custom actions: the UTC time as sortable text, e.g. "2024-05-01T12:34:56.1234567Z",
    /// which the compact form stores as its ticks.
    /// </summary>
    public static class TimestampHelper
    {
        private const string _Format = "yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'";

        public static string GetTimestamp()
        {
            return FromLong(DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// A missing or unreadable timestamp gives 0, so it counts as older than any other.
        /// </summary>
        public static long ToLong(string timestamp)
        {
            DateTime dateTime;
            if (!TryParse(timestamp, out dateTime))
            {
                return 0;
            }
            return dateTime.Ticks;
        }

        public static string FromLong(long timestamp)
        {
            return new DateTime(timestamp, DateTimeKind.Utc).ToString(_Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The local time in the current culture's short date and long time, or an empty text for
        /// a missing or unreadable timestamp.
        /// </summary>
        public static string GetDisplayTextFromTimestamp(string timestamp)
        {
            DateTime dateTime;
            if (!TryParse(timestamp, out dateTime))
            {
                return string.Empty;
            }
            var localTime = dateTime.ToLocalTime();
            return localTime.ToShortDateString() + " " + localTime.ToLongTimeString();
        }

        /// <summary>
        /// True when the imported timestamp is later than the existing one.
        /// </summary>
        public static bool IsNewer(string existing, string imported)
        {
            return ToLong(imported) > ToLong(existing);
        }

        /// <summary>
        /// Other invariant date texts, such as "2019-03-04T10:11:12Z", are read too; without a zone
        /// they count as UTC.
        /// </summary>
        private static bool TryParse(string timestamp, out DateTime dateTime)
        {
            const DateTimeStyles styles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;
            return DateTime.TryParseExact(timestamp, _Format, CultureInfo.InvariantCulture, styles, out dateTime)
                || DateTime.TryParse(timestamp, CultureInfo.InvariantCulture, styles, out dateTime);
        }
    }
}
