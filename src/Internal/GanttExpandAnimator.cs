/*
 * An expand animator that exposes an internally set flag for running animation and can draw a view
 * info's chart content with the control's chart painter.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList.Painter;

namespace DevExpress.XtraGantt.Internal {
	public class GanttExpandAnimator : ExpandAnimator, IGanttExpandAnimation {
		public bool InAnimation { get; internal set; }
		public void DrawChart(GraphicsCache cache, GanttControlViewInfo viewInfo) {
			viewInfo.GanttControl.Painter.ChartPainter.DrawChartContent(cache, viewInfo.ChartViewInfo);
		}
	}
}
