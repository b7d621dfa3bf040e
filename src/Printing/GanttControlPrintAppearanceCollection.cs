using DevExpress.XtraGantt.Utils;
using DevExpress.XtraTreeList.Printing;

namespace DevExpress.XtraGantt {
	public class GanttControlPrintAppearanceCollection : TreeListPrintAppearanceCollection {
		public GanttControlPrintAppearanceCollection(GanttControl gantt) : base(gantt) { }
		/// <summary>
		/// Print-only appearances, copied into chart items by the print items creator; they are
		/// created without an owner.
		/// </summary>
		public GanttChartTaskAppearance Task { get; } = new GanttChartTaskAppearance(null, null, "Task");
		public GanttChartTaskAppearance SummaryTask { get; } = new GanttChartTaskAppearance(null, null, "SummaryTask");
		public GanttChartTaskAppearance Milestone { get; } = new GanttChartTaskAppearance(null, null, "Milestone");
	}
}
