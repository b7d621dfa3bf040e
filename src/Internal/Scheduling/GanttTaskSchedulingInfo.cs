/*
 * Carries a task's optional start, duration and finish as nullable values, set together by the
 * constructor and changeable afterwards through the setters.
 */
using System;

namespace DevExpress.XtraGantt.Internal.Scheduling {
    public class GanttTaskSchedulingInfo {
        public GanttTaskSchedulingInfo(DateTime? start, TimeSpan? duration, DateTime? finish) {
            this.StartDate = start;
            this.Duration = duration;
            this.FinishDate = finish;
        }

        public DateTime? StartDate { get; set; }

        public TimeSpan? Duration { get; set; }

        public DateTime? FinishDate { get; set; }
    }
}
