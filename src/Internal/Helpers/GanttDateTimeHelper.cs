/*
 * Converts between DateTime values and whole day numbers counted from DateTime.MinValue through
 * ticks.
 */
using System;

namespace DevExpress.XtraGantt.Internal.Helpers {
    public static class GanttDateTimeHelper {
        public static long DateTimeToDay(DateTime date) {
            // Integer division drops the time of day, so any time on one date gives the same day
            // number.
            return date.Ticks / TimeSpan.TicksPerDay;
        }
        public static long DateTimeToDayEx(DateTime date, out long timeTicks) {
            // Also returns the ticks within the day; noon gives half of TicksPerDay.
            timeTicks = date.Ticks % TimeSpan.TicksPerDay;
            return DateTimeToDay(date);
        }
        public static long DayToTisks(long day) {
            return day * TimeSpan.TicksPerDay;
        }
        public static DateTime TicksToDateTime(long ticks) {
            // Ticks are clamped to the valid DateTime range, so negative or oversized input gives
            // MinValue or MaxValue instead of throwing.
            return new DateTime(Math.Min(Math.Max(ticks, 0L), DateTime.MaxValue.Ticks));
        }
    }
}
