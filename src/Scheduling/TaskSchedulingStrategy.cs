/*
 * Four ways to fill a task's scheduled start, duration and finish from the control's data for a
 * row id. The base strategy reads all three as given. The Start, Finish and Duration variants each
 * compute that one value from the other two through the control's CalcStartDate, CalcFinishDate or
 * CalcDuration. Calculate fills the main values and sets IsReady and ValidationResult,
 * CalculateBaseline does the same for the baseline, and the Changed handlers refresh after a
 * single value is edited. Every entry point ends with CalcTaskType.
 */
using System;
using DevExpress.XtraGantt.Internal;
namespace DevExpress.XtraGantt.Scheduling {
	public class TaskSchedulingStrategy : Internal.Scheduling.TaskSchedulingStrategyBase {
		public TaskSchedulingStrategy(GanttControl ganttControl)
			: base(ganttControl) {
		}
		/// <summary>
		/// Used here only for non-work-time checks; date arithmetic goes through the control's Calc
		/// methods.
		/// </summary>
		ScheduleCalculator ScheduleCalculator { get { return GanttControl.ScheduleCalculator; } }
		public override void Calculate(GanttControlTask task, int id) {
			CalculateCore(task, GanttControl.GetStartDate(id), GanttControl.GetDuration(id), GanttControl.GetFinishDate(id));
		}
		void CalculateCore(GanttControlTask task, System.Nullable<System.DateTime> start, System.Nullable<System.TimeSpan> duration, System.Nullable<System.DateTime> finish) {
			task.ScheduledStartDate = start;
			task.ScheduledDuration = duration;
			task.ScheduledFinishDate = finish;
			// Ready needs both dates; a missing duration does not matter. When the task is not
			// ready, ValidationResult keeps its old value.
			task.IsReady = task.ScheduledStartDate.HasValue && task.ScheduledFinishDate.HasValue;
			if(task.IsReady) {
				task.ValidationResult = (ScheduleCalculator.CheckNonWorkTime(task.ScheduledStartDate.Value) ? TaskValidationResult.StartInNonWorkTime : TaskValidationResult.Valid);
				// The start check overwrites the old result and the finish check is ORed in, so a
				// task that both starts and finishes in non-working time carries both flags.
				task.ValidationResult = (ScheduleCalculator.CheckNonWorkTime(task.ScheduledFinishDate.Value) ? TaskValidationResult.FinishInNonWorkTime : TaskValidationResult.Valid) | (task.ValidationResult);
			}
			CalcTaskType(task);
		}
		public override void StartChanged(GanttControlTask task, int id) {
			// An edited start keeps the stored duration and moves the finish.
			task.ScheduledStartDate = GanttControl.GetStartDate(id);
			task.ScheduledFinishDate = GanttControl.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			CalcTaskType(task);
		}
		public override void DurationChanged(GanttControlTask task, int id) {
			task.ScheduledDuration = GanttControl.GetDuration(id);
			// An edited duration keeps the stored start and moves the finish.
			task.ScheduledFinishDate = GanttControl.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			CalcTaskType(task);
		}
		public override void FinishChanged(GanttControlTask task, int id) {
			task.ScheduledFinishDate = GanttControl.GetFinishDate(id);
			// An edited finish keeps the stored duration and moves the start back.
			task.ScheduledStartDate = GanttControl.CalcStartDate(task.ScheduledFinishDate, task.ScheduledDuration);
			CalcTaskType(task);
		}
		public override void CalculateBaseline(GanttControlTask task, int id) {
			task.ScheduledBaselineStartDate = GanttControl.GetBaselineStartDate(id);
			task.ScheduledBaselineDuration = GanttControl.GetBaselineDuration(id);
			task.ScheduledBaselineFinishDate = GanttControl.GetBaselineFinishDate(id);
			// The baseline is ready when both baseline dates are present, whatever the baseline
			// duration is.
			task.BaselineIsReady = task.ScheduledBaselineStartDate.HasValue && task.ScheduledBaselineFinishDate.HasValue;
			CalcTaskType(task);
		}
		internal override bool ValidateFieldName(string fieldName) {
			// All three mapped date and duration fields are accepted.
			return fieldName == GanttControl.ChartMappings.StartDateFieldName ||
				fieldName == GanttControl.ChartMappings.FinishDateFieldName ||
				fieldName == GanttControl.ChartMappings.DurationFieldName;
		}
	}
	public class TaskStartSchedulingStrategy : TaskSchedulingStrategy {
		public TaskStartSchedulingStrategy(GanttControl ganttControl)
			: base(ganttControl) {
		}
		ScheduleCalculator ScheduleCalculator { get { return GanttControl.ScheduleCalculator; } }
		public override void Calculate(GanttControlTask task, int id) {
			CalculateCore(task, GanttControl.GetDuration(id), GanttControl.GetFinishDate(id));
		}
		void CalculateCore(GanttControlTask task, TimeSpan? duration, DateTime? finishDate) {
			task.ScheduledFinishDate = finishDate;
			task.ScheduledDuration = duration;
			// The start is derived backward from the finish and duration taken from data, and the
			// task is ready only once a start comes out.
			task.ScheduledStartDate = GanttControl.CalcStartDate(task.ScheduledFinishDate, task.ScheduledDuration);
			task.IsReady = task.ScheduledStartDate.HasValue;
			if(task.IsReady) {
				// Only the finish is checked for non-working time, and the result replaces the old
				// value instead of being combined with it.
				task.ValidationResult = (task.ScheduledFinishDate.HasValue && ScheduleCalculator.CheckNonWorkTime(task.ScheduledFinishDate.Value) ? TaskValidationResult.FinishInNonWorkTime : TaskValidationResult.Valid);
			}
			CalcTaskType(task);
		}
		public override void CalculateBaseline(GanttControlTask task, int id) {
			task.ScheduledBaselineFinishDate = GanttControl.GetBaselineFinishDate(id);
			task.ScheduledBaselineDuration = GanttControl.GetBaselineDuration(id);
			task.ScheduledBaselineStartDate = GanttControl.CalcStartDate(task.ScheduledBaselineFinishDate, task.ScheduledBaselineDuration);
			task.BaselineIsReady = task.ScheduledBaselineStartDate.HasValue;
			CalcTaskType(task);
		}
		public override void StartChanged(GanttControlTask task, int id) {
			// The start is not reread from data here: the stored start is kept and only the finish
			// is recomputed.
			task.ScheduledFinishDate = GanttControl.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			CalcTaskType(task);
		}
		internal override bool ValidateFieldName(string fieldName) {
			// The start field is not accepted, since this variant computes it.
			return  fieldName == GanttControl.ChartMappings.FinishDateFieldName ||
				fieldName == GanttControl.ChartMappings.DurationFieldName;
		}
	}
	public class TaskFinishSchedulingStrategy : TaskSchedulingStrategy {
		public TaskFinishSchedulingStrategy(GanttControl ganttControl)
			: base(ganttControl) {
		}
		ScheduleCalculator ScheduleCalculator { get { return GanttControl.ScheduleCalculator; } }
		public override void Calculate(GanttControlTask task, int id) {
			CalculateCore(task, GanttControl.GetStartDate(id), GanttControl.GetDuration(id));
		}
		void CalculateCore(GanttControlTask task, System.Nullable<System.DateTime> start, System.Nullable<System.TimeSpan> duration) {
			task.ScheduledStartDate = start;
			task.ScheduledDuration = duration;
			// The finish is derived forward from the start and duration, and the task is ready
			// only once a finish comes out.
			task.ScheduledFinishDate = GanttControl.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			task.IsReady = task.ScheduledFinishDate.HasValue;
			if(task.IsReady) {
				// Only the start is checked for non-working time, and the result replaces the old
				// value.
				task.ValidationResult = (task.ScheduledStartDate.HasValue && ScheduleCalculator.CheckNonWorkTime(task.ScheduledStartDate.Value) ? TaskValidationResult.StartInNonWorkTime : TaskValidationResult.Valid);
			}
			CalcTaskType(task);
		}
		public override void CalculateBaseline(GanttControlTask task, int id) {
			task.ScheduledBaselineStartDate = GanttControl.GetBaselineStartDate(id);
			task.ScheduledBaselineDuration = GanttControl.GetBaselineDuration(id);
			task.ScheduledBaselineFinishDate = GanttControl.CalcFinishDate(task.ScheduledBaselineStartDate, task.ScheduledBaselineDuration);
			task.BaselineIsReady = task.ScheduledBaselineFinishDate.HasValue;
			CalcTaskType(task);
		}
		public override void FinishChanged(GanttControlTask task, int id) {
			// The finish is not reread from data: the stored finish is kept and the start is
			// recomputed backward.
			task.ScheduledStartDate = GanttControl.CalcStartDate(task.ScheduledFinishDate, task.ScheduledDuration);
			CalcTaskType(task);
		}
		internal override bool ValidateFieldName(string fieldName) {
			return fieldName == GanttControl.ChartMappings.StartDateFieldName ||
				fieldName == GanttControl.ChartMappings.DurationFieldName;
		}
	}
	public class TaskDurationSchedulingStrategy : TaskSchedulingStrategy {
		public TaskDurationSchedulingStrategy(GanttControl ganttControl)
			: base(ganttControl) {
		}
		ScheduleCalculator ScheduleCalculator { get { return GanttControl.ScheduleCalculator; } }
		public override void Calculate(GanttControlTask task, int id) {
			CalculateCore(task, GanttControl.GetStartDate(id), GanttControl.GetFinishDate(id));
			CalcTaskType(task);
		}
		void CalculateCore(GanttControlTask task, System.Nullable<System.DateTime> start, System.Nullable<System.DateTime> finish) {
			task.ScheduledFinishDate = finish;
			task.ScheduledStartDate = start;
			// The duration is the working time between the two dates from data, and the task is
			// ready once CalcDuration returns a value.
			task.ScheduledDuration = GanttControl.CalcDuration(task.ScheduledStartDate, task.ScheduledFinishDate);
			task.IsReady = task.ScheduledDuration.HasValue;
			if(task.IsReady) {
				task.ValidationResult = (task.ScheduledStartDate.HasValue && ScheduleCalculator.CheckNonWorkTime(task.ScheduledStartDate.Value) ? TaskValidationResult.StartInNonWorkTime : TaskValidationResult.Valid);
				// Both ends are checked and ORed, as in the base strategy, but each check also
				// requires its own date to be present.
				task.ValidationResult = (task.ScheduledFinishDate.HasValue && ScheduleCalculator.CheckNonWorkTime(task.ScheduledFinishDate.Value) ? TaskValidationResult.FinishInNonWorkTime : TaskValidationResult.Valid) | (task.ValidationResult);
			}
			CalcTaskType(task);
		}
		public override void CalculateBaseline(GanttControlTask task, int id) {
			task.ScheduledBaselineStartDate = GanttControl.GetBaselineStartDate(id);
			task.ScheduledBaselineFinishDate = GanttControl.GetBaselineFinishDate(id);
			task.ScheduledBaselineDuration = GanttControl.CalcDuration(task.ScheduledBaselineStartDate, task.ScheduledBaselineFinishDate);
			task.BaselineIsReady = task.ScheduledBaselineDuration.HasValue;
			CalcTaskType(task);
		}
		public override void DurationChanged(GanttControlTask task, int id) {
			// The duration is not reread from data: the finish is recomputed from the stored start
			// and stored duration.
			task.ScheduledFinishDate = GanttControl.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			CalcTaskType(task);
		}
		internal override bool ValidateFieldName(string fieldName) {
			// The duration field is not accepted, since this variant computes it.
			return fieldName == GanttControl.ChartMappings.StartDateFieldName ||
				fieldName == GanttControl.ChartMappings.FinishDateFieldName;
		}
	}
}
