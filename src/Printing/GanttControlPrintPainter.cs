/*
 * Paints the Gantt control for printing. The chart part uses the print chart painter. Row focus,
 * the row indicator and cell focus are overridden to draw nothing, so printed pages carry no focus
 * marks or indicator glyphs.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Painter;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraGantt.Printing {
    public class GanttControlPrintPainter : GanttControlPainter {
        protected override GanttChartPainter CreateChartPainter() {
            return new GanttChartPrintPainter();
        }
        protected override void DrawRowFocus(RowInfo ri) {

        }       
        protected override void DrawIndicator(GraphicsCache cache, IndicatorInfo indicator, TreeListNode node, bool topMost, bool isNode) {
            
        }
        protected override void DrawCellFocus(DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e) {
            
        }
    }
}
