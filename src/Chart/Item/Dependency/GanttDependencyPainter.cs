/*
 * Paints task dependency links by filling each precomputed line rectangle with a solid brush of
 * the appearance back color, whose alpha is halved when the link is disabled. It then draws an
 * arrow skin element, rotated by the dependency's flip type and tinted with that same color. One
 * SkinElementInfo and a one-entry brush cache live on the instance and are reused from call to
 * call, so the painter keeps state between draws. The arrow info is set up, drawn and then
 * released in that order. A separate internal path draws a dashed, anti-aliased candidate line
 * between two points.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.ViewInfo;
using System.Drawing.Drawing2D;
using DevExpress.Utils;
namespace DevExpress.XtraGantt.Chart.Item.Dependency {
	public class GanttDependencyPainter {
		/// <summary>
		/// Shared by every arrow draw: GetArrowSkinElementInfo fills it and ReleaseSkinElementInfo
		/// clears its cache and element afterwards.
		/// </summary>
		SkinElementInfo elementInfo = new SkinElementInfo(null);
		/// <summary>
		/// Color that lastBrush was made for; it stays null until the first GetSolidBrush call, so
		/// that first lookup always misses.
		/// </summary>
		Color? lastColor = null;
		Brush lastBrush = null;
		public void Draw(GraphicsCache cache, GanttChartViewInfo vi, GanttTaskDependencyInfo dependencyInfo) {
			DrawDependencyCore(cache, vi, dependencyInfo);
		}
		public void Draw(GraphicsCache cache, GanttChartViewInfo vi, GanttTaskDependencyInfo dependencyInfo, IList<PointF> points) {
		}
		internal void DrawLine(GraphicsCache cache, GanttChartViewInfo vi, PointF start, PointF finish) {
			Color lineColor = vi.CandidateLineColor;
			int width = vi.DependencyThickness;
			// The smoothing mode is saved here and put back after drawing, so anti-aliasing does
			// not leak into later painting on this cache.
			SmoothingMode oldMode = cache.SmoothingMode;
			cache.SmoothingMode = SmoothingMode.AntiAlias;
			DrawLine(cache, lineColor, width, DashStyle.Dash, pen => {
				cache.DrawLine(pen, start, finish);
			});
			cache.SmoothingMode = oldMode;
		}
		/// <summary>
		/// Sets the width and dash style on the pen obtained from the cache, runs the callback with
		/// it, then restores the old values so later users of that pen see it unchanged.
		/// </summary>
		void DrawLine(GraphicsCache cache, Color lineColor, int width, DashStyle style, Action<Pen> draw) {			
			Pen lp = cache.GetPen(lineColor);
			float oldWidth = lp.Width;
			DashStyle oldStyle = lp.DashStyle;
			lp.Width = width;
			lp.DashStyle = style;
			draw(lp);
			lp.Width = oldWidth;
			lp.DashStyle = oldStyle;
		}
		SkinElementInfo GetArrowSkinElementInfo(GraphicsCache cache, DevExpress.Skins.SkinElement element, GanttTaskDependencyInfo dependencyInfo) {
			elementInfo.Bounds = dependencyInfo.ArrowBounds;
			elementInfo.Element = DevExpress.Utils.Drawing.RotateObjectPaintHelper.Instance.GetRotatedElement(element, dependencyInfo.FlipType);
			elementInfo.State = dependencyInfo.State;
			elementInfo.Cache = cache;
			return elementInfo;
		}
		void ReleaseSkinElementInfo() {
			elementInfo.Cache = null;
			elementInfo.Element = null;
		}
		Brush GetSolidBrush(GraphicsCache cache, Color color) {
			// The cache is keyed only by color; a repeat color returns the stored brush without
			// asking the cache again.
			if(lastColor == color)
				return lastBrush;
			lastBrush = cache.GetSolidBrush(color);
			lastColor = color;
			return lastBrush;
		}
		protected virtual void DrawDependencyCore(GraphicsCache cache, GanttChartViewInfo vi, GanttTaskDependencyInfo dependencyInfo) {
			List<RectangleF> rects = dependencyInfo.Lines;
			if(rects.Count == 0)
				return;
			Color lineColor = dependencyInfo.Appearance.GetBackColor();
			if(dependencyInfo.State == ObjectState.Disabled)
				lineColor = Color.FromArgb(lineColor.A / 2, lineColor);
			for(int i = 0; i < rects.Count; i++)
				cache.FillRectangle(GetSolidBrush(cache, lineColor), rects[i]);
			Rectangle arrowBounds = dependencyInfo.ArrowBounds;
			// A zero-width arrow rectangle means the link has no arrow, so only the lines are
			// drawn.
			if(arrowBounds.Width == 0)
				return;
			SkinElementInfo arrowInfo = GetArrowSkinElementInfo(cache, vi.ElementsLookAndFeel.GetArrowSkinElement(dependencyInfo.State), dependencyInfo);
			DrawDependencyArrowCore(lineColor, arrowInfo);
			// Drops the cache and element references so the shared info holds nothing between
			// draws.
			ReleaseSkinElementInfo();
		}
		protected virtual void DrawDependencyArrowCore(Color appearanceColor, SkinElementInfo elementInfo) {
			// The colorizer lives only for the using scope, so the tint applies to this arrow
			// alone.
			using(SkinElementCustomColorizer.CreateSkinElementColorizer(appearanceColor, false))
				SkinElementPainter.Default.DrawSkinImage(elementInfo);
		}
	}
}
