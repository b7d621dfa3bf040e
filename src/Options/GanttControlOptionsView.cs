/*
 * Adds three chart settings to the tree list view options: baselines, where dependency lines are
 * drawn relative to tasks, and where interaction tooltips appear. Each setter stores the value
 * first and returns early when it is unchanged. Otherwise it reports the property name with the
 * old and new values through OnChanged.
 */
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraGantt.Options {
	public class GanttControlOptionsView : TreeListOptionsView {
		bool showBaselines;
		/// <summary>
		/// With the default UnderTasks, GanttChartViewInfo.CalcHitTest tests task shapes before
		/// dependency lines.
		/// </summary>
		GanttDependencyDisplayMode dependencyDisplayMode = GanttDependencyDisplayMode.UnderTasks;
		InteractionTooltipLocation interactionTooltipLocation = InteractionTooltipLocation.Default;
		public GanttControlOptionsView(GanttControl gantt) : base(gantt) {
		}
		[XtraSerializableProperty, DefaultValue(false)]
		public bool ShowBaselines {
			get { return showBaselines; }
			set {
				// The old value is read before the field is overwritten. Storing an equal value
				// changes nothing, and the early return then skips the notification.
				bool oldValue = ShowBaselines;
				showBaselines = value;
				if(value == oldValue) return;
				OnChanged("ShowBaselines", oldValue, ShowBaselines);
			}
		}
		[XtraSerializableProperty, DefaultValue(GanttDependencyDisplayMode.UnderTasks)]
		public GanttDependencyDisplayMode DependencyDisplayMode {
			get { return dependencyDisplayMode; }
			set {
				GanttDependencyDisplayMode oldValue = DependencyDisplayMode;
				dependencyDisplayMode = value;
				if(value == oldValue) return;
				OnChanged("DependencyDisplayMode", oldValue, DependencyDisplayMode);
			}
		}
		[XtraSerializableProperty, DefaultValue(InteractionTooltipLocation.Default)]
		public InteractionTooltipLocation InteractionTooltipLocation {
			get { return interactionTooltipLocation; }
			set {
				InteractionTooltipLocation oldValue = InteractionTooltipLocation;
				interactionTooltipLocation = value;
				if(value == oldValue) return;
				OnChanged("InteractionTooltipLocation", oldValue, InteractionTooltipLocation);
			}
		}
	}
}
