/*
 * Implements three mouse drags on a chart task bar: moving the whole bar, dragging its finish edge
 * and dragging its progress. Start snapshots the hit task's bounds, progress and scheduling info
 * into working copies. Process turns the clipped mouse delta into new pixel bounds, converts them
 * back to dates and raises a cancelable in-progress event. Draw paints a preview plus a tooltip
 * with the new values. End raises a completed event and, unless it is cancelled, commits through
 * the control's Interactive setter and raises the done event. Cancel restores the task and raises
 * the canceled event.
 */
using System;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Localization;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGantt.Chart.Interactions {
	/// <summary>
	/// Shared state for task drags: subclasses mutate the working copies taken in Start, and
	/// DrawTask repaints from SchedulingInfo only while RequireRedraw is set.
	/// </summary>
	abstract class TaskInteraction : IInteraction {
		protected GanttChartViewInfo vi;
		protected GanttChartTaskInfo TaskInfo { get; set; }
		protected GanttControlNode Node { get; private set; }
		protected GanttTaskSchedulingInfo SchedulingInfo { get; set; }
		protected int CurrentCursorPosition { get; set; }
		protected InteractionTooltip Tooltip { get; private set; }
		/// <summary>
		/// Working copy of the bar's pixel bounds, moved or resized during the drag;
		/// TargetObjectBounds reports it rounded.
		/// </summary>
		protected RectangleF ShapeBounds;
		protected RectangleF ProgressBounds;
		/// <summary>
		/// Progress fraction being previewed, taken from the task at Start; only ChangeProgress
		/// changes it.
		/// </summary>
		protected float Progress;
		/// <summary>
		/// Set once End or Cancel has begun and cleared by Start; each Cancel override returns at
		/// once when it is set, so the canceled event is raised at most once per drag.
		/// </summary>
		protected bool EndInteraction { get; set; }

		public TaskInteraction(GanttChartViewInfo vi) {
			this.vi = vi;
		}

		/// <summary>
		/// A drag is active from a successful Start until base End clears TaskInfo.
		/// </summary>
		public bool InProcess { get { return TaskInfo != null; } }

		/// <summary>
		/// Clamps an x coordinate into the content area, e.g. Left 100, Right 600: 650 becomes 600
		/// and 40 becomes 100.
		/// </summary>
		protected int ClipPositionByBounds(int pos) {
			return Math.Max(vi.ContentBounds.Left, Math.Min(vi.ContentBounds.Right, pos));
		}

		public abstract bool AllowScrollContent();

		public abstract Cursor Cursor { get; }

		public virtual void Start(GanttChartHitTest cht, Point mousePosition) {
			TaskInfo = cht.ItemInfo as GanttChartTaskInfo;
			if(TaskInfo == null)
				return;
			Node = TaskInfo.Node;
			// Clipped so that the first delta in Process is measured from a point inside the
			// content area.
			CurrentCursorPosition = ClipPositionByBounds(mousePosition.X);
			ShapeBounds = TaskInfo.ShapeBounds;
			Progress = TaskInfo.Progress;
			ProgressBounds = TaskInfo.CalcProgressBounds(vi, ShapeBounds, Progress);
			// Copies the task's dates into a separate scheduling object; the drag edits only this
			// copy until End commits.
			SchedulingInfo = TaskInfo.CreateTaskSchedulingInfo(vi, TaskInfo.StartDate, TaskInfo.Duration, TaskInfo.FinishDate);
			// Ensures the first Draw paints the preview.
			RequireRedraw = true;
			EndInteraction = false;
			Tooltip = new InteractionTooltip(vi);
		}

		protected void DrawTask(GraphicsCache cache) {
			if(RequireRedraw) {
				GanttChartTaskPainter taskPainter = vi.GanttControl.Painter.ChartPainter.TaskPainter;
				// Bounds are rebuilt from the dates rather than taken from ShapeBounds, so the
				// preview shows the dates after any non-work-time snapping.
				RectangleF scheduledBounds = vi.CalcTaskScheduledBounds(TaskInfo, SchedulingInfo);
				RectangleF scheduledProgressBounds = TaskInfo.CalcVisibleProgressBounds(vi, scheduledBounds, Progress);
				taskPainter.DrawShape(cache, vi, TaskInfo, Rectangle.Round(scheduledBounds), false);
				taskPainter.DrawProgress(cache, vi, TaskInfo, Rectangle.Round(scheduledProgressBounds), false);
				taskPainter.DrawText(cache, vi, TaskInfo, true);
				RequireRedraw = false;
			}
		}

		public abstract void Process(GanttChartHitTest cht, Point mousePosition);

		/// <summary>
		/// Base teardown: hides the tooltip and clears TaskInfo, which ends InProcess; subclasses
		/// call it last, after their events.
		/// </summary>
		public virtual void End() {
			EndInteraction = true;
			Tooltip.Hide();
			TaskInfo = null;
		}

		public bool UpdateOnMouseMove() {
			return false;
		}

		public Rectangle TargetObjectBounds { get { return Rectangle.Round(ShapeBounds); } }
		
		/// <summary>
		/// Only the x position follows the bar; the progress width stays as it was.
		/// </summary>
		protected void UpdateProgressBounds() {
			ProgressBounds.X = ShapeBounds.X;
		}
		
		protected bool RequireRedraw {
			get;
			set;
		}

		/// <summary>
		/// Every date change marks the preview for repaint.
		/// </summary>
		protected void UpdateSchedulingInfo(DateTime startDate, DateTime finishDate) {
			SchedulingInfo.StartDate = startDate;
			SchedulingInfo.FinishDate = finishDate;
			RequireRedraw = true;
		}

		public abstract void AutoScrollUpdate(int changePixels);

		public abstract void Draw(GraphicsCache cache);

		public abstract void Cancel();
	}

	class TaskMove : TaskInteraction {
		/// <summary>
		/// The task's visual state before the drag, restored by EndCore.
		/// </summary>
		ObjectState taskState;
		public TaskMove(GanttChartViewInfo vi)
			: base(vi) {
		}

		public override bool AllowScrollContent() {
			return true;
		}

		public override void Start(GanttChartHitTest cht, Point mousePosition) {
			base.Start(cht, mousePosition);
			// Saved before the task is set to Pressed so that EndCore can put the earlier state
			// back.
			taskState = TaskInfo.State;
			vi.SetTaskInfoInteraction(Node, InteractionType.Move);
			vi.SetTaskInfoState(Node, ObjectState.Pressed);
			TaskMovingEventArgs ea = new TaskMovingEventArgs(Node, SchedulingInfo);
			vi.GanttControl.RaiseTaskMoveStarted(ea);
			// A handler can veto the drag before it begins; Cancel then ends it and InProcess
			// becomes false.
			if(ea.Cancel) {
				Cancel();
			}
		}

		void EndCore() {
			EndInteraction = true;
			vi.SetTaskInfoState(Node, taskState);
			vi.SetTaskInfoInteraction(Node, InteractionType.None);
		}

		/// <summary>
		/// EndCore has already set EndInteraction, so the Cancel call below returns at once; a
		/// cancel from the completed handler only skips the commit and raises no canceled event.
		/// </summary>
		public override void End() {
			EndCore();
			TaskMovingEventArgs ea = new TaskMovingEventArgs(Node, SchedulingInfo);
			vi.GanttControl.RaiseTaskMoveCompleted(ea);
			if(ea.Cancel) {
				Cancel();
			} else {
				// Only the new start date is committed; the rest of the scheduling info is passed
				// to the handlers.
				vi.GanttControl.InteractiveSetStart(Node, SchedulingInfo.StartDate);
				TaskMovedEventArgs e = new TaskMovedEventArgs(Node);
				vi.GanttControl.RaiseTaskMoved(e);
			}
			base.End();
		}

		public override void Cancel() {
			if(EndInteraction)
				return;
			EndCore();
			vi.GanttControl.InvalidateChart();
			TaskMoveCanceledEventArgs e = new TaskMoveCanceledEventArgs(Node);
			vi.GanttControl.RaiseTaskMoveCanceled(e);
			base.End();
		}

		public override void Process(GanttChartHitTest cht, Point mousePosition) {
			int position = ClipPositionByBounds(mousePosition.X);
			int change = position - CurrentCursorPosition;
			if(change == 0)
				return;
			if(vi.GanttControl.AllowMoveTask(Node)) {
				// Keeps the whole bar inside the content area. For example, with Left 100, Right
				// 600, Width 80, X 500 and change +50, X becomes min(520, 550), which is 520.
				ShapeBounds.X = Math.Max(vi.ContentBounds.Left, Math.Min(vi.ContentBounds.Right - ShapeBounds.Width, ShapeBounds.X + change));
				UpdateProgressBounds();
				UpdateSchedulingInfo();

				TaskMovingEventArgs ea = new TaskMovingEventArgs(Node, SchedulingInfo);
				vi.GanttControl.RaiseTaskMoving(ea);
				if(ea.Cancel) {
					Cancel();
				}
				vi.GanttControl.InvalidateChart();
			}
			// Updated even when moving is not allowed, so a forbidden move does not pile up into a
			// later jump.
			CurrentCursorPosition = position;
		}

		/// <summary>
		/// Derives the start from the bar's x position and the finish from the unchanged duration;
		/// a missing result becomes DateTime.MinValue.
		/// </summary>
		void UpdateSchedulingInfo() {
			DateTime startDate = vi.GetDateByPosition(ShapeBounds.X);
			DateTime finishDate = vi.GanttControl.CalcFinishDate(startDate, SchedulingInfo.Duration) ?? DateTime.MinValue;

			// In automatic mode, a start in non-work time is recomputed backward from the finish,
			// then a finish in non-work time is recomputed forward from the start.
			if(!vi.GanttControl.IsManualMode && vi.GanttControl.ScheduleCalculator.CheckNonWorkTime(startDate))
				startDate = vi.GanttControl.ScheduleCalculator.CalcStartDate(finishDate, SchedulingInfo.Duration) ?? DateTime.MinValue;
			if(!vi.GanttControl.IsManualMode && vi.GanttControl.ScheduleCalculator.CheckNonWorkTime(finishDate))
				finishDate = vi.GanttControl.ScheduleCalculator.CalcFinishDate(startDate, SchedulingInfo.Duration) ?? DateTime.MinValue;

			UpdateSchedulingInfo(startDate, finishDate);
		}

		/// <summary>
		/// The bar keeps its pixel bounds while the content scrolls, so only the dates are
		/// recomputed from them.
		/// </summary>
		public override void AutoScrollUpdate(int changePixels) {
			UpdateSchedulingInfo();
		}

		public override void Draw(GraphicsCache cache) {
			DrawTask(cache);
			// The task's own tooltip text wins when it is non-empty; otherwise the bar's display
			// text is used.
			var toolTipText = !string.IsNullOrEmpty(TaskInfo.Task.TooltipText) ? TaskInfo.Task.TooltipText : TaskInfo.Text;
			var captionStart = GanttLocalizer.Active.GetLocalizedString(GanttStringId.InteractionTooltipStartCaption);
			var captionFinish = GanttLocalizer.Active.GetLocalizedString(GanttStringId.InteractionTooltipFinishCaption); 
			// Falls back to the task's original dates when the scheduling info has none.
			var newStart = SchedulingInfo.StartDate ?? TaskInfo.StartDate;
			var newFinish = SchedulingInfo.FinishDate ?? TaskInfo.FinishDate;
			Tooltip.Show(cache, toolTipText, captionStart, captionFinish, newStart, newFinish);
		}

		public override Cursor Cursor {
			get {
				return GanttCursors.GanttControlCursors.Move;
			}
		}
	}

	class ChangeFinish : TaskInteraction {
		/// <summary>
		/// The task's visual state before the drag, restored by EndCore.
		/// </summary>
		ObjectState taskState;
		public ChangeFinish(GanttChartViewInfo vi)
			: base(vi) {
		}

		public override void Start(GanttChartHitTest cht, Point mousePosition) {
			base.Start(cht, mousePosition);
			vi.SetTaskInfoInteraction(Node, InteractionType.ChangeFinish);
			taskState = TaskInfo.State;
			vi.SetTaskInfoState(Node, ObjectState.Pressed);
			TaskFinishModificationEventArgs ea = new TaskFinishModificationEventArgs(Node, SchedulingInfo);
			vi.GanttControl.RaiseTaskFinishDateModificationStarted(ea);
			if(ea.Cancel) {
				Cancel();
			}
		}

		public override bool AllowScrollContent() {
			return true;
		}

		/// <summary>
		/// As in TaskMove, Cancel here is a no-op because EndCore ran first; the commit applies the
		/// recomputed duration, not the finish date.
		/// </summary>
		public override void End() {
			EndCore();
			TaskFinishModificationEventArgs ea = new TaskFinishModificationEventArgs(Node, SchedulingInfo);
			vi.GanttControl.RaiseTaskFinishModificationCompleted(ea);
			if(ea.Cancel) {
				Cancel();
			} else {
				vi.GanttControl.InteractiveSetDuration(Node, SchedulingInfo.Duration);
				TaskFinishModifiedEventArgs e = new TaskFinishModifiedEventArgs(Node);
				vi.GanttControl.RaiseTaskFinishDateModified(e);
			}
			base.End();
		}

		public override void Cancel() {
			if(EndInteraction)
				return;
			EndCore();
			vi.GanttControl.InvalidateChart();
			TaskFinishModificationCanceledEventArgs ea = new TaskFinishModificationCanceledEventArgs(Node);
			vi.GanttControl.RaiseTaskFinishModificationCanceled(ea);
			base.End();
		}
		
		void EndCore() {
			EndInteraction = true;
			vi.SetTaskInfoInteraction(Node, InteractionType.None);
			vi.SetTaskInfoState(Node, taskState);
		}

		public override void Process(GanttChartHitTest cht, Point mousePosition) {
			int position = ClipPositionByBounds(mousePosition.X);
			int change = position - CurrentCursorPosition;
			if(change == 0)
				return;
			if(vi.GanttControl.AllowResizeTask(Node)) {
				// Keeps the right edge between the content's left and right bounds. For example,
				// with X 300, a content Right of 600, Width 250 and change +80, Width becomes
				// min(300, 330), which is 300, so the edge stops at 600.
				ShapeBounds.Width = Math.Max(vi.ContentBounds.Left - ShapeBounds.X, Math.Min(vi.ContentBounds.Right - ShapeBounds.X, ShapeBounds.Width + change));
				UpdateProgressBounds();
				UpdateSchedulingInfo();

				TaskFinishModificationEventArgs ea = new TaskFinishModificationEventArgs(Node, SchedulingInfo);
				vi.GanttControl.RaiseTaskFinishModification(ea);
				if(ea.Cancel) {
					Cancel();
				}
				vi.GanttControl.InvalidateChart();
			}

			CurrentCursorPosition = position;
		}

		/// <summary>
		/// Moves the start with the scrolled content while keeping the right edge fixed on screen.
		/// For example, X 200, Width 100 and change 30 give X 170 and Width 130, so the right edge
		/// stays at 300.
		/// </summary>
		public override void AutoScrollUpdate(int changePixels) {
			ShapeBounds.X -= changePixels;
			ShapeBounds.Width += changePixels;
			UpdateProgressBounds();
			UpdateSchedulingInfo();
		}

		/// <summary>
		/// Reads both dates from the bar's edges, then derives the duration from them.
		/// </summary>
		void UpdateSchedulingInfo() {
			DateTime startDate = vi.GetDateByPosition(ShapeBounds.X);
			DateTime finishDate = vi.GetDateByPosition(ShapeBounds.Right);
			// In automatic mode a finish in non-work time is snapped using the previous duration;
			// if that yields no date, the pixel date is kept.
			if(!vi.GanttControl.IsManualMode && vi.GanttControl.ScheduleCalculator.CheckNonWorkTime(finishDate))
				finishDate =  vi.GanttControl.ScheduleCalculator.CalcFinishDate(startDate, SchedulingInfo.Duration) ?? finishDate;
			// The duration is recomputed after the snapping, so it matches the dates that are
			// displayed.
			SchedulingInfo.Duration = vi.GanttControl.CalcDuration(startDate, finishDate);
			UpdateSchedulingInfo(startDate, finishDate);
		}

		public override void Draw(GraphicsCache cache) {
			DrawTask(cache);
			var toolTipText = !string.IsNullOrEmpty(TaskInfo.Task.TooltipText) ? TaskInfo.Task.TooltipText : TaskInfo.Text;
			var captionFinish = GanttLocalizer.Active.GetLocalizedString(GanttStringId.InteractionTooltipFinishCaption); 
			var newFinish = SchedulingInfo.FinishDate ?? TaskInfo.FinishDate;
			Tooltip.Show(cache, toolTipText, captionFinish, newFinish);
		}

		public override Cursor Cursor {
			get {
				return GanttCursors.GanttControlCursors.Resize;
			}
		}
	}

	class ChangeProgress : TaskInteraction {
		public ChangeProgress(GanttChartViewInfo vi)
			: base(vi) {
		}

		/// <summary>
		/// Fraction of the bar covered by the progress rectangle, capped at 1; for example, 45 px
		/// over a 150 px bar gives 0.3.
		/// </summary>
		float CalcProgress() {
			return Math.Min(1f, ProgressBounds.Width / ShapeBounds.Width);
		}

		/// <summary>
		/// Scrolling is allowed only for partial progress on a bar that extends past either edge of
		/// the content.
		/// </summary>
		public override bool AllowScrollContent() {
			return Progress > 0 && Progress < 1 && (TaskInfo.ShapeBounds.Right > vi.ContentBounds.Right || TaskInfo.ShapeBounds.Left < vi.ContentBounds.Left);
		}

		public override void Start(GanttChartHitTest cht, Point mousePosition) {
			base.Start(cht, mousePosition);
			vi.SetTaskInfoInteraction(Node, InteractionType.ChangeProgress);
			// Hides the system cursor for the duration of the drag; EndCore shows it again on both
			// the End and the Cancel path.
			System.Windows.Forms.Cursor.Hide();

			TaskProgressModificationEventArgs ea = new TaskProgressModificationEventArgs(Node, TaskInfo.Progress);
			vi.GanttControl.RaiseTaskProgressModificationStarted(ea);
			if(ea.Cancel) {
				Cancel();
			}
		}

		public override void Process(GanttChartHitTest cht, Point mousePosition) {
			int position = ClipPositionByBounds(mousePosition.X);
			int change = position - CurrentCursorPosition;
			if(change == 0)
				return;
			// Stored before the permission check, so deltas that are not allowed are dropped.
			CurrentCursorPosition = position;
			if(vi.GanttControl.AllowChangedTaskProgress(Node)) {
				// Progress width stays between 0 and the bar width.
				ProgressBounds.Width = Math.Max(0, Math.Min(ShapeBounds.Width, ProgressBounds.Width + change));
				Progress = CalcProgress();
				TaskProgressModificationEventArgs ea = new TaskProgressModificationEventArgs(Node, Progress);
				vi.GanttControl.RaiseTaskProgressModification(ea);
				// A handler may replace the value; anything above 1 is capped.
				Progress = Math.Min(1f, ea.CurrentProgress);
				if(ea.Cancel)
					Cancel();
				vi.GanttControl.InvalidateChart();
			}
		}

		/// <summary>
		/// Compensates the stored cursor position for scrolled pixels. For example, a cursor at 400
		/// with a scroll of 20 is stored as 380, so a mouse still at 400 yields +20 and widens the
		/// progress by 20 px.
		/// </summary>
		public override void AutoScrollUpdate(int changePixels) {
			CurrentCursorPosition -= changePixels;
		}

		/// <summary>
		/// Only the progress and the text are repainted; the bar shape itself is left as it is.
		/// </summary>
		public override void Draw(GraphicsCache cache) {
			GanttChartTaskPainter taskPainter = vi.GanttControl.Painter.ChartPainter.TaskPainter;
			RectangleF scheduledBounds = vi.CalcTaskScheduledBounds(TaskInfo, SchedulingInfo);
			RectangleF scheduledProgressBounds = TaskInfo.CalcVisibleProgressBounds(vi, scheduledBounds, Progress);
			taskPainter.DrawProgress(cache, vi, TaskInfo, Rectangle.Round(scheduledProgressBounds), false);
			taskPainter.DrawText(cache, vi, TaskInfo, false);

			var toolTipText = !string.IsNullOrEmpty(TaskInfo.Task.TooltipText) ? TaskInfo.Task.TooltipText : TaskInfo.Text;
			var caption = GanttLocalizer.Active.GetLocalizedString(GanttStringId.InteractionTooltipProgressCaption);		  
			// Percent rounded to one decimal; for example, 0.4567 is shown as 45.7%.
			var text = string.Format("{0}%", Math.Round(Progress * 100, 1));
			Tooltip.Show(cache, toolTipText, caption, text);
		}

		public override void End() {
			EndCore();
			TaskProgressModificationEventArgs ea = new TaskProgressModificationEventArgs(Node, Progress);
			vi.GanttControl.RaiseTaskProgressModificationCompleted(ea);
			// The completed handler's value is committed as given, without the cap used during the
			// drag.
			Progress = ea.CurrentProgress;
			if(ea.Cancel) {
				Cancel();
			} else {
				vi.GanttControl.InteractiveSetProgress(Node, Progress);
				TaskProgressModifiedEventArgs e = new TaskProgressModifiedEventArgs(Node, Progress);
				vi.GanttControl.RaiseTaskProgressModified(e);
			}
			base.End();
		}
		/// <summary>
		/// Restores the cursor but no visual state, since Start did not set the task to Pressed.
		/// </summary>
		void EndCore() {
			System.Windows.Forms.Cursor.Show();
			EndInteraction = true;
			vi.SetTaskInfoInteraction(Node, InteractionType.None);
		}
		public override void Cancel() {
			if(EndInteraction)
				return;
			EndCore();
			vi.GanttControl.InvalidateChart();
			TaskProgressModificationCanceledEventArgs ea = new TaskProgressModificationCanceledEventArgs(Node, Progress);
			vi.GanttControl.RaiseTaskProgressModificationCanceled(ea);
			base.End();
		}

		public override Cursor Cursor {
			get {
				return GanttCursors.GanttControlCursors.Progress;
			}
		}
	}
}
