/*
 * Contract for drawing the chart while an expand animation runs.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.ViewInfo;

namespace DevExpress.XtraGantt.Internal {
	interface IGanttExpandAnimation {
		void DrawChart(GraphicsCache cache, GanttControlViewInfo viewInfo);
	}
}
