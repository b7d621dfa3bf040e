/*
 * Lays out the chart for printing rather than for the screen. The timescale is measured by a print
 * ruler calculator and the items are built by a print items creator. There is no scroll indent,
 * and the top row index is 0 whatever the control is scrolled to. Zoom is read from the live
 * control's chart view info, and the minimum row height is measured with temporary graphics.
 */
using System.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraGantt.Chart.Item;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Printing;
using DevExpress.XtraGantt.ViewInfo;

namespace DevExpress.XtraGantt.Printing {
    public class GanttChartPrintViewInfo : GanttChartViewInfo {
        public GanttChartPrintViewInfo(GanttControlViewInfo viewInfo)
            : base(viewInfo) {
        }
        protected override TimescaleRulerCalculator CreateRulerCalculator() {
            return new PrintTimescaleRulerCalculator(this);
        }
        protected override int GetScrollIndent() {
            return 0;
        }
        /// <summary>
        /// The setter ignores any value, so the printed chart always uses the zoom of the on-screen
        /// chart.
        /// </summary>
        public override double ZoomFactor {
            get {
                return GanttViewInfo.GanttControl.ViewInfo.ChartViewInfo.ZoomFactor;
            }
            set {
            }
        }
        protected internal override int GetControlTopRowIndex() {
            return 0;
        }
        protected override GanttChartItemsInfoCreator SetItemsInfoCreatorCore() {
            return new GanttChartPrintItemsInfoCreator(this);
        }
        protected internal override int GetChartRowMinHeight() {
            // Graphics and paint are swapped in for measuring and restored in finally in reverse
            // order. This leaves the shared GInfo as it was, even if measuring throws.
            GanttViewInfo.GInfo.AddGraphics(null, GanttControl.ScaleDPI);
            XPaint currentPaint = GanttViewInfo.GInfo.Cache.Paint;
            GanttViewInfo.GInfo.Cache.Paint = new XPaint();
            try {
                int rowPadding = ElementsLookAndFeel.GetRowPadding().Height;
                Size minTaskBounds = ElementsLookAndFeel.GetTaskElementMinSize(GanttViewInfo.GInfo.Cache, GanttChartItemType.Task);
                // Example: a minimum task height of 16 plus a row padding of 4 gives a minimum row
                // height of 20.
                return minTaskBounds.Height + rowPadding;
            }
            finally {
                GanttViewInfo.GInfo.Cache.Paint = currentPaint;
                GanttViewInfo.GInfo.ReleaseGraphics();
            }
        }
    }
}
