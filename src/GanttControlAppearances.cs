/*
 * Extends the tree list appearance set with chart appearances: three task kinds and seven named
 * chart elements. Each is created with a null owner and parent and a name, once, together with the
 * collection.
 */
using DevExpress.Utils;
using DevExpress.XtraGantt.Utils;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraGantt {
	public static class GanttControlAppearanceName {
		/// <summary>
		/// Each constant equals its property's name, because nameof yields that text at compile
		/// time, so renaming a property changes the string. The three task kinds have no constant
		/// here and pass nameof directly.
		/// </summary>
		public const string ChartWorkTime = nameof(GanttControlAppearanceCollection.ChartWorkTime), ChartNonWorkTime = nameof(GanttControlAppearanceCollection.ChartNonWorkTime),
			ChartTimescaleRuler = nameof(GanttControlAppearanceCollection.ChartTimescaleRuler), ChartHorzLine = nameof(GanttControlAppearanceCollection.ChartHorzLine),
			ChartVertLine = nameof(GanttControlAppearanceCollection.ChartVertLine), Splitter = nameof(GanttControlAppearanceCollection.Splitter), Dependency = nameof(GanttControlAppearanceCollection.Dependency);
	}
	public class GanttControlAppearanceCollection : TreeListAppearanceCollection {
		public GanttControlAppearanceCollection(GanttControl gantt) : base(gantt) { }
		/// <summary>
		/// These properties are getter-only with initializers, so each appearance object is created
		/// once per collection and never replaced.
		/// </summary>
		public GanttChartTaskAppearance Task { get; } = new GanttChartTaskAppearance(null, null, nameof(Task));
		public GanttChartTaskAppearance SummaryTask { get; } = new GanttChartTaskAppearance(null, null, nameof(SummaryTask));
		public GanttChartTaskAppearance Milestone { get; } = new GanttChartTaskAppearance(null, null, nameof(Milestone));
		/// <summary>
		/// The name passed here is the matching constant above, which keeps the object's name equal
		/// to this property's name.
		/// </summary>
		public AppearanceObject ChartWorkTime { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.ChartWorkTime);
		public AppearanceObject ChartNonWorkTime { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.ChartNonWorkTime);
		public AppearanceObject ChartTimescaleRuler { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.ChartTimescaleRuler);
		public AppearanceObject ChartHorzLine { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.ChartHorzLine);
		public AppearanceObject ChartVertLine { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.ChartVertLine);
		public AppearanceObject Splitter { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.Splitter);
		public AppearanceObject Dependency { get; } = new AppearanceObject(null, null, GanttControlAppearanceName.Dependency);
	}
}
