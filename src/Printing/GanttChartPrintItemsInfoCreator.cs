/*
 * Builds the chart items for a printed Gantt chart. Each override creates the task, milestone or
 * summary-task info for a GanttControlTask and copies onto it the matching appearance from the
 * control's AppearancePrint, so printed bars take their look from the print appearances.
 */
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraGantt.Chart.Item.Task;

namespace DevExpress.XtraGantt.Printing {
    public class GanttChartPrintItemsInfoCreator : GanttChartItemsInfoCreator {
        public GanttChartPrintItemsInfoCreator(GanttChartViewInfo vi) : base(vi) {
        }
        protected override GanttChartTaskInfo CreateTaskInfo(GanttControlTask task) {
            GanttChartTaskInfo item = new GanttChartTaskInfo(task);
            item.Appearance.Assign(this.control.AppearancePrint.Task);
            return item;
        }
        protected override GanttChartMilestoneInfo CreateMilestoneInfo(GanttControlTask task) {
            GanttChartMilestoneInfo item = new GanttChartMilestoneInfo(task);
            item.Appearance.Assign(this.control.AppearancePrint.Milestone);
            return item;
        }
        /// <summary>
        /// The result is a GanttChartSummaryTaskInfo returned through the GanttChartTaskInfo type,
        /// and it takes the SummaryTask print appearance rather than the Task one.
        /// </summary>
        protected override GanttChartTaskInfo CreateSummaryTaskInfo(GanttControlTask task) {
            GanttChartSummaryTaskInfo item = new GanttChartSummaryTaskInfo(task);
            item.Appearance.Assign(this.control.AppearancePrint.SummaryTask);
            return item;
        }
    }
}
