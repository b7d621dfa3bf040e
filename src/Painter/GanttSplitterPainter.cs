/*
 * Fills the splitter's bounds with the border brush from its paint appearance; subclasses can
 * override DrawCore to draw it differently.
 */
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGantt.Painter {
    public class GanttSplitterPainter {
        public void Draw(GraphicsCache cache, GanttSplitterViewInfo viewInfo) {
            this.DrawCore(cache, viewInfo);
        }
		protected virtual void DrawCore(GraphicsCache cache, GanttSplitterViewInfo viewInfo) {
			cache.FillRectangle(viewInfo.PaintAppearance.GetBorderBrush(cache), viewInfo.Bounds);
		}
	}
}
