/*
 * Paints the Gantt chart area in layers inside nested clip regions. Timescale columns (background
 * and header) come first. Then, unless an expand animation is running and draws the chart itself,
 * come row lines, the focused-row highlight, and dependencies and tasks in the order set by
 * DependencyDisplayMode. Interaction feedback is drawn last, on top. Each column, dependency and
 * task is drawn through a custom-draw event. The task and dependency painters come from virtual
 * factories called in the constructor, so subclasses can supply their own.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo.Internal;

namespace DevExpress.XtraGantt.Painter {
	public class GanttChartPainter {
		GanttChartTaskPainter taskPainterCore;
		GanttDependencyPainter dependencyPainter;
		public GanttChartPainter() {
			this.taskPainterCore = CreateTaskPainter();
			this.dependencyPainter = CreateDependencyPainter();
		}
		public void Draw(GraphicsCache cache, GanttChartViewInfo viewInfo) {
			Rectangle viewInfoBounds = viewInfo.GetClipBounds(cache, viewInfo.ContentBounds);
			// An empty visible area returns before any clip state is saved.
			if(viewInfoBounds.Width <= 0 || viewInfoBounds.Height <= 0)
				return;
			GraphicsClipState saveState = cache.ClipInfo.SaveAndSetClip(viewInfoBounds);
			try {
				this.DrawColumns(cache, viewInfo);
				// During an expand animation the animator draws the chart body instead; the
				// columns are already drawn.
				GanttExpandAnimator animator = viewInfo.GanttControl.Painter.GetExpandAnimator() as GanttExpandAnimator;
				if(animator != null && animator.InAnimation) {
					animator.DrawChart(cache, viewInfo.GanttViewInfo);
					return;
				}
				this.DrawChartContent(cache, viewInfo);
			}
			finally {
				cache.ClipInfo.RestoreClipRelease(saveState);
			}
		}
		void DrawInteraction(GraphicsCache cache, GanttChartViewInfo viewInfo) {
			viewInfo.GanttControl.Handler.ChartHandler.InteractionController.Draw(cache);
		}
		/// <summary>
		/// A skipNodeId of -1 draws everything. Any other value lets DrawTasks leave out tasks that
		/// descend from that node, but only under DirectX painting.
		/// </summary>
		protected internal virtual void DrawChartContent(GraphicsCache cache, GanttChartViewInfo viewInfo, int skipNodeId = -1) {
			Rectangle viewInfoBounds = viewInfo.GetClipBounds(cache, viewInfo.TimescaleContentBounds);
			GraphicsClipState saveState = cache.ClipInfo.SaveAndSetClip(viewInfoBounds);
			try {
				DrawRows(cache, viewInfo);
				DrawFocusedRow(cache, viewInfo);
				// With UnderTasks, dependency lines are drawn first so task bars cover them;
				// otherwise the lines are drawn over the tasks.
				if(viewInfo.GanttControl.OptionsView.DependencyDisplayMode == GanttDependencyDisplayMode.UnderTasks) {
					DrawDependencies(cache, viewInfo, skipNodeId);
					DrawTasks(cache, viewInfo, skipNodeId);
				}
				else {
					DrawTasks(cache, viewInfo, skipNodeId);
					DrawDependencies(cache, viewInfo, skipNodeId);
				}
				// Interaction feedback is drawn last, so it appears above tasks and dependencies.
				DrawInteraction(cache, viewInfo);
			}
			finally {
				cache.ClipInfo.RestoreClipRelease(saveState);
			}
		}
		protected internal void DrawDependencies(GraphicsCache cache, GanttChartViewInfo viewInfo, int skipNodeId = -1) {
			Rectangle viewInfoBounds = viewInfo.GetClipBounds(cache, viewInfo.TimescaleContentBounds);
			if(viewInfoBounds.Width <= 0 || viewInfoBounds.Height <= 0)
				return;
			int count = viewInfo.DependenciesInfo.Count;
			// One DPI context, using the horizontal scale factor, wraps drawing of all
			// dependencies.
			using(new PerMonitorDpiContext(viewInfo.GanttControl.ScaleDPI.ScaleFactorHorz)) {
				for(int i = 0; i < count; i++) {
					GanttTaskDependencyInfo dependency = viewInfo.DependenciesInfo[i];
					CustomDrawTaskDependencyEventArgs e = CreateCustomDrawDependencyArgs(cache, viewInfo, dependency);
					viewInfo.GanttControl.RaiseCustomDrawTaskDependency(e);
					// DefaultDraw is called for every dependency after the event is raised;
					// whether it draws anything is left to the event args.
					e.DefaultDraw();
				}
			}
		}
		protected virtual CustomDrawTaskDependencyEventArgs CreateCustomDrawDependencyArgs(GraphicsCache cache, GanttChartViewInfo viewInfo, GanttTaskDependencyInfo dependency) {
			return new CustomDrawTaskDependencyEventArgs(cache, viewInfo, dependency, DrawingContext.Regular);
		}
		public GanttChartTaskPainter TaskPainter {
			get { return taskPainterCore; }
		}
		protected virtual GanttChartTaskPainter CreateTaskPainter() {
			return new GanttChartTaskPainter();
		}
		public GanttDependencyPainter DependencyPainter {
			get { return dependencyPainter; }
		}
		protected virtual GanttDependencyPainter CreateDependencyPainter() {
			return new GanttDependencyPainter();
		}
		protected virtual Rectangle GetClipMaximumBounds(GraphicsCache cache, GanttChartViewInfo viewInfo) {
			return Rectangle.Intersect(cache.ClipInfo.MaximumBounds, viewInfo.ContentBounds);
		}
		/// <summary>
		/// When ExtraDirtyRect is set, the maximum bounds and the clip grow to its union with the
		/// content bounds while columns draw, then return to the plain bounds.
		/// </summary>
		protected internal virtual void DrawColumns(GraphicsCache cache, GanttChartViewInfo viewInfo) {
			var bounds = GetClipMaximumBounds(cache, viewInfo);
			Action drawContentCore = () => {
				viewInfo.Rulers.ForEachColumn(header => {
					DrawColumn(cache, viewInfo, header, bounds);
				});
			};
			Rectangle dirtyRect = viewInfo.GanttViewInfo.ExtraDirtyRect;
			if(dirtyRect != Rectangle.Empty) {
				Rectangle dirty = Rectangle.Union(bounds, dirtyRect);
				cache.ClipInfo.MaximumBounds = dirty;
				GraphicsClipState state = cache.ClipInfo.SaveAndSetClip(dirty);
				try {
					drawContentCore();
				}
				finally {
					cache.ClipInfo.RestoreClipRelease(state);
					cache.ClipInfo.MaximumBounds = bounds;
				}
			}
			else {
				drawContentCore();
			}
		}
		protected internal virtual void DrawRows(GraphicsCache cache, GanttChartViewInfo viewInfo) {
			Color lineColor = viewInfo.GanttViewInfo.PaintAppearance.ChartHorzLine.GetBackColor();
			if(lineColor == Color.Empty || !viewInfo.GanttControl.OptionsView.ShowHorzLines)
				return;
			RowsInfo rowsInfo = viewInfo.GanttViewInfo.RowsInfo;
			// A one-pixel line scaled for DPI, e.g. 2 at 200%.
			int scaledLineWidth = viewInfo.GanttViewInfo.ScaleIntegerInternal(1);
			Rectangle clipBounds = viewInfo.TimescaleContentBounds;
			for(int i = 0; i < rowsInfo.Count; i++) {
				Rectangle r = rowsInfo[i].Bounds;
				// Only rows that overlap the timescale area vertically get a line, drawn inside
				// the row's bottom edge: bottom 100 and width 2 put it at y = 98.
				if(r.Bottom >= clipBounds.Y && r.Top <= clipBounds.Bottom) {
					int lineY = r.Bottom - scaledLineWidth;
					cache.DrawLine(new Point(clipBounds.X, lineY), new Point(clipBounds.Right, lineY), lineColor, scaledLineWidth);
				}
			}
		}
		protected internal virtual void DrawFocusedRow(GraphicsCache cache, GanttChartViewInfo viewInfo) {
			TreeListNode focusedNode = viewInfo.GanttControl.FocusedNode;
			if(focusedNode == null) return;
			// A focused node without a visible row is not highlighted.
			RowInfo nodeInfo = viewInfo.GanttViewInfo.RowsInfo.FirstOrDefault(info => info.Node == focusedNode);
			if(nodeInfo == null) return;
			Rectangle r = viewInfo.GanttViewInfo.GanttViewRects.ChartRect;
			// The highlight spans the full chart width at the focused row's height.
			Rectangle focusedRowRect = new Rectangle(r.X, nodeInfo.Bounds.Y, r.Width, nodeInfo.Bounds.Height);
			SkinElement focusedRowElement = viewInfo.ElementsLookAndFeel.GetChartFocusedRowElement();
			if(focusedRowElement != null) {
				bool active = (nodeInfo.RowState & TreeNodeCellState.TreeFocused) != 0;
				SkinElementInfo args = new SkinElementInfo(focusedRowElement, focusedRowRect);
				// The second skin image is used when the tree is not focused, if the skin has more
				// than one.
				if(!active && args.Element.Image != null && args.Element.Image.ImageCount > 1) {
					args.ImageIndex = 1;
				}
				ObjectPainter.DrawObject(cache, SkinElementPainter.Default, args);
				return;
			}
			// Without a skin element, the row's own appearance fills the highlight.
			nodeInfo.Appearance.FillRectangle(cache, focusedRowRect);
		}
		/// <summary>
		/// Columns wholly outside the maximum bounds are skipped before the event is raised. By
		/// default, the background is drawn only where the column overlaps clipRect, and the header
		/// is always drawn.
		/// </summary>
		protected virtual void DrawColumn(GraphicsCache cache, GanttChartViewInfo viewInfo, GanttTimescaleColumn column, Rectangle clipRect) {
			Rectangle bounds = GetClipMaximumBounds(cache, viewInfo);
			if(column.VisibleBounds.Right < bounds.Left || column.VisibleBounds.Left > bounds.Right)
				return;
			Action drawContentCore = () => {
				if(column.VisibleBounds.Right >= clipRect.Left && column.VisibleBounds.Left <= clipRect.Right)
					DrawColumnBackground(cache, viewInfo, column);
				DrawColumnHeader(cache, viewInfo, column);
			};
			CustomDrawTimescaleColumnEventArgs e = new CustomDrawTimescaleColumnEventArgs(cache, viewInfo, column, drawContentCore);
			viewInfo.GanttControl.RaiseCustomDrawTimescaleColumn(e);
			e.DefaultDraw();
		}
		protected internal virtual void DrawColumnHeader(GraphicsCache cache, GanttChartViewInfo viewInfo, GanttTimescaleColumn column) {
			// The header is skipped when the top of the area being painted (ExtraDirtyRect if set,
			// else the clip bounds) lies below the header's bottom.
			int y = viewInfo.GanttViewInfo.ExtraDirtyRect != Rectangle.Empty ?
					viewInfo.GanttViewInfo.ExtraDirtyRect.Y :
					GetClipMaximumBounds(cache, viewInfo).Y;
			if(y > column.VisibleHeaderBounds.Bottom)
				return;
			SkinElementInfo info = new SkinElementInfo(viewInfo.GetHeaderSkinElement(), column.VisibleHeaderBounds);
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
			viewInfo.GanttViewInfo.PaintAppearance.ChartTimescaleRuler.DrawString(cache, column.Text, Rectangle.Round(column.TextBounds));
		}
		protected internal virtual void DrawColumnBackground(GraphicsCache cache, GanttChartViewInfo viewInfo, GanttTimescaleColumn column) {
			GanttControlViewInfo info = viewInfo.GanttViewInfo;
			// Work and non-work columns use separate appearances. The fill is clipped to the
			// timescale content, and a scaled vertical line is drawn inside the column's right
			// edge.
			AppearanceObject app = column.IsWorkTime ? info.PaintAppearance.ChartWorkTime : info.PaintAppearance.ChartNonWorkTime;
			Rectangle bg = Rectangle.Intersect(column.VisibleBounds, viewInfo.TimescaleContentBounds);
			cache.Paint.FillRectangle(cache, app, bg);
			int lineSize = info.ScaleIntegerInternal(1);
			Rectangle r = new Rectangle(column.VisibleBounds.Right - lineSize, column.VisibleBounds.Y, lineSize, column.VisibleBounds.Height);
			cache.FillRectangle(info.PaintAppearance.ChartVertLine.GetBackColor(), r);
		}
		/// <summary>
		/// Tasks that lie horizontally outside the clip are skipped. Default drawing runs only when
		/// RaiseCustomDrawChartTask returns false.
		/// </summary>
		protected internal virtual void DrawTasks(GraphicsCache cache, GanttChartViewInfo viewInfo, int skipNodeId = -1) {
			Rectangle viewInfoBounds = viewInfo.GetClipBounds(cache, viewInfo.TimescaleContentBounds);
			using(var enumerator = viewInfo.TasksInfo.GetEnumerator()) {
				while(enumerator.MoveNext()) {
					GanttChartTaskInfo taskInfo = enumerator.Current;
					if(taskInfo == null) continue;
					if(taskInfo.VisibleBounds.Right < viewInfoBounds.X || taskInfo.VisibleBounds.Left > viewInfoBounds.Right)
						continue;
					if(cache.UseDirectXPaint && ShouldSkipNode(skipNodeId, taskInfo.Node))
						continue;
					Action drawCore = () => TaskPainter.Draw(cache, viewInfo, taskInfo);
					var customDrawArgs = CreateCustomDrawTaskEventArgs(cache, viewInfo, taskInfo, drawCore);
					if(!viewInfo.GanttControl.RaiseCustomDrawChartTask(customDrawArgs))
						customDrawArgs.DefaultDraw();
				}
			}
		}
		protected virtual CustomDrawTaskEventArgs CreateCustomDrawTaskEventArgs(GraphicsCache cache, GanttChartViewInfo viewInfo, GanttChartTaskInfo taskInfo, Action defaultDraw) {
			return new CustomDrawTaskEventArgs(cache, viewInfo, taskInfo, defaultDraw, DrawingContext.Regular);
		}

		/// <summary>
		/// Walks up through the ancestors only, not the node itself, and returns true when one has
		/// Id == skipNodeId. With skip 5, a child of node 5 is skipped but node 5 itself is drawn.
		/// </summary>
		bool ShouldSkipNode(int skipNodeId, GanttControlNode node) {
			if(skipNodeId == -1) return false;
			if(node == null) return false;
			do {
				node = (GanttControlNode)node.ParentNode;
				if(node == null) return false;
			} while(node.Id != skipNodeId);
			return true;
		}
	}
}
