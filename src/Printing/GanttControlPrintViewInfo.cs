/*
 * Computes the layout of a Gantt control for printing. The caller sets ContentWidth and
 * ContentHeight and then calls CalcViewInfo with a Graphics. That call swaps in an
 * XGanttPrintPaint, runs the core calculation and restores the previous paint afterwards. During
 * the calculation the window and chart rectangles are stretched to the content size, and the tree
 * width comes from the splitter settings. Rows are built from every node that NodesIterator.All
 * yields, and their heights add up in TotalTreeBounds.
 */
using DevExpress.Utils;
using DevExpress.Utils.Paint;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Printing;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo.Internal;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraGantt.Printing
{
    public class GanttControlPrintViewInfo : GanttControlViewInfo
    {
        /// <summary>
        /// Starts with the row area's width and a height equal to the space above the first row,
        /// then grows by each row's height. For example, a first row at Y=20 followed by three
        /// 18-pixel rows ends at a height of 74.
        /// </summary>
        internal Rectangle TotalTreeBounds;

        public GanttControlPrintViewInfo(GanttControl owner) : base(owner)
        {
        }

        protected override int RootLevel => 1;

        /// <summary>
        /// No row button bounds are produced at any level.
        /// </summary>
        protected override Rectangle GetRowButtonBounds(int level, Rectangle indentBounds) => Rectangle.Empty;

        protected override void CombinePaintAppearance()
        {
            AppearanceDefaultInfo[] appDefault = ElementPainters.GetAppearanceDefault();
            // When print styles are off, only the screen Appearance is combined with the defaults.
            if (GanttControl.OptionsPrint.UsePrintStyles)
            {
                PaintAppearance.Combine(GanttControl.AppearancePrint, appDefault);
                // If the defaults are null, only the combine above runs and the line and empty
                // appearances get no extra step.
                if (appDefault != null)
                {
                    string name = PaintAppearance.HorzLine.Name;
                    // Horizontal and vertical lines both take AppearancePrint.Lines, each backed
                    // by the default found under its own appearance name.
                    AppearanceHelper.Combine(PaintAppearance.HorzLine, new AppearanceObject[] { GanttControl.AppearancePrint.Lines },
                                             GetDefaultAppearanceByName(appDefault, name), true);

                    name = PaintAppearance.VertLine.Name;
                    AppearanceHelper.Combine(PaintAppearance.VertLine, new AppearanceObject[] { GanttControl.AppearancePrint.Lines },
                                             GetDefaultAppearanceByName(appDefault, name), true);

                    name = PaintAppearance.Empty.Name;
                    AppearanceHelper.Combine(PaintAppearance.Empty, new AppearanceObject[] { PaintAppearance.Empty },
                                             GetDefaultAppearanceByName(appDefault, name), true);
                    return;
                }
            }
            else
                PaintAppearance.Combine(GanttControl.Appearance, appDefault);
        }

        /// <summary>
        /// Linear search by name that returns null when no entry matches. The caller only calls it
        /// after checking that the array is not null.
        /// </summary>
        DevExpress.Utils.AppearanceDefault GetDefaultAppearanceByName(AppearanceDefaultInfo[] appDefault, string name)
        {
            for (int i = 0; i < appDefault.Length; i++)
            {
                if (appDefault[i].Name == name)
                    return appDefault[i].DefaultAppearance;
            }
            return null;
        }

        protected override TreeListAppearanceCollection CreatePaintAppearance() => new GanttControlAppearanceCollection(GanttControl);

        public int ContentWidth { get; set; }
        public int ContentHeight { get; set; }

        /// <summary>
        /// Stretches the chart so its right and bottom edges sit at the content size. For example,
        /// X=300 and ContentWidth=1200 give a width of 900.
        /// </summary>
        protected override Rectangle CalcChartRect(Rectangle scrollRect, Rectangle treeListRect)
        {
            Rectangle baseRect = base.CalcChartRect(scrollRect, treeListRect);
            baseRect.Width = ContentWidth - baseRect.X;
            baseRect.Height = ContentHeight - baseRect.Y;
            return baseRect;
        }

        /// <summary>
        /// A tree-only panel keeps the whole scroll rectangle, a chart-only panel gets a tree width
        /// of 0, and otherwise the width is SplitterPosition. In right-to-left layout the tree is
        /// anchored to the right edge: Right=1000 and a splitter of 250 give X=750.
        /// </summary>
        protected override Rectangle CalcTreeListRect(Rectangle scrollRect)
        {
            var rect = scrollRect;
            var panelVisibility = GanttControl.OptionsSplitter.PanelVisibility;
            if (panelVisibility == GanttPanelVisibility.Tree)
                return rect;

            int splitterPosition = panelVisibility == GanttPanelVisibility.Chart ? 0 : GanttControl.SplitterPosition;
            if (IsRightToLeft)
                rect.X = rect.Right - splitterPosition;

            rect.Width = splitterPosition;
            return rect;
        }

        /// <summary>
        /// Animated items are always off for printing, and any value that is assigned is ignored.
        /// </summary>
        protected override bool PaintAnimatedItems { get { return false; } set { } }

        protected override GanttChartViewInfo CreateChartViewInfo() => new GanttChartPrintViewInfo(this);

        /// <summary>
        /// Uses the same stretching to ContentWidth and ContentHeight as the chart rectangle.
        /// </summary>
        protected override Rectangle CalcWindowRect(Rectangle clientRect)
        {
            Rectangle baseRect = base.CalcWindowRect(clientRect);
            baseRect.Width = ContentWidth - baseRect.X;
            baseRect.Height = ContentHeight - baseRect.Y;
            return baseRect;
        }

        /// <summary>
        /// Alternates by visible index, so index 0 is Even and index 1 is Odd. The auto-filter row
        /// gets both flags.
        /// </summary>
        protected override DevExpress.XtraTreeList.ViewInfo.TreeNodeCellState CalcRowState(DevExpress.XtraTreeList.ViewInfo.RowInfo ri)
        {
            if (!IsAutoFilterRow(ri))
                return (ri.VisibleIndex % 2 == 0) ? DevExpress.XtraTreeList.ViewInfo.TreeNodeCellState.Even : DevExpress.XtraTreeList.ViewInfo.TreeNodeCellState.Odd;
            return DevExpress.XtraTreeList.ViewInfo.TreeNodeCellState.Even | DevExpress.XtraTreeList.ViewInfo.TreeNodeCellState.Odd;
        }

        protected override Rectangle CalcRowsInfo(Rectangle bounds)
        {
            TotalTreeBounds = new Rectangle(0, 0, bounds.Width, bounds.Y);
            int visibleIndex = 0;
            IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> nodes = GanttControl.NodesIterator.All;
            DevExpress.XtraTreeList.ViewInfo.RowInfo prevRowInfo = null;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                int level = CalcRowLevel(node);
                // Footers are computed before each row and use the previous row and the new level.
                bounds = CalcRowFootersInfo(prevRowInfo, level, bounds);
                DevExpress.XtraTreeList.ViewInfo.RowInfo row = CreateRowInfo(node);

                RowsInfo.Add(row);
                row.VisibleIndex = visibleIndex;
                ((RowInfoBase)row).Level = level;
                UpdateRowCondition(row);
                // The row height is the node height multiplied by RowLineCount. For example, 18 ×
                // 2 = 36.
                bounds.Height = CalcNodeHeight(row) * RowLineCount;
                bounds = CalcRowInfo(row, bounds);
                UpdateRowHorzLines(prevRowInfo, row);
                prevRowInfo = row;
                visibleIndex++;
                TotalTreeBounds.Height += bounds.Height;
            }
            // Passing null closes the horizontal lines of the last row.
            UpdateRowHorzLines(prevRowInfo, null);
            RemoveInvisibleAnimatedItems();
            CalcRowsIndentItems();
            return bounds;
        }

        /// <summary>
        /// Registers the graphics at the control's DPI scale. The finally block restores the paint
        /// and releases the graphics even if the calculation throws.
        /// </summary>
        public void CalcViewInfo(Graphics g)
        {
            GInfo.AddGraphics(g, GanttControl.ScaleDPI);
            XPaint paint = GInfo.Cache.Paint;
            GInfo.Cache.Paint = new XGanttPrintPaint();
            try
            {
                CalcViewInfoCore(GInfo.Cache);
            }
            finally
            {
                GInfo.Cache.Paint = paint;
                GInfo.ReleaseGraphics();
            }
        }

        /// <summary>
        /// Lays out the chart inside ChartRect using the shared graphics cache.
        /// </summary>
        protected override void CalcChartViewInfo()
        {
            ChartViewInfo.CalcViewInfo(GanttViewRects.ChartRect, GInfo.Cache);
        }
    }
}
