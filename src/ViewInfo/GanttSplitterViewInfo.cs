/*
 * Holds the splitter strip bounds that GanttControlViewInfo sets during layout, and reads the
 * splitter appearance from the owner at each access.
 */
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraGantt.ViewInfo {
	public class GanttSplitterViewInfo {
		public const int SplitterPadding = 20;
		readonly GanttControlViewInfo viewInfo;
		public GanttSplitterViewInfo(GanttControlViewInfo viewInfo) {
			this.viewInfo = viewInfo;
		}
		public Rectangle Bounds { get; internal set; }
		public AppearanceObject PaintAppearance { get { return viewInfo.PaintAppearance.Splitter; } }
	}
}
