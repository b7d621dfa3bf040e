/*
 * A strategy that only recalculates the task type through CalcTaskType at every entry point. It
 * leaves dates, durations and readiness untouched, and ValidateFieldName rejects every field. One
 * shared instance, built with no control, is exposed through Default.
 */
namespace DevExpress.XtraGantt.Scheduling {
	public class TaskSchedulingStrategyDefault : Internal.Scheduling.TaskSchedulingStrategyBase {
		static TaskSchedulingStrategyDefault @default = new TaskSchedulingStrategyDefault();
		public static TaskSchedulingStrategyDefault Default { get { return @default; } }
		public TaskSchedulingStrategyDefault() : base(null) { }
		public override void Calculate(GanttControlTask task, int id) {
			CalcTaskType(task);
		}
		public override void StartChanged(GanttControlTask task, int id) {
			CalcTaskType(task);
		}
		public override void DurationChanged(GanttControlTask task, int id) {
			CalcTaskType(task);
		}
		public override void FinishChanged(GanttControlTask task, int id) {
			CalcTaskType(task);
		}
		public override void CalculateBaseline(GanttControlTask task, int id) {
			CalcTaskType(task);
		}
		internal override bool ValidateFieldName(string fieldName) {
			return false;
		}
	}
}
