/*
 * Pairs a day number with the WorkTimeCollection describing its working periods and forwards every
 * query to that collection unchanged, so work-time durations, forward and backward time offsets
 * and non-working checks for the day all come from WorkTimes.
 */
using DevExpress.XtraGantt.Scheduling;

namespace DevExpress.XtraGantt.Internal.Scheduling {
    public class ScheduleDayInfo {
        public ScheduleDayInfo(long day, WorkTimeCollection workTimes) {
            Day = day;
            WorkTimes = workTimes;
        }

        public long Day { get; }

        public bool IsNonWorkDay { get { return WorkTimes.IsNonWorkDay; } }

        public WorkTimeCollection WorkTimes { get; }

        public long GetDurationFrom(long time) {
            return WorkTimes.GetDurationFrom(time);
        }
        public long GetDurationTo(long time) {
            return WorkTimes.GetDurationTo(time);
        }
        /// <summary>
        /// Total work time of the day, as opposed to the partial durations measured from or to a
        /// given time.
        /// </summary>
        public long WorkTime { get { return WorkTimes.Duration; } }

        public long GetTimeForward(long workTime) {
            return WorkTimes.GetTimeForward(workTime);
        }
        public long GetTimeBackward(long workTime) {
            return WorkTimes.GetTimeBackward(workTime);
        }

        public bool CheckNonWorkTime(long time) {
            return WorkTimes.CheckNonWorkTime(time);
        }
        public bool CheckNonWorkTime(long fromTime, long toTime) {
            return WorkTimes.CheckNonWorkTime(fromTime, toTime);
        }
    }
}
