/*
 * Paints the Gantt chart area for printing. Each timescale column is drawn by raising the
 * control's CustomDrawTimescaleColumn event with a default-draw action that paints the column
 * background and then its header, so handlers can take part in how columns look. The focused-row
 * highlight is not drawn. A separate header routine fills the header with one color sampled from
 * the header skin image and adds grid lines and the caption. The dependency, task and event-args
 * factory overrides hand back what the base painter creates.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using DevExpress.XtraGantt.Painter;
using DevExpress.XtraGantt.ViewInfo;
using System.Drawing;

namespace DevExpress.XtraGantt.Printing {
    public class GanttChartPrintPainter : GanttChartPainter {
        protected override void DrawColumn(GraphicsCache cache, GanttChartViewInfo viewInfo, Internal.GanttTimescaleColumn column, Rectangle clipRect) {
             // The background must be painted before the header so the header lands on top of it
             // and is not covered.
             System.Action action = 
                () => {
                    DrawColumnBackground(cache, viewInfo, column);
                    DrawColumnHeader(cache, viewInfo, column);
                };
             // The args carry the default action. DefaultDraw is called on them only after the
             // event has been raised, so handlers see the args first.
             CustomDrawTimescaleColumnEventArgs e = new CustomDrawTimescaleColumnEventArgs(cache, viewInfo, column, action);
             viewInfo.GanttViewInfo.GanttControl.RaiseCustomDrawTimescaleColumn(e);
             e.DefaultDraw();
        }
        protected internal override void DrawColumnHeader(GraphicsCache cache, GanttChartViewInfo viewInfo, Internal.GanttTimescaleColumn column) {
            base.DrawColumnHeader(cache, viewInfo, column);
        }
        void DrawPrintColumnHeader(GraphicsCache cache, GanttChartViewInfo viewInfo, Internal.GanttTimescaleColumn column) {
            // y is the top of the area being repainted: the extra dirty rectangle's Y when one is
            // set, otherwise the top of the maximum clip bounds. When y lies below the header's
            // bottom edge, the header is outside that area and nothing is drawn.
            int y = viewInfo.GanttViewInfo.ExtraDirtyRect != Rectangle.Empty ? viewInfo.GanttViewInfo.ExtraDirtyRect.Y : this.GetClipMaximumBounds(cache, viewInfo).Y;
            if (y > column.VisibleHeaderBounds.Bottom)
                return;          
            DevExpress.Skins.SkinElementInfo info = new DevExpress.Skins.SkinElementInfo(viewInfo.GetHeaderSkinElement(), column.VisibleHeaderBounds);
            Image img = info.Element.Image.Image;
            if (img != null) {
                // One color is read from the center of the skin image and used as a solid fill, so
                // the image is not stretched over the header. For example, an 80x24 image is
                // sampled at pixel (40, 12).
                Color headerColor = ((Bitmap)img).GetPixel(img.Width / 2, img.Height / 2);
                cache.FillRectangle(cache.GetSolidBrush(headerColor), column.VisibleHeaderBounds);
                GanttControlViewInfo ganttViewInfo = viewInfo.GanttViewInfo;
                // Lines are one pixel wide, scaled for DPI. Example: a header at X=100, Y=0 that
                // is 80 wide and 24 high, with lineWidth 1, gets a vertical line at (179, 0, 1,
                // 24) and a horizontal line at (100, 23, 80, 1).
                int lineWidth = ganttViewInfo.ScaleIntegerInternal(1);
                Rectangle verticalLineR = new Rectangle(column.VisibleHeaderBounds.Right - lineWidth, column.VisibleHeaderBounds.Y, lineWidth, column.VisibleHeaderBounds.Height);
                Color vLineColor = ganttViewInfo.PaintAppearance.ChartVertLine.GetBackColor();
                cache.FillRectangle(vLineColor, verticalLineR);
                Color hLineColor = ganttViewInfo.PaintAppearance.ChartHorzLine.GetBackColor();
                Rectangle horizontalLineR = new Rectangle(column.VisibleHeaderBounds.X,  column.VisibleHeaderBounds.Bottom - lineWidth,  column.VisibleHeaderBounds.Width, lineWidth);
                cache.FillRectangle(hLineColor, horizontalLineR);
            }
            // The caption is drawn even when the skin element has no image. In that case only the
            // fill and the grid lines are skipped.
            viewInfo.GanttViewInfo.PaintAppearance.ChartTimescaleRuler.DrawString(cache, column.Text, Rectangle.Round(column.TextBounds));          
        }
        /// <summary>
        /// Because this draws nothing, the focused row has no highlight on the printed chart.
        /// </summary>
        protected internal override void DrawFocusedRow(GraphicsCache cache, GanttChartViewInfo viewInfo) {
          
        }
        protected override GanttDependencyPainter CreateDependencyPainter() {
            return base.CreateDependencyPainter();
        }
        protected override CustomDrawTaskDependencyEventArgs CreateCustomDrawDependencyArgs(GraphicsCache cache, GanttChartViewInfo viewInfo, GanttTaskDependencyInfo dependency) {
            return base.CreateCustomDrawDependencyArgs(cache, viewInfo, dependency);
        }
        protected override CustomDrawTaskEventArgs CreateCustomDrawTaskEventArgs(GraphicsCache cache, GanttChartViewInfo viewInfo, Chart.Item.Task.GanttChartTaskInfo taskInfo, System.Action defaultDraw) {
            return base.CreateCustomDrawTaskEventArgs(cache, viewInfo, taskInfo, defaultDraw);
        }
        protected override Chart.Item.Task.GanttChartTaskPainter CreateTaskPainter() {
            return base.CreateTaskPainter();
        }
    }
}
