/*
 * Classifies a task as regular, summary or milestone; RegularTask is the zero default.
 */
namespace DevExpress.XtraGantt.Scheduling {
    public enum GanttControlTaskType {
        RegularTask,
        SummaryTask,
        Milestone
    }
}
