/*
 * Holds the layout and hover state of one task bar in the Gantt chart. It is built from a task,
 * receives its row rectangle through UpdateRowBounds, and Calc must run after that. Calc turns the
 * chart positions of the scheduled dates into rectangles for the shape, baseline, progress,
 * dependency points and text labels. The hover and press handlers set the task's state on the
 * chart view info, track whether the pointer is on the left or right dependency point, and fade
 * those points in. Summary tasks and milestones override only the item type and the shape
 * geometry.
 */
using System;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraGantt.Utils;
using DevExpress.XtraGantt.ViewInfo;

namespace DevExpress.XtraGantt.Chart.Item.Task {
	public class GanttChartTaskInfo : GanttChartItemInfo {
		/// <summary>
		/// Row rectangle used by Calc and by label measuring. It stays empty until UpdateRowBounds
		/// is called.
		/// </summary>
		Rectangle rowBounds;
		/// <summary>
		/// Fade-in for the dependency points. While it is null, the points are drawn fully opaque.
		/// </summary>
		PointFadeAnimationInfo pointsFade;
		public GanttChartTaskInfo(GanttControlTask task) {
			UpdateTask(task);
		}
		public GanttControlTask Task { get; private set; }
		public GanttControlNode Node { get { return Task.Node; } }
		public virtual GanttChartItemType Type { get { return GanttChartItemType.Task; } }
		/// <summary>
		/// A task with no scheduled start falls back to default(DateTime), which is
		/// DateTime.MinValue.
		/// </summary>
		public DateTime StartDate { get { return Task.ScheduledStartDate.GetValueOrDefault(); } }
		/// <summary>
		/// A missing finish collapses the task to its start, so CalcShapeBounds gives the bar its
		/// 1-pixel minimum width.
		/// </summary>
		public DateTime FinishDate { get { return Task.ScheduledFinishDate ?? StartDate; } }
		public TimeSpan? Duration { get { return Task.ScheduledDuration; } }
		public float Progress { get { return Task.Progress; } }
		public new GanttChartTaskAppearance Appearance { get { return (GanttChartTaskAppearance)base.Appearance; } }
		public override GanttChartItemAppearance CreateAppearance() {
			return new GanttChartTaskFrozenAppearance();
		}
		public string Text { get; set; }
		public string LeftText { get; set; }
		public string InsideText { get; set; }
		public RectangleF ShapeBounds { get; private set; }
		public RectangleF VisibleShapeBounds { get; private set; }
		public RectangleF ProgressBounds { get; private set; }
		public RectangleF BaselineBounds { get; private set; }
		public RectangleF VisibleBounds { get; private set; }
		public RectangleF LeftTextContainerBounds { get; private set; }
		public RectangleF RightTextContainerBounds { get; private set; }
		public RectangleF LeftDependencyPointBounds { get; private set; }
		public RectangleF RightDependencyPointBounds { get; private set; }
		public ObjectState LeftPointState { get; private set; } = ObjectState.Empty;
		public ObjectState RightPointState { get; private set; } = ObjectState.Empty;
		public void UpdateTask(GanttControlTask task) {
			Task = task;
			Text = task.Text;
			// Both extra labels are cleared on every update; only Text is taken from the task.
			LeftText = InsideText = null;
		}
		public void UpdateRowBounds(Rectangle bounds) {
			rowBounds = bounds;
		}
		public void Calc(GraphicsCache cache, GanttChartViewInfo vi) {
			float padding = vi.ElementsLookAndFeel.GetRowPadding().Height;
			// Half of the padding goes above the shape. Example: a 30px row with 8px padding gives
			// top = Y + 4 and height 22. The height never drops below 2.
			float top = rowBounds.Y + padding / 2, height = Math.Max(2, rowBounds.Height - padding);
			bool showBaseline = vi.GanttControl.OptionsView.ShowBaselines && Task.BaselineIsReady;
			// With a baseline, the task shape takes the upper two thirds and the baseline sits
			// below it after a gap of height/12 (at least 1). For height 24 this gives a shape of
			// 16, a gap of 2 and a baseline of 6.
			float shapeHeight = showBaseline ? height * 2 / 3 : height;
			ShapeBounds = CalcShapeBounds(vi.GetPositionByDate(StartDate), vi.GetPositionByDate(FinishDate), top, shapeHeight);
			RectangleF bar = ShapeBounds;
			BaselineBounds = RectangleF.Empty;
			if(showBaseline) {
				DateTime start = Task.ScheduledBaselineStartDate.Value;
				float gap = Math.Max(1, height / 12);
				// A missing baseline finish collapses the baseline to its start, which gives it
				// the minimum width.
				RectangleF baseline = CalcShapeBounds(vi.GetPositionByDate(start), vi.GetPositionByDate(Task.ScheduledBaselineFinishDate ?? start), top + shapeHeight + gap, height - shapeHeight - gap);
				BaselineBounds = vi.GetVisibleBounds(baseline);
				// bar becomes the union of the task and baseline shapes, so the dependency points
				// and labels are placed clear of both.
				bar = RectangleF.Union(bar, baseline);
			}
			VisibleShapeBounds = vi.GetVisibleBounds(ShapeBounds);
			// Milestones get no progress rectangle. Other types get their progress clipped to the
			// visible area.
			ProgressBounds = Type == GanttChartItemType.Milestone ? RectangleF.Empty : CalcVisibleProgressBounds(vi, ShapeBounds, Progress);
			// The point size is 10 DPI-scaled pixels but never more than the shape height. indent
			// is the 3px gap between the bar, the points and the labels.
			float indent = vi.GanttControl.ScaleDPI.ScaleHorizontal(3), size = Math.Min(ShapeBounds.Height, vi.GanttControl.ScaleDPI.ScaleHorizontal(10));
			// Points are centred vertically on the task shape, not on the union with the baseline.
			float pointY = ShapeBounds.Y + (ShapeBounds.Height - size) / 2;
			LeftDependencyPointBounds = new RectangleF(bar.Left - indent - size, pointY, size, size);
			RightDependencyPointBounds = new RectangleF(bar.Right + indent, pointY, size, size);
			// The left label ends one indent left of the left point, and the right label starts
			// one indent right of the right point. Either one is empty when its text is null or
			// empty.
			LeftTextContainerBounds = CalcTextContainerBounds(cache, vi, LeftText, LeftDependencyPointBounds.Left - indent, true);
			RightTextContainerBounds = CalcTextContainerBounds(cache, vi, Text, RightDependencyPointBounds.Right + indent, false);
			// VisibleBounds spans the bar, both points and any non-empty label. Empty labels are
			// skipped so that a zero rectangle at the origin cannot stretch the union.
			VisibleBounds = RectangleF.Union(RectangleF.Union(LeftDependencyPointBounds, RightDependencyPointBounds), bar);
			if(!LeftTextContainerBounds.IsEmpty)
				VisibleBounds = RectangleF.Union(VisibleBounds, LeftTextContainerBounds);
			if(!RightTextContainerBounds.IsEmpty)
				VisibleBounds = RectangleF.Union(VisibleBounds, RightTextContainerBounds);
		}
		protected virtual RectangleF CalcShapeBounds(double start, double finish, float top, float height) {
			// Width is at least 1, so a zero or negative duration still yields a drawable sliver.
			return new RectangleF((float)start, top, Math.Max(1, (float)(finish - start)), height);
		}
		RectangleF CalcTextContainerBounds(GraphicsCache cache, GanttChartViewInfo vi, string text, float x, bool alignRight) {
			if(string.IsNullOrEmpty(text))
				return RectangleF.Empty;
			SkinElement element = vi.ElementsLookAndFeel.GetSkinElement(GanttChartItemType.TextLabel);
			SizeF size = cache.Graphics.MeasureString(text, element.GetFont(Appearance.GetFont()));
			// The label height is capped at the row height, and the label is centred vertically on
			// the task shape.
			float width = size.Width + element.ContentMargins.Width, height = Math.Min(rowBounds.Height, size.Height + element.ContentMargins.Height);
			return new RectangleF(alignRight ? x - width : x, ShapeBounds.Y + (ShapeBounds.Height - height) / 2, width, height);
		}
		public RectangleF CalcProgressBounds(GanttChartViewInfo vi, RectangleF bounds, float progress) {
			// progress is clamped to the range 0..1 as a fraction of the width. On a 200px bar,
			// 0.5 gives 100px, 1.7 gives 200px and -0.2 gives 0.
			return new RectangleF(bounds.X, bounds.Y, bounds.Width * Math.Max(0, Math.Min(1, progress)), bounds.Height);
		}
		public RectangleF CalcVisibleProgressBounds(GanttChartViewInfo vi, RectangleF bounds, float progress) {
			return vi.GetVisibleBounds(CalcProgressBounds(vi, bounds, progress));
		}
		public GanttTaskSchedulingInfo CreateTaskSchedulingInfo(GanttChartViewInfo vi, DateTime start, TimeSpan? duration, DateTime finish) {
			return new GanttTaskSchedulingInfo(start, duration, finish);
		}
		public float GetCurrentEditingPointsOpacity(bool skipAnimation) {
			// Returns full opacity when the animation is skipped or no fade is running.
			return skipAnimation || pointsFade == null ? 1f : pointsFade.GetValue();
		}
		GanttChartViewInfo ChartViewInfo { get { return Node.GanttControl.ViewInfo.ChartViewInfo; } }
		public override void EnableHot(GanttChartHitTest ht) {
			ChartViewInfo.SetTaskInfoState(Node, ObjectState.Hot);
			// The fade starts only when hot is first entered (the point state is still Empty) and
			// dependencies may be edited. After that, ProcessMouseMove sets the point states, so
			// repeated calls do not restart the fade.
			if(LeftPointState == ObjectState.Empty && Node.GanttControl.AllowModifyDependencies())
				pointsFade = new PointFadeAnimationInfo(this, this, 200, 0f, 1f, true);
			ProcessMouseMove(ht);
		}
		public override void DisableHot(GanttChartHitTest ht) {
			ChartViewInfo.SetTaskInfoState(Node, ObjectState.Normal);
			ResetState();
		}
		public override void EnablePressed(GanttChartHitTest ht) {
			ChartViewInfo.SetTaskInfoState(Node, ObjectState.Pressed);
		}
		public override void DisablePressed(GanttChartHitTest ht) {
			// Releasing a press sets Hot; DisableHot later returns the task to Normal.
			ChartViewInfo.SetTaskInfoState(Node, ObjectState.Hot);
		}
		public override void ProcessMouseMove(GanttChartHitTest ht) {
			// When dependencies cannot be modified, both point states stay Empty.
			if(!Node.GanttControl.AllowModifyDependencies())
				return;
			LeftPointState = ht.InsideLeftPoint ? ObjectState.Hot : ObjectState.Normal;
			RightPointState = ht.InsideRightPoint ? ObjectState.Hot : ObjectState.Normal;
		}
		public override void ResetState() {
			// Returning to Empty is what lets the next EnableHot start a new fade.
			LeftPointState = RightPointState = ObjectState.Empty;
			pointsFade = null;
		}
		internal override void Reset() {
			base.Reset();
			ResetState();
		}
	}
	public class GanttChartSummaryTaskInfo : GanttChartTaskInfo {
		public GanttChartSummaryTaskInfo(GanttControlTask task) : base(task) { }
		public override GanttChartItemType Type { get { return GanttChartItemType.SummaryTask; } }
		protected override RectangleF CalcShapeBounds(double start, double finish, float top, float height) {
			// A summary bar takes the middle half of the given height. Example: top 4 and height
			// 16 give top 8 and height 8.
			return base.CalcShapeBounds(start, finish, top + height / 4, height / 2);
		}
	}
	public class GanttChartMilestoneInfo : GanttChartTaskInfo {
		public GanttChartMilestoneInfo(GanttControlTask task) : base(task) { }
		public override GanttChartItemType Type { get { return GanttChartItemType.Milestone; } }
		protected override RectangleF CalcShapeBounds(double start, double finish, float top, float height) {
			// A milestone is a square with a side equal to the shape height, centred on the start
			// position; the finish is ignored. Example: start 100 and height 16 give x 92 and
			// width 16.
			return new RectangleF((float)start - height / 2, top, height, height);
		}
	}
}
