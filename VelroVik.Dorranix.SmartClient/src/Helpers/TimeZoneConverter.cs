/*
 * Extension methods that take a time read as this machine's local time. They either convert it to
 * the wall-clock time of a named system time zone or report that zone's UTC offset in minutes.
 * Each has a nullable twin. When the zone id is null, empty or whitespace, they return the input
 * unchanged or 0.
 */
using System;

namespace VelroVik.Dorranix.SmartClient.Helpers
{
    public static class TimeZoneConverter
    {
        /// <param name="date">
        /// This date is dependent to local timezone 
        /// if time is 11:49:40.000 it means it from time zone GMT + 2 
        /// and converted to UTC will be 09:49:40.000.
        /// Differenve in hour 2 hours 
        /// </param>
        public static DateTime ConvertToActorLocal(this DateTime date, string timeZoneId)
        {
            // An Unspecified value is relabelled Local with the same clock fields, so ConvertTime
            // accepts it as a time in TimeZoneInfo.Local. Local and Utc values pass through
            // untouched.
            var localDate = date.Kind == DateTimeKind.Unspecified
                                ? new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond, DateTimeKind.Local)
                                : date;
            if (string.IsNullOrWhiteSpace(timeZoneId))
                return date;
            var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            if (timeZoneInfo == null)
                return date;
            // Example: on a machine at UTC+2, 12:00 local converted to a zone then at UTC-5 gives
            // 05:00 the same day.
            return TimeZoneInfo.ConvertTime(
                                              localDate,
                                              TimeZoneInfo.Local,
                                              timeZoneInfo
                                         );
        }

        /// <param name="date">
        /// This date is dependent to local timezone 
        /// if time is 11:49:40.000 it means it from time zone GMT + 2 
        /// and converted to UTC will be 09:49:40.000.
        /// Differenve in hour 2 hours 
        /// </param>
        public static DateTime? ConvertToActorLocal(this DateTime? date, string timeZoneId)
        {
            if (date == null)
                return null;
            if (string.IsNullOrWhiteSpace(timeZoneId))
                return date;
            // This is the same relabelling as in the non-nullable overload. The ternary mixes
            // DateTime and DateTime?, so localDate is nullable and is unwrapped with Value below.
            var localDate = date.Value.Kind == DateTimeKind.Unspecified
                                ? new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, date.Value.Hour, date.Value.Minute, date.Value.Second, date.Value.Millisecond, DateTimeKind.Local)
                                : date;                    
            var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);            
            if (timeZoneInfo == null)
                return date;
            return TimeZoneInfo.ConvertTime(
                                              localDate.Value,
                                              TimeZoneInfo.Local,
                                              timeZoneInfo
                                         );
        }

        /// <summary>
        /// Gives the target zone's offset from UTC in whole minutes at the moment the local time
        /// denotes, so daylight saving in that zone is taken into account. A zone at UTC+5:30 gives
        /// 330, and one at UTC-3 gives -180.
        /// </summary>
        public static int GetOffsetFromUtc(this DateTime date, string timeZoneId)
        {
            if (string.IsNullOrWhiteSpace(timeZoneId))
                return 0;
            var localDate = date.Kind == DateTimeKind.Unspecified
                                ? new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond, DateTimeKind.Local)
                                : date;                    
            var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            if (timeZoneInfo == null)
                return 0;
            return Convert.ToInt32(timeZoneInfo.GetUtcOffset(localDate).TotalMinutes);
        }

        /// <summary>
        /// Returns 0 for a null date as well as for a missing zone id, the same value a zone
        /// aligned with UTC would give.
        /// </summary>
        public static int GetOffsetFromUtc(this DateTime? date, string timeZoneId)
        {
            if (date == null)
                return 0;
            if (string.IsNullOrWhiteSpace(timeZoneId))
                return 0;
            var localDate = date.Value.Kind == DateTimeKind.Unspecified
                                ? new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, date.Value.Hour, date.Value.Minute, date.Value.Second, date.Value.Millisecond, DateTimeKind.Local)
                                : date;                    
            var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            if (timeZoneInfo == null)
                return 0;
            return Convert.ToInt32(timeZoneInfo.GetUtcOffset(localDate.Value).TotalMinutes);
        }
    }
}
