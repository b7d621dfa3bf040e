/*
 * Exposes the chart's date range and view commands. Explicit start and finish dates are optional,
 * and fallbacks derive the range from the loaded tasks. Zoom, scroll and visible-range calls are
 * forwarded to the chart view info, and invalidation widens tree-row regions to cover the chart
 * beside them. Setting either date refreshes the chart through OnChartOptionsChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.ViewInfo;
namespace DevExpress.XtraGantt {
	using XtraTreeList;
	public partial class GanttControl : IGanttControl {
		#region datasource
		[
		 DXCategory("Data"),
		 Description("Gets or sets the timescale ruler start date."),
		 DefaultValue(null),
		 Editor("DevExpress.XtraGantt.Design.TypeEditors.GanttDateTimeEditor,DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(UITypeEditor)),
		]
		public virtual DateTime? ChartStartDate {
			get { return chartStartDate; }
			set {
				// Equal values, including two nulls, return early so no refresh runs.
				if(ChartStartDate == value)
					return;
				chartStartDate = value;
				OnChartOptionsChanged();
			}
		}
		[DXCategory("Data"),
		Description("Gets or sets the timescale ruler finish date."),
		DefaultValue(null),
		Editor("DevExpress.XtraGantt.Design.TypeEditors.GanttDateTimeEditor,DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(UITypeEditor))]
		public virtual DateTime? ChartFinishDate {
			get {
				return chartFinishDate;
			}
			set {
				if(ChartFinishDate == value)
					return;
				chartFinishDate = value;
				OnChartOptionsChanged();
			}
		}
		/// <summary>
		/// Falls back in this order: the explicit date; in design mode with no finish date, today;
		/// the earliest task date once tasks are loaded; the first root node's mapped start; and
		/// finally DateTime.MinValue. MinChartDateTime stays DateTime.MaxValue if no loaded task
		/// had a start.
		/// </summary>
		internal DateTime GetChartStartDate() {
			if(ChartStartDate.HasValue)
				return ChartStartDate.Value;
			if(IsDesignMode) {
				if(!ChartFinishDate.HasValue)
					return DateTime.Today;
			}
			if(Tasks.IsLoaded)
				return MinChartDateTime;
			else if(Nodes != null && Nodes.Count > 0)
				return GetStartDate(Nodes[0]).GetValueOrDefault();
			return DateTime.MinValue;
		}
		/// <summary>
		/// Mirrors GetChartStartDate; in design mode with no start date the range ends one year
		/// after today, so an empty designer shows a one-year chart.
		/// </summary>
		internal DateTime GetChartFinishDate() {
			if(ChartFinishDate.HasValue)
				return ChartFinishDate.Value;
			if(IsDesignMode) {
				if(!ChartStartDate.HasValue) 
					return DateTime.Today.AddYears(1);
			}
			if(Tasks.IsLoaded)
				return MaxChartDateTime;
			else if(Nodes != null && Nodes.Count > 0)
				return GetFinishDate(Nodes[0]).GetValueOrDefault();
			return DateTime.MinValue;
		}
		#endregion
		public void ZoomIn() {
			ViewInfo.ChartViewInfo.ZoomIn(0);
		}
		public void ZoomOut() {
			ViewInfo.ChartViewInfo.ZoomOut(0);
		}
		public void SetChartVisibleRange(DateTime startDate, DateTime finishDate) {
			ViewInfo.ChartViewInfo.SetVisibleRange(startDate, finishDate);
		}
		public void ScrollChartToDate(DateTime date) {
			ViewInfo.ChartViewInfo.RulerCalculator.SetStartVisibleDate(date);
		}
		/// <summary>
		/// Uses the task's start when it has one. Otherwise it steps back from the finish by
		/// passing the negated duration to ScheduleCalculator. A node with no start and without
		/// both finish and duration leaves the chart where it is.
		/// </summary>
		public void ScrollChartToTask(GanttControlNode node) {
			if(node == null)
				return;
			DateTime? startDate = node.GetStartDate();
			if(startDate.HasValue) {
				ScrollChartToDate(startDate.Value);
				return;
			}
			DateTime? finishDate = node.GetFinishDate();
			TimeSpan? duration = node.GetDuration();
			if(!finishDate.HasValue || !duration.HasValue)
				return;
			DateTime scrollDate = ScheduleCalculator.CalcDateForward(finishDate.Value, -duration.Value);
			ScrollChartToDate(scrollDate);
		}
		internal void InvalidateChart() {
			Invalidate(ViewInfo.GanttViewRects.ChartRect);
		}
		/// <summary>
		/// Row bounds cover only the tree part, so the rectangle is widened by the chart width. In
		/// right-to-left layout the chart lies to the left, so X moves back by the same amount.
		/// </summary>
		public override void InvalidateRow(RowInfo rowInfo) {
			if(rowInfo != null) {
				ViewInfo.PaintAnimatedItemsInternal = false;
				Rectangle rectangle = rowInfo.Bounds;
				rectangle.Width += ViewInfo.GanttViewRects.ChartRect.Width;
				if(IsRightToLeft)
					rectangle.X -= ViewInfo.GanttViewRects.ChartRect.Width;
				Invalidate(rectangle);
			}
		}
		/// <summary>
		/// Widened by the chart width so the chart part of those rows is repainted as well.
		/// </summary>
		protected override void InvalidateRows(Rectangle bounds) {
			bounds.Width += ViewInfo.GanttViewRects.ChartRect.Width;
			base.InvalidateRows(bounds);
		}
		/// <summary>
		/// Cached element looks are cleared so they are rebuilt for the new DPI.
		/// </summary>
		protected override void DoDpiChange(int deviceDpiOld, int deviceDpiNew) {
			base.DoDpiChange(deviceDpiOld, deviceDpiNew);
			this.ElementsLookAndFeelInternal.ClearCache();
		}
	}
}
