namespace DevExpress.XtraGantt.Scheduling {
    public enum GanttControlTaskType {
        Task,
        SummaryTask,
        Milestone
    }
}
