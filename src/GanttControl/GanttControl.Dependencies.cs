/*
 * Holds every task dependency the control has built, which loading, data-source sync and layout
 * code all share.
 */
namespace DevExpress.XtraGantt {
	using System.Collections.Generic;
	using DevExpress.XtraGantt.Scheduling;
	using DevExpress.XtraTreeList.Nodes;
	public partial class GanttControl {
		List<GanttControlDependency> dependencies = new List<GanttControlDependency>();
		protected internal List<GanttControlDependency> Dependencies { get { return dependencies; } }
	}
}
