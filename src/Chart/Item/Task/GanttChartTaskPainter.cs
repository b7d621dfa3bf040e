/*
 * Paints one task bar in layers: the shape with its progress overlay, then the baseline, the left
 * and right dependency edit points, and finally the right, left and inside text. Most methods take
 * an `original` flag. When it is true, the skin element takes the task's state, and text and
 * progress are skipped during certain interactions. When it is false, no state is applied and
 * those skips do not happen. Colors come from the task appearance, are mapped to the active skin
 * and applied through a colorizer, while an empty color draws the plain skin. One overload splits
 * a task around an interruption into two segments joined by a dotted line.
 */
using System;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Chart.Interactions;
using DevExpress.Utils.Colors;
using DevExpress.Skins.Internal;
using DevExpress.Utils;
namespace DevExpress.XtraGantt.Chart.Item.Task {
    public class GanttChartTaskPainter {
		/// <summary>
		/// Later calls paint over earlier ones, so text, drawn last, sits above the shape and the
		/// edit points.
		/// </summary>
		public virtual void Draw(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo) {
			DrawShape(cache, vi, taskInfo);
			DrawBaseline(cache, vi, taskInfo);
			DrawDependencyEditPointLeft(cache, vi, taskInfo);
			DrawDependencyEditPointRight(cache, vi, taskInfo);
			DrawText(cache, vi, taskInfo);
		}
		protected internal virtual void DrawText(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			DrawRightText(cache, vi, taskInfo, original);
			DrawLeftText(cache, vi, taskInfo, original);
			DrawInsideText(cache, vi, taskInfo, original);
		}
		protected internal virtual void DrawBaseline(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			DrawBaselineCore(cache, vi, taskInfo, taskInfo.BaselineBounds, original);
		}
		protected internal virtual void DrawBaseline(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, RectangleF bounds) {
			DrawBaselineCore(cache, vi, taskInfo, bounds, true);
		}
		protected virtual void DrawBaselineCore(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, RectangleF bounds, bool original = true) {
			// Empty bounds mean the task has no baseline to show.
			if(bounds == RectangleF.Empty)
				return;
			SkinElement baseline = vi.ElementsLookAndFeel.GetBaselineSkinElement(taskInfo.Type);
			if(baseline == null)
				return;
			SkinElementInfo elemInfo = new SkinElementInfo(baseline, Rectangle.Round(bounds));
			SetState(taskInfo, original, elemInfo);
			DrawColoredSkinElement(cache, elemInfo, taskInfo.Appearance.BaselineColor);
		}
		protected internal virtual void DrawRightText(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			if(string.IsNullOrEmpty(taskInfo.Text))
				return;
			DrawTextContainerCore(cache, taskInfo.Text, taskInfo.RightTextContainerBounds, vi, taskInfo, original);
		}
		protected internal virtual void DrawRightText(GraphicsCache cache, RectangleF bounds, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			if(string.IsNullOrEmpty(taskInfo.Text))
				return;
			DrawTextContainerCore(cache, taskInfo.Text, bounds, vi, taskInfo, original);
		}
		protected internal virtual void DrawDependencyEditPointRight(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo) {
			// The opacity comes from GetCurrentEditingPointsOpacity(false); the same call is used
			// for the left point.
			DrawDependencyEditPointCore(cache, vi, taskInfo.RightPointState, GanttChartItemType.DependencyEditingPointRight, Rectangle.Round(taskInfo.RightDependencyPointBounds), taskInfo.GetCurrentEditingPointsOpacity(false));
		}
		protected internal virtual void DrawDependencyEditPointLeft(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo) {
			DrawDependencyEditPointCore(cache, vi, taskInfo.LeftPointState, GanttChartItemType.DependencyEditingPointLeft, Rectangle.Round(taskInfo.LeftDependencyPointBounds), taskInfo.GetCurrentEditingPointsOpacity(false));
		}
		internal void DrawDependencyEditPointCore(GraphicsCache cache, GanttChartViewInfo vi, ObjectState state, GanttChartItemType ptType, Rectangle bounds, float opacity) {
			// A point in the Empty state is hidden and not drawn at all.
			if(state == ObjectState.Empty)
				return;
			SkinElement point = vi.ElementsLookAndFeel.GetSkinElement(ptType);
			SkinElementInfo elemInfo = new SkinElementInfo(point, bounds);
			elemInfo.State = state;
			elemInfo.ImageIndex = -1;
			// A new ColorMatrix is the identity; setting Matrix33 scales alpha, so an opacity of
			// 0.5 draws the point half transparent.
			System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix();
			cm.Matrix33 = opacity;
			elemInfo.ColorMatrix = cm;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, elemInfo);
		}
		internal void DrawLeftText(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			if(string.IsNullOrEmpty(taskInfo.LeftText))
				return;
			DrawTextContainerCore(cache, taskInfo.LeftText, taskInfo.LeftTextContainerBounds, vi, taskInfo, original);
		}
		internal void DrawLeftText(GraphicsCache cache, RectangleF bounds, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo) {
			if(string.IsNullOrEmpty(taskInfo.LeftText))
				return;
			DrawTextContainerCore(cache, taskInfo.LeftText, bounds, vi, taskInfo);
		}
		internal virtual void DrawInsideText(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			// While the task is being moved or its finish changed, the original bar's inside text
			// is not drawn.
			if(original) {
				if(taskInfo.Interaction == InteractionType.Move || taskInfo.Interaction == InteractionType.ChangeFinish)
					return;
			}
			// Only items of type Task get inside text; SummaryTask and other types skip it.
			if(string.IsNullOrEmpty(taskInfo.InsideText) || taskInfo.Type != GanttChartItemType.Task)
				return;
			SkinElement textSkinElement = vi.ElementsLookAndFeel.GetSkinElement(taskInfo.Type);
			SkinElementInfo elemInfo = new SkinElementInfo(textSkinElement, Rectangle.Round(taskInfo.ShapeBounds));
			// The text goes into the skin element's client rectangle, i.e. the shape bounds less
			// the element's content margins.
			Rectangle crect = ObjectPainter.GetObjectClientRectangle(cache, SkinElementPainter.Default, elemInfo);
			DrawTextUsingSkinElementSettings(cache, vi, taskInfo.Appearance, taskInfo.InsideText, textSkinElement, crect);
		}
		void DrawTextContainerCore(GraphicsCache cache, string text, RectangleF containerBounds, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, bool original = true) {
			if(original) {
				if(taskInfo.Interaction == InteractionType.Move || taskInfo.Interaction == InteractionType.ChangeFinish)
					return;
			}
			SkinElement containerSkinElement = vi.ElementsLookAndFeel.GetSkinElement(GanttChartItemType.TextLabel);
			Rectangle containerRect = Rectangle.Round(containerBounds);
			Rectangle visibleBounds = vi.GetClipBounds(cache, vi.TimescaleContentBounds);
			// Horizontal culling: a label lying wholly left or right of the visible timescale area
			// is skipped, and vertical position is not checked.
			if(containerRect.Right < visibleBounds.X || containerRect.Left > visibleBounds.Right)
				return;
			SkinElementInfo elemInfo = new SkinElementInfo(containerSkinElement, containerRect);
			SetState(taskInfo, original, elemInfo);
			// The label background is drawn first and the text goes on top, inside its client
			// rectangle.
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, elemInfo);
			Rectangle objectClientRect = ObjectPainter.GetObjectClientRectangle(cache, SkinElementPainter.Default, elemInfo);
			DrawTextUsingSkinElementSettings(cache, vi, taskInfo.Appearance, text, containerSkinElement, objectClientRect);
		}
		/// <summary>
		/// Only original drawing copies the task state; otherwise the element keeps its default
		/// state and image index.
		/// </summary>
		static void SetState(GanttChartTaskInfo taskInfo, bool original, SkinElementInfo info) {
			if(original) {
				info.ImageIndex = -1;
				info.State = taskInfo.State;
			}
		}
		protected internal virtual void DrawProgress(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, Rectangle bounds, bool original = true) {
			// Zero or negative size, e.g. zero progress giving zero width, draws nothing.
			if(bounds.Width <= 0 || bounds.Height <= 0)
				return;
			// Summary tasks use the SummaryTaskProgress element and all other types use
			// TaskProgress.
			GanttChartItemType progressType = taskInfo.Type == GanttChartItemType.SummaryTask ? GanttChartItemType.SummaryTaskProgress : GanttChartItemType.TaskProgress;
			SkinElement elemPct = vi.ElementsLookAndFeel.GetSkinElement(progressType);
			// True when the progress rectangle is as wide as the visible shape, within 0.001.
			bool isAutoCalcVisibleBounds = Math.Abs(bounds.Width - taskInfo.VisibleShapeBounds.Width) < 1e-3;
			SkinElementInfo elemInfo = vi.ElementsLookAndFeel.GetTaskProgressElementInfo(elemPct, bounds, isAutoCalcVisibleBounds);
			if(elemInfo == null)
				return;
			SetState(taskInfo, original, elemInfo);
			// During a ChangeProgress interaction the original bar draws no progress.
			if(!original || ((taskInfo.Interaction != InteractionType.ChangeProgress)))
				DrawColoredSkinElement(cache, elemInfo, taskInfo.Appearance.ProgressColor);
		}
		protected internal virtual void DrawShape(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo taskInfo, Rectangle bounds, bool original = true) {
			SkinElement elemShape = vi.ElementsLookAndFeel.GetSkinElement(taskInfo.Type);
			SkinElementInfo elemInfo = new SkinElementInfo(elemShape, bounds);
			SetState(taskInfo, original, elemInfo);
			DrawColoredSkinElement(cache, elemInfo, taskInfo.Appearance.BackColor);
		}
		protected internal virtual void DrawShape(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo info) {
			DrawShape(cache, vi, info, Rectangle.Round(info.VisibleShapeBounds));
			DrawProgress(cache, vi, info, Rectangle.Round(info.ProgressBounds));
		}
		protected internal void DrawShape(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo info, RectangleF bounds, float progress) {
			// Both the shape and the progress rectangle go through GetVisibleBounds before
			// rounding, and the progress width comes from the given fraction.
			Rectangle shape = Rectangle.Round(vi.GetVisibleBounds(bounds));
			DrawShape(cache, vi, info, shape);
			RectangleF prg = info.CalcVisibleProgressBounds(vi, bounds, progress);
			Rectangle progressBounds = Rectangle.Round(vi.GetVisibleBounds(prg));
			DrawProgress(cache, vi, info, progressBounds);
		}
		protected internal void DrawShape(GraphicsCache cache, GanttChartViewInfo vi, GanttChartTaskInfo info, DateTime interruptionStart, DateTime interruptionFinish) {
			if(info.Type != GanttChartItemType.Task)
				return;
			RectangleF bounds = info.ShapeBounds;
			// The bar is split only when the interruption lies strictly inside the task dates;
			// otherwise the whole bar is drawn as usual.
			if(interruptionStart > info.StartDate && interruptionFinish < info.FinishDate) {
				// Example: a task from x=100 to x=400 with an interruption from x=200 to x=300
				// gives firstPart 100 and lastPart 100, and since 200 < 300 the bar is split.
				float firstPart = (float)(vi.GetPositionByDate(interruptionStart) - vi.GetPositionByDate(info.StartDate));
				float lastPart = (float)(vi.GetPositionByDate(info.FinishDate) - vi.GetPositionByDate(interruptionFinish));
				if(firstPart + lastPart < bounds.Width) {
					var fbounds = new RectangleF(bounds.X, bounds.Y, firstPart, bounds.Height);
					var lbounds = new RectangleF(bounds.Right - lastPart, bounds.Y, lastPart, bounds.Height);
					// The progress fraction is spread over the combined segment width. With
					// progress 0.5 and segments of 100 and 100, that is 100 px, so the first
					// segment is full (min(1, 100/100) = 1) and the last gets (100-100)/100 = 0.
					float progress = info.Progress * (fbounds.Width + lbounds.Width);
					float firstProgress = Math.Min(1, progress / fbounds.Width);
					DrawShape(cache, vi, info, fbounds, firstProgress);
					float lastProgress = (progress - fbounds.Width) / lbounds.Width;
					DrawShape(cache, vi, info, lbounds, lastProgress);
					using(Pen pen = new Pen(info.Appearance.BackColor)) {
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						const int borderWidth = 1;
						// The dotted connector runs one pixel above the bottom edge, from the end
						// of the first segment to the start of the second.
						PointF p1 = new PointF(fbounds.Right, fbounds.Bottom - borderWidth);
						PointF p2 = new PointF(lbounds.Left, lbounds.Bottom - borderWidth);
						cache.Paint.DrawLine(cache.Graphics, pen, p1, p2);
					}
				} else
					DrawShape(cache, vi, info);
			} else
				DrawShape(cache, vi, info);
		}
		protected virtual void DrawColoredSkinElement(GraphicsCache cache, SkinElementInfo elemInfo, Color color) {
			// Color.Empty skips the colorizer, so the element draws in its plain skin colors.
			if(color == Color.Empty) {
				ObjectPainter.DrawObject(cache, SkinElementPainter.Default, elemInfo);
				return;
			}
			// The appearance color is mapped through DXSkinColorHelper for the active skin before
			// it tints the element.
			color = DXSkinColorHelper.GetDXSkinColor(color, cache.ActiveSkinName, "");
			using(SkinElementCustomColorizer.CreateSkinElementColorizer(color, false)) {
				ObjectPainter.DrawObject(cache, SkinElementPainter.Default, elemInfo);
			}
		}
		protected virtual void DrawTextUsingSkinElementSettings(GraphicsCache cache, GanttChartViewInfo vi, AppearanceObject app, string text, SkinElement element, Rectangle bounds) {
			// The font comes from the skin element based on the appearance font. The fore color
			// comes from the skin, and when the skin gives an empty color the chart text color is
			// used.
			Font font = element.GetFont(app.GetFont());
			Color foreColor = element.Color.GetForeColor();
			if(foreColor == Color.Empty)
				foreColor = vi.ElementsLookAndFeel.GetChartTextColor();
			cache.DrawString(text, font, cache.GetSolidBrush(foreColor), bounds, app.GetStringFormat());
		}
	}
}
