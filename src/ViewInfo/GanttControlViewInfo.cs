/*
 * Extends the tree list view info so the control is split into a tree area, a splitter strip and a
 * chart area. CalcViewInfoCore reads the chart's minimum row height, then lets the base lay out
 * the tree with that height. It then derives the tree, chart and splitter rectangles, and finally
 * computes the chart. The column panel is as tall as the taller of the tree header and the stacked
 * timescale rulers, so both sides share one header band. Hit testing checks the splitter, then the
 * chart, then the tree.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraGantt.ViewInfo {
	/// <summary>
	/// Client is the tree area and ChartRect the chart area, as computed in CalcViewInfoCore.
	/// </summary>
	public class GanttViewRects {
		public Rectangle Client, ChartRect;
	}
	public class GanttControlViewInfo : TreeListViewInfo {
		int chartRowMinHeight;
		public GanttControlViewInfo(GanttControl gantt) : base(gantt) {
			ChartViewInfo = CreateChartViewInfo();
			SplitterViewInfo = new GanttSplitterViewInfo(this);
		}
		public GanttControl GanttControl { get { return (GanttControl)TreeList; } }
		public GanttChartViewInfo ChartViewInfo { get; }
		public GanttSplitterViewInfo SplitterViewInfo { get; }
		public GanttViewRects GanttViewRects { get; } = new GanttViewRects();
		public Rectangle ExtraDirtyRect { get; set; }
		public new GanttControlAppearanceCollection PaintAppearance { get { return (GanttControlAppearanceCollection)base.PaintAppearance; } }
		protected override TreeListAppearanceCollection CreatePaintAppearance() {
			return new GanttControlAppearanceCollection(GanttControl);
		}
		protected virtual GanttChartViewInfo CreateChartViewInfo() {
			return new GanttChartViewInfo(this);
		}
		protected override int CalcColumnPanelHeight(GraphicsCache cache) {
			return Math.Max(base.CalcColumnPanelHeight(cache), ChartViewInfo.RulerCalculator.CalcRulersHeight(cache));
		}
		protected override int CalcNodeHeight(RowInfo ri) {
			return Math.Max(base.CalcNodeHeight(ri), chartRowMinHeight);
		}
		protected override void CalcViewInfoCore(GraphicsCache cache) {
			// This must be set before base.CalcViewInfoCore, because CalcNodeHeight reads it while
			// rows are laid out.
			chartRowMinHeight = ChartViewInfo.GetChartRowMinHeight();
			base.CalcViewInfoCore(cache);
			Rectangle scrollRect = Rectangle.FromLTRB(Bounds.X, Bounds.Y, Bounds.Right, ClientRect.Bottom);
			Rectangle tree = GanttViewRects.Client = CalcTreeListRect(scrollRect);
			Rectangle chart = GanttViewRects.ChartRect = CalcChartRect(scrollRect, tree);
			// The splitter is the gap between the two panels. The min/max form works in both
			// directions: left-to-right it runs from tree.Right to chart.X, and right-to-left from
			// chart.Right to tree.X. It is empty when either panel has no width.
			SplitterViewInfo.Bounds = tree.Width > 0 && chart.Width > 0 ? Rectangle.FromLTRB(Math.Min(tree.Right, chart.Right), scrollRect.Y, Math.Max(tree.X, chart.X), scrollRect.Bottom) : Rectangle.Empty;
			CalcChartViewInfo();
		}
		protected virtual Rectangle CalcTreeListRect(Rectangle scrollRect) {
			// In Chart-only mode the tree becomes a zero-width strip at the leading edge.
			if(GanttControl.OptionsSplitter.PanelVisibility == GanttPanelVisibility.Chart)
				return new Rectangle(IsRightToLeft ? scrollRect.Right : scrollRect.X, scrollRect.Y, 0, scrollRect.Height);
			return ClientRect;
		}
		protected virtual Rectangle CalcChartRect(Rectangle scrollRect, Rectangle treeListRect) {
			if(GanttControl.OptionsSplitter.PanelVisibility == GanttPanelVisibility.Tree)
				return Rectangle.Empty;
			// Splitter space is reserved only next to a visible tree, and the chart edges are
			// clamped to scrollRect. For example, a scroll area 0..1000 with the tree ending at
			// 400 and thickness 5 gives a chart of 405..1000.
			int splitter = treeListRect.Width > 0 ? GanttControl.OptionsSplitter.SplitterThickness : 0;
			if(IsRightToLeft)
				return Rectangle.FromLTRB(scrollRect.X, scrollRect.Y, Math.Max(scrollRect.X, treeListRect.X - splitter), scrollRect.Bottom);
			return Rectangle.FromLTRB(Math.Min(scrollRect.Right, treeListRect.Right + splitter), scrollRect.Y, scrollRect.Right, scrollRect.Bottom);
		}
		/// <summary>
		/// The range is captured before recalculation, so UpdateRangeClientWholeRange runs only
		/// when the recalculation moved the start or finish.
		/// </summary>
		protected virtual void CalcChartViewInfo() {
			DateTime start = ChartViewInfo.StartDate, finish = ChartViewInfo.FinishDate;
			ChartViewInfo.CalcViewInfo(GanttViewRects.ChartRect, GInfo.Cache);
			GanttControl.UpdateChartHScroll();
			if(start != ChartViewInfo.StartDate || finish != ChartViewInfo.FinishDate)
				GanttControl.UpdateRangeClientWholeRange();
		}
		public void UpdateChart() {
			// The chart is skipped when it has no area, as in Tree-only mode.
			if(GanttViewRects.ChartRect.IsEmpty)
				return;
			// A graphics context is taken for the calculation and released in finally, even if the
			// calculation throws.
			GInfo.AddGraphics(null, GanttControl.ScaleDPI);
			try {
				CalcChartViewInfo();
			}
			finally {
				GInfo.ReleaseGraphics();
			}
			GanttControl.InvalidateChart();
		}
		public void ScrollChartHorizontal(int delta) {
			// No clamp is applied here. UpdateChart recalculates, and CalcViewInfo pulls an
			// overscrolled offset back into range.
			ChartViewInfo.SetContentOffsetInternal(ChartViewInfo.ContentOffset + delta);
			UpdateChart();
		}
		public new GanttControlHitInfo CalcHitInfo(Point pt) {
			GanttControlHitInfo hitInfo = new GanttControlHitInfo();
			// A point outside all three areas returns a hit info with no part set.
			if(SplitterViewInfo.Bounds.Contains(pt))
				hitInfo.SplitterHitTest = new GanttSplitterHitTest();
			else if(ChartViewInfo.ContentBounds.Contains(pt))
				hitInfo.ChartHitTest = ChartViewInfo.CalcHitTest(pt);
			else if(GanttViewRects.Client.Contains(pt))
				hitInfo.TreeListHitTest = base.CalcHitInfo(pt);
			return hitInfo;
		}
	}
}
