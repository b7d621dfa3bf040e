/*
 * Holds a link from a predecessor node to a successor node, with its dependency type, lag,
 * visibility and the visible row indexes of both ends. Both endpoints are set in the constructor
 * and can be reassigned only from inside the assembly. All other values are freely settable.
 */
using System;
using DevExpress.Data.Tree;
using DevExpress.XtraGantt.Internal;

namespace DevExpress.XtraGantt.Scheduling {
	public class GanttControlDependency {
		GanttControlNode predecessor, successor;
		public GanttControlDependency(GanttControlNode predecessor, GanttControlNode successor) {
			this.predecessor = predecessor;
			this.successor = successor;
		}
		public GanttControlNode Predecessor {
			get { return predecessor; }
			internal set { predecessor = value; }
		}
		public GanttControlNode Successor {
			get { return successor; }
			internal set { successor = value; }
		}
		public bool Visible { get; set; }
		public int PredecessorVisibleIndex { get; set; }
		public int SuccessorVisibleIndex { get; set; }
		public DependencyType Type { get; set; }
		public TimeSpan Lag { get; set; }
	}
}
