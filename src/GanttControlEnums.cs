/*
 * Declares the control's public option enums and the delegate types for its custom-draw,
 * custom-calc, popup, tooltip, splitter and task-editing events; each delegate takes the sender
 * and its own event-args type.
 */
namespace DevExpress.XtraGantt {
	public enum ChangeType { Create, Remove, Modify }
	public delegate void CustomCalcTaskDependencyEventHandler(object sender, CustomCalcTaskDependencyEventArgs e);
	public delegate void CustomDrawTaskDependencyEventHandler(object sender, CustomDrawTaskDependencyEventArgs e);
	public delegate void CustomDrawTaskEventHandler(object sender, CustomDrawTaskEventArgs e);
	public delegate void CustomDrawTimescaleColumnEventHandler(object sender, CustomDrawTimescaleColumnEventArgs e);
	public delegate void CustomTaskDisplayTextEventHandler(object sender, CustomTaskDisplayTextEventArgs e);
	public delegate void CustomTaskProgressEventHandler(object sender, CustomTaskProgressEventArgs e);
	public delegate void CustomTaskSchedulingEventHandler(object sender, CustomTaskSchedulingEventArgs e);
	public enum GanttDependencyDisplayMode { UnderTasks, OverTasks }
	public enum DependencyType { FinishToStart, FinishToFinish, StartToFinish, StartToStart }
	public enum GanttFixedPanel { Default, Tree, Chart, None }
	public enum GanttPanelVisibility { Default, Tree, Chart, Both }
	public delegate void GanttTaskPopupMenuShowingEventHandler(object sender, GanttTaskPopupMenuShowingEventArgs e);
	public delegate void GanttTaskToolTipShowingEventHandler(object sender, GanttTaskToolTipShowingEventArgs e);
	/// <summary>
	/// Units are listed from the finest to the coarsest, millisecond through year.
	/// </summary>
	public enum GanttTimescaleUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, HalfYear, Year }
	public enum GanttZoomMode { Default, FixedIntervals, Smooth }
	public enum InteractionTooltipLocation { Default, TopLeft, TopRight, BottomLeft, BottomRight, None }
	public delegate void RequestTimescaleRulersEventHandler(object sender, RequestTimescaleRulersEventArgs e);
	public delegate void SplitterPositionChangingEventHandler(object sender, SplitterPositionChangingEventArgs e);
	/// <summary>
	/// The in-progress dependency handler receives the cancelable args, while the canceled and
	/// modified handlers receive the plain args.
	/// </summary>
	public delegate void TaskDependencyModificationCanceledEventHandler(object sender, TaskDependencyModificationEventArgs e);
	public delegate void TaskDependencyModificationEventHandler(object sender, TaskDependencyModificationCancelEventArgs e);
	public delegate void TaskDependencyModifiedEventHandler(object sender, TaskDependencyModificationEventArgs e);
	/// <summary>
	/// The finish args carry the node and the scheduling info and are built at drag start, on each
	/// change and at completion, where Cancel stops the drag or skips the commit.
	/// </summary>
	public delegate void TaskFinishModificationCanceledEventHandler(object sender, TaskFinishModificationCanceledEventArgs e);
	public delegate void TaskFinishModificationEventHandler(object sender, TaskFinishModificationEventArgs e);
	public delegate void TaskFinishModifiedEventHandler(object sender, TaskFinishModifiedEventArgs e);
	/// <summary>
	/// TaskMovingEventArgs is built at drag start, on each move and at completion; Moved follows
	/// the applied start date and Canceled follows an abandoned drag.
	/// </summary>
	public delegate void TaskMoveCanceledEventHandler(object sender, TaskMoveCanceledEventArgs e);
	public delegate void TaskMovedEventHandler(object sender, TaskMovedEventArgs e);
	public delegate void TaskMovingEventHandler(object sender, TaskMovingEventArgs e);
	/// <summary>
	/// A progress handler may replace the value through CurrentProgress; during the drag the
	/// replacement is capped at 1.
	/// </summary>
	public delegate void TaskProgressModificationCanceledEventHandler(object sender, TaskProgressModificationCanceledEventArgs e);
	public delegate void TaskProgressModificationEventHandler(object sender, TaskProgressModificationEventArgs e);
	public delegate void TaskProgressModifiedEventHandler(object sender, TaskProgressModifiedEventArgs e);
}
