/*
 * Holds the values worked out for one task: scheduled and baseline start, finish and duration,
 * progress, texts, type and validation result. Scheduling strategies fill the dates and set
 * IsReady and BaselineIsReady when enough of them are present.
 */
using System;
using DevExpress.XtraGantt.Internal;

namespace DevExpress.XtraGantt.Scheduling {
	public class GanttControlTask {
		int predecessorsCount;
		internal bool IsMilestone;
		public string Text { get; set; }
		public string TooltipText { get; set; }
		public Nullable<DateTime> ScheduledStartDate { get; set; }
		public Nullable<DateTime> ScheduledFinishDate { get; set; }
		public Nullable<TimeSpan> ScheduledDuration { get; set; }
		public float Progress { get; set; }
		public Nullable<DateTime> ScheduledBaselineStartDate { get; set; }
		public Nullable<DateTime> ScheduledBaselineFinishDate { get; set; }
		public Nullable<TimeSpan> ScheduledBaselineDuration { get; set; }
		internal bool VisibleInTimeline { get; set; }
		public TaskValidationResult ValidationResult { get; internal set; }
		internal bool IsReady { get; set; }
		internal bool BaselineIsReady { get; set; }
		public GanttControlTaskType Type { get; internal set; }
		public GanttControlNode Node { get; internal set; }
		internal int PredecessorsCount {
			// Cached lazily. Zero means not yet computed, so reading a zero cache, or assigning 0,
			// reloads Node.Predecessors.Count. Node must be set before either is used.
			get {
				if (predecessorsCount == 0)
					predecessorsCount = Node.Predecessors.Count;
				return predecessorsCount;
			}
			set {
				if (value == 0)
					value = Node.Predecessors.Count;
				predecessorsCount = value;
			}
		}
	}
}
