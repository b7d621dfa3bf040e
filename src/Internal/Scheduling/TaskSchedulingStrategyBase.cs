/*
 * Defines the base for task-scheduling strategies bound to one GanttControl: subclasses
 * recalculate a task as a whole, react when its start, duration or finish changes, compute its
 * baseline and decide which field names they handle.
 */
using System;
using DevExpress.XtraGantt.Scheduling;

namespace DevExpress.XtraGantt.Internal.Scheduling {
    public abstract class TaskSchedulingStrategyBase {
        readonly GanttControl ganttControl;

        protected GanttControl GanttControl { get { return ganttControl; } }
        public TaskSchedulingStrategyBase(GanttControl ganttControl) {
            this.ganttControl = ganttControl;
        }

        public abstract void Calculate(GanttControlTask task, int id);
        public abstract void StartChanged(GanttControlTask task, int id);
        public abstract void DurationChanged(GanttControlTask task, int id);
        public abstract void FinishChanged(GanttControlTask task, int id);
        public abstract void CalculateBaseline(GanttControlTask task, int id);
        protected internal virtual void CalcTaskType(GanttControlTask task) {
            // A node with children is always a summary task; a leaf becomes a milestone when its
            // scheduled start equals its scheduled finish, and a regular task otherwise, with
            // IsMilestone set only on the leaf path.
            if (task.Node.HasChildren)
                task.Type = GanttControlTaskType.SummaryTask;
            else {
                task.IsMilestone = task.ScheduledStartDate == task.ScheduledFinishDate;
                task.Type = task.IsMilestone ? GanttControlTaskType.Milestone : GanttControlTaskType.RegularTask;
            }
        }
        internal abstract bool ValidateFieldName(string fieldName);
    }
}
