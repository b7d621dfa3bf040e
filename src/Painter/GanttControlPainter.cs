/*
 * Paints the Gantt control on top of the tree-list painter. The base class draws the tree part,
 * then the chart area and the splitter are drawn through two helper painters, which are created
 * once in the constructor by virtual factory methods. The view info passed in must be a
 * GanttControlViewInfo, because both the draw entry point and the ViewInfo property cast to it.
 * With the Skin look-and-feel style it supplies Gantt element painters. It also draws an extra
 * scroll column after the regular columns when the view info holds one.
 */
using DevExpress.Internal;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Utils;
using DevExpress.XtraTreeList.ViewInfo;
using System.ComponentModel;
namespace DevExpress.XtraGantt.Painter
{
    public class GanttControlPainter : TreeListPainter
    {
        private GanttSplitterPainter splitterPainterCore;
        private GanttChartPainter chartPainter;
        public GanttControlPainter()
        {
            // These factory calls are virtual and run inside the constructor, so an override
            // executes before a derived class's own constructor body and cannot rely on fields
            // that body sets.
            splitterPainterCore = CreateSplitterPainter();
            chartPainter = CreateChartPainter();
        }
        /// <summary>
        /// Sealed so every base drawing call is routed into the typed overload; the cast throws
        /// InvalidCastException for any view info that is not a GanttControlViewInfo.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void DoDrawCore(TreeListViewInfo viewInfo, GraphicsCache cache)
        {
            DoDrawCore((GanttControlViewInfo)viewInfo, cache);
        }
        protected internal virtual void DoDrawCore(GanttControlViewInfo viewInfo, GraphicsCache cache)
        {
            // The order sets what paints over what: tree first, then chart, then splitter, so the
            // splitter ends up on top where areas overlap.
            base.DoDrawCore(viewInfo, cache);
            DrawChart(viewInfo.ChartViewInfo, cache);
            DrawSplitter(viewInfo.SplitterViewInfo, cache);
        }
        protected virtual GanttChartPainter CreateChartPainter()
        {
            return new GanttChartPainter();
        }
        protected virtual GanttSplitterPainter CreateSplitterPainter()
        {
            return new GanttSplitterPainter();
        }
        protected internal GanttChartPainter ChartPainter { get { return chartPainter; } }
        protected GanttSplitterPainter SplitterPainter { get { return splitterPainterCore; } }
        protected virtual void DrawChart(GanttChartViewInfo viewInfo, GraphicsCache cache)
        {
            ChartPainter.Draw(cache, viewInfo);
        }
        protected virtual void DrawSplitter(GanttSplitterViewInfo viewInfo, GraphicsCache cache)
        {
            SplitterPainter.Draw(cache, viewInfo);
        }
        protected override ExpandAnimator CreateExpandAnimator()
        {
            return new GanttExpandAnimator();
        }
        protected internal ExpandAnimator GetExpandAnimator() { return ExpandAnimator; }
        public override void Dispose()
        {
            // The painters are cleared after base disposal, so ChartPainter and SplitterPainter
            // return null afterwards and no draw call may follow Dispose.
            base.Dispose();
            chartPainter = null;
            splitterPainterCore = null;
        }
        protected override ElementPainters CreateElementPainters(PaintLink paintLink)
        {
            var style = paintLink.LookAndFeel.ActiveStyle;
            // Only the Skin style gets Gantt-specific element painters; every other style keeps
            // the tree-list painters.
            if(style == ActiveLookAndFeelStyle.Skin)
            {
                return new GanttSkinElementPainters(paintLink);
            }
            return base.CreateElementPainters(paintLink);
        }
        protected GanttControlViewInfo ViewInfo {
            get{
                return (GanttControlViewInfo)base.ViewInfo;
            }
        }
        protected override void DrawColumns()
        {
            base.DrawColumns();
            // ScrollColumnInfo is optional and is drawn only when present, after all base columns.
            if(ViewInfo.ScrollColumnInfo != null)
            {
                DrawColumn(Cache, ViewInfo.ScrollColumnInfo);
            }
        }
    }
}
