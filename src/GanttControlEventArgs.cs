/*
 * Defines the argument objects a Gantt control hands to event handlers. These cover task moves,
 * finish and progress edits, dependency edits, custom scheduling and progress, custom drawing,
 * display text, tooltips and popup menus. It also holds hit-test results and a helper that builds
 * per-row chart task infos. Cancelable "-ing" arguments expose writable current values, held in a
 * GanttTaskSchedulingInfo or a field, while "Original" values are read from the task's stored
 * schedule whenever they are accessed. The scheduling and progress arguments are reused through
 * Init and CleanUp guarded by an isBusy flag. Drawing arguments route every draw call to either
 * the screen painter or the print painter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraGantt.Utils;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Painter;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraTreeList.Internal;
namespace DevExpress.XtraGantt {
	using System.Drawing.Drawing2D;
	using DevExpress.XtraGantt.Internal.Scheduling;
	using DevExpress.XtraGantt.Internal;
	#region Task Modification Event Args
	/// <summary>
	/// Base for task-editing events: it holds only the node, and ProcessedTask resolves the task
	/// from that node on every read.
	/// </summary>
	public class TaskModificationEventArgs : EventArgs {
		GanttControlNode processedNode;

		internal TaskModificationEventArgs(GanttControlNode node) {
			this.processedNode = node;
		}
		public GanttControlNode ProcessedNode {
			get { return processedNode; }
		}
		public GanttControlTask ProcessedTask {
			// The null-conditional means a null node yields a null task instead of an exception.
			get { return ProcessedNode?.GetTask(); }
		}
	}
	/// <summary>
	/// Cancel starts false, so the edit is only vetoed when a handler sets it to true.
	/// </summary>
	public class TaskModificationCancelEventArgs : TaskModificationEventArgs {
		internal TaskModificationCancelEventArgs(GanttControlNode node) : base(node) {
		}
		public bool Cancel { get; set; }
	}
	#endregion
	#region TaskDependencyModification Event Args
	/// <summary>
	/// Not derived from EventArgs. It carries both the current successor and the original
	/// successor, so a handler can compare the two when an edit retargets a link.
	/// </summary>
	public class TaskDependencyModificationEventArgs {
		GanttControlNode predecessorNode;
		GanttControlNode successorNode;
		GanttControlNode originalSuccessorNode;
		DependencyType type;
		ChangeType change;
		internal TaskDependencyModificationEventArgs(GanttControlNode predecessorNode, GanttControlNode successorNode, GanttControlNode originalSuccessorNode, DependencyType type, ChangeType change) {
			this.predecessorNode = predecessorNode;
			this.successorNode = successorNode;
			this.type = type;
			this.change = change;
			this.originalSuccessorNode = originalSuccessorNode;
		}
		public GanttControlTask SuccessorTask {
			get { return SuccessorNode?.GetTask(); }
		}
		public GanttControlTask PredecessorTask {
			get { return PredecessorNode?.GetTask(); }
		}
		public GanttControlNode PredecessorNode { get { return predecessorNode; } }
		public GanttControlNode SuccessorNode { get { return successorNode; } }
		public DependencyType Type { get { return type; } }
		public ChangeType ChangeType { get { return change; } }
		public GanttControlNode OriginalSuccessorNode { get { return originalSuccessorNode; } }
		public GanttControlTask OriginalSuccessorTask {
			get { return OriginalSuccessorNode?.GetTask(); }
		}
	}
	public class TaskDependencyModificationCancelEventArgs : TaskDependencyModificationEventArgs {
		bool allow;
		/// <summary>
		/// The caller supplies the initial Allow value; handlers may change Allow and Cancel
		/// independently, and both are read back as separate flags.
		/// </summary>
		internal TaskDependencyModificationCancelEventArgs(GanttControlNode predecessorNode, GanttControlNode successorNode, GanttControlNode originalSuccessorNode, DependencyType type, ChangeType change, bool allow) : base(predecessorNode, successorNode, originalSuccessorNode, type, change) {
			this.allow = allow;
		}
		public bool Cancel { get; set; }
		public bool Allow { get { return allow; } set { allow = value; } }
	}
	#endregion
	#region TaskProgress Modification EventArgs
	public class TaskProgressModifiedEventArgs : TaskModificationEventArgs {
		float currentProgress;
		internal TaskProgressModifiedEventArgs(GanttControlNode node, float currentProgress) : base(node) {
			this.currentProgress = currentProgress;
		}
		public float CurrentProgress { get { return currentProgress; } }
		/// <summary>
		/// Reads the task's stored Progress at access time, so it differs from CurrentProgress only
		/// while the new value has not been written to the task. It requires a non-null node and
		/// task.
		/// </summary>
		public float OriginalProgress { get { return ProcessedTask.Progress; } }
	}
	public class TaskProgressModificationCanceledEventArgs : TaskProgressModifiedEventArgs {
		internal TaskProgressModificationCanceledEventArgs(GanttControlNode node, float currentProgress) : base(node, currentProgress) {
		}
	}
	public class TaskProgressModificationEventArgs : TaskModificationCancelEventArgs {
		float currentProgress;
		internal TaskProgressModificationEventArgs(GanttControlNode node, float currentProgress) : base(node) {
			this.currentProgress = currentProgress;
		}
		/// <summary>
		/// Unlike in TaskProgressModifiedEventArgs, CurrentProgress is writable here, so a handler
		/// can substitute the proposed value.
		/// </summary>
		public float CurrentProgress { get { return currentProgress; } set { currentProgress = value; } }
		public float OriginalProgress { get { return ProcessedTask.Progress; } }
	}
	#endregion
	#region TaskFinish Modification EventArgs
	public class TaskFinishModifiedEventArgs : TaskModificationEventArgs {
		internal TaskFinishModifiedEventArgs(GanttControlNode node) : base(node) {
		}
		public DateTime? OriginalTaskFinish { get { return ProcessedTask.ScheduledFinishDate; } }
	}
	public class TaskFinishModificationCanceledEventArgs : TaskFinishModifiedEventArgs {
		internal TaskFinishModificationCanceledEventArgs(GanttControlNode node) : base(node) {
		}
	}
	public class TaskFinishModificationEventArgs : TaskModificationCancelEventArgs {
		GanttTaskSchedulingInfo schedulingInfo;
		internal TaskFinishModificationEventArgs(GanttControlNode node, GanttTaskSchedulingInfo schedulingInfo) : base(node) {
			this.schedulingInfo = schedulingInfo;
		}
		public DateTime? OriginalTaskFinish { get { return ProcessedTask.ScheduledFinishDate; } }
		/// <summary>
		/// The setter keeps finish and duration consistent by recomputing Duration from the
		/// unchanged StartDate and the new finish with the control's ScheduleCalculator. The result
		/// therefore follows whatever duration rules that calculator applies.
		/// </summary>
		public DateTime? CurrentTaskFinish {
			get { return schedulingInfo.FinishDate; }
			set {
				schedulingInfo.FinishDate = value;
				schedulingInfo.Duration = ProcessedNode.GanttControl.ScheduleCalculator.CalcDuration(schedulingInfo.StartDate, value);
			}
		}
	}
	#endregion
	#region TaskMoved EventArgs
	public class TaskMovedEventArgs : TaskModificationEventArgs {
		internal TaskMovedEventArgs(GanttControlNode node) : base(node) {
		}
		public DateTime? OriginalTaskStart { get { return ProcessedTask.ScheduledStartDate; } }
		public DateTime? OriginalTaskFinish { get { return ProcessedTask.ScheduledFinishDate; } }
	}
	public class TaskMoveCanceledEventArgs : TaskMovedEventArgs {
		internal TaskMoveCanceledEventArgs(GanttControlNode node) : base(node) {
		}
	}
	public class TaskMovingEventArgs : TaskModificationCancelEventArgs {
		GanttTaskSchedulingInfo schedulingInfo;
		internal TaskMovingEventArgs(GanttControlNode node, GanttTaskSchedulingInfo schedulingInfo) : base(node) {
			this.schedulingInfo = schedulingInfo;
		}
		public DateTime? OriginalTaskStart { get { return ProcessedTask.ScheduledStartDate; } }
		public DateTime? OriginalTaskFinish { get { return ProcessedTask.ScheduledFinishDate; } }
		/// <summary>
		/// Unlike CurrentTaskFinish in TaskFinishModificationEventArgs, these setters write start
		/// and finish independently and do not recompute the duration.
		/// </summary>
		public DateTime? CurrentTaskStart { get { return schedulingInfo.StartDate; } set { schedulingInfo.StartDate = value; } }
		public DateTime? CurrentTaskFinish { get { return schedulingInfo.FinishDate; } set { schedulingInfo.FinishDate = value; } }
	}
	#endregion
	/// <summary>
	/// Gives handlers the chart's ruler collection to edit, and the pixel width of a timescale unit
	/// to size it; the view info itself stays private.
	/// </summary>
	public class RequestTimescaleRulersEventArgs : EventArgs {
		public RequestTimescaleRulersEventArgs(GanttChartViewInfo chartInfo) {
			ChartInfo = chartInfo;
		}
		GanttChartViewInfo ChartInfo { get; set; }
		public double GetTimescaleUnitWidth(GanttTimescaleUnit unit) {
			return ChartInfo.RulerCalculator.GetTimescaleUnitWidth(unit);
		}
		public GanttTimescaleRulerCollection TimescaleRulers { get { return ChartInfo.Rulers; } }
	}
	/// <summary>
	/// Reused argument object for custom scheduling; its date properties read and write the bound
	/// task directly, with no buffering.
	/// </summary>
	public class CustomTaskSchedulingEventArgs {
		bool isBusy;
		GanttControlTask task;
		/// <summary>
		/// With no task bound, every getter returns null, Node and Row are null, and setters are
		/// ignored.
		/// </summary>
		public CustomTaskSchedulingEventArgs() {
			Cancel = false;
		}
		internal CustomTaskSchedulingEventArgs(GanttControlTask task) {
			Cancel = false;
			this.task = task;
		}
		/// <summary>
		/// If this instance is already in use (for example, a handler triggers scheduling of
		/// another task), a fresh instance is returned so the outer handler's task is not
		/// overwritten. Otherwise the instance is rebound, Cancel is reset and it is marked busy.
		/// Every Init must be paired with CleanUp; without it, each later call allocates a new
		/// object.
		/// </summary>
		internal CustomTaskSchedulingEventArgs Init(GanttControlTask task) {
			if(isBusy)
				return new CustomTaskSchedulingEventArgs(task);
			this.task = task;
			Cancel = false;
			isBusy = true;
			return this;
		}
		public DateTime? StartDate {
			get {
				return task?.ScheduledStartDate;
			}
			// Writes go straight to the task's ScheduledStartDate, so the change is visible
			// immediately to anything reading the task.
			set {
				if(task != null)
					task.ScheduledStartDate = value;
			}
		}
		public TimeSpan? Duration {
			get {
				return task?.ScheduledDuration;
			}
			set {
				if(task != null)
					task.ScheduledDuration = value;
			}
		}
		public DateTime? FinishDate {
			get {
				return task?.ScheduledFinishDate;
			}
			set {
				if(task != null)
					task.ScheduledFinishDate = value;
			}
		}
		public GanttControlNode Node {
			get { return task?.Node; }
		}
		public object Row {
			get {
				// The bound data row is looked up by the node's Id on the node's control, and is
				// null when there is no task.
				return Node?.GanttControl.GetRow(Node.Id);
			}
		}
		public bool Cancel { get; set; }
		/// <summary>
		/// Releases the task and the busy flag so the next Init can reuse this instance.
		/// </summary>
		internal void CleanUp() {
			task = null;
			isBusy = false;
		}
	}
	public class CustomTaskProgressEventArgs {
		bool isBusy;
		GanttControlTask task;
		public CustomTaskProgressEventArgs() { }
		internal CustomTaskProgressEventArgs(GanttControlTask task) {
			this.task = task;
		}
		/// <summary>
		/// Same reuse pattern as CustomTaskSchedulingEventArgs.Init: a fresh instance is returned
		/// when this one is busy, otherwise this one is rebound and marked busy.
		/// </summary>
		internal CustomTaskProgressEventArgs Init(GanttControlTask task) {
			if(isBusy)
				return new CustomTaskProgressEventArgs(task);
			this.task = task;
			isBusy = true;
			return this;
		}
		public float Progress {
			get {
				if(task != null)
					return task.Progress;
				// -1 signals that no task is bound, since a bound task supplies its own Progress
				// value.
				return -1f;
			}
			set {
				if(task != null)
					task.Progress = value;
			}
		}
		public GanttControlNode Node {
			get { return task?.Node; }
		}
		internal void CleanUp() {
			task = null;
			isBusy = false;
		}
	}
	/// <summary>
	/// Base for custom-draw events; Handled tells the caller whether drawing already happened or
	/// was taken over by a handler.
	/// </summary>
	public class CustomDrawEventArgs : EventArgs {
		Action defaultDraw;
		public CustomDrawEventArgs(GraphicsCache cache, Action defaultDraw) {
			Cache = cache;
			this.defaultDraw = defaultDraw;
		}
		public bool Handled { get; set; }
		public GraphicsCache Cache { get; }
		/// <summary>
		/// Runs the action at most once per argument object. The first call sets Handled before
		/// drawing, so later calls do nothing, and a handler that sets Handled itself suppresses it
		/// as well. A null action is skipped and leaves Handled unchanged.
		/// </summary>
		protected void DoDraw(Action customDraw) {
			if(customDraw != null && !Handled) {
				Handled = true;
				customDraw();
			}
		}
		/// <summary>
		/// When the constructor received a null defaultDraw, this does nothing.
		/// </summary>
		public virtual void DefaultDraw() {
			DoDraw(defaultDraw);
		}
	}
	public class CustomDrawTimescaleColumnEventArgs : CustomDrawEventArgs {
		internal CustomDrawTimescaleColumnEventArgs(GraphicsCache cache, GanttChartViewInfo chartInfo, GanttTimescaleColumn column, Action defaultDraw) : base(cache, defaultDraw) {
			ChartInfo = chartInfo;
			Column = column;
		}
		GanttChartViewInfo ChartInfo { get; }
		GanttChartPainter Painter {
			get { return ChartInfo.GanttControl.Painter.ChartPainter; }
		}
		public GanttTimescaleColumn Column { get; }
		/// <summary>
		/// DrawHeader and DrawBackground call the painter directly and neither read nor set
		/// Handled, so they can be combined freely with custom drawing.
		/// </summary>
		public void DrawHeader() {
			this.Painter.DrawColumnHeader(Cache, ChartInfo, Column);
		}
		public void DrawBackground() {
			this.Painter.DrawColumnBackground(Cache, ChartInfo, Column);
		}
		/// <summary>
		/// Converts a date into a horizontal coordinate on the chart, so a handler can place its
		/// own marks within the column.
		/// </summary>
		public double GetPosition(DateTime date) {
			return ChartInfo.GetPositionByDate(date);
		}
	}
	public class CustomDrawTaskEventArgs : CustomDrawEventArgs {
		DrawingContext context;
		internal CustomDrawTaskEventArgs(GraphicsCache cache, GanttChartViewInfo chartInfo, GanttChartTaskInfo info, Action defaultDraw, DrawingContext context = DrawingContext.Regular) : base(cache, defaultDraw) {
			Info = info;
			ChartInfo = chartInfo;
			this.context = context;
		}
		GanttChartViewInfo ChartInfo { get; }
		GanttChartPainter Painter {
			get {
				// Printing uses the control's print painter and every other context uses the
				// screen painter, so the same handler code draws correctly in both.
				return context == DrawingContext.Printing ? Control.PrintPainter.ChartPainter : Control.Painter.ChartPainter;
			}
		}
		GanttControl Control => ChartInfo.GanttControl;
		public GanttChartTaskInfo Info { get; }
		public GanttControlNode Node {
			get { return Info.Node; }
		}
		public GanttChartTaskAppearance Appearance {
			get { return Info.Appearance; }
		}
		public DateTime? StartDate {
			get { return Info.StartDate; }
		}
		public DateTime? FinishDate {
			get { return Info.FinishDate; }
		}
		public TimeSpan? Duration {
			get { return Info.Duration; }
		}
		public float Progress {
			get {
				return Info.Progress;
			}
		}
		public ObjectState State {
			get {
				return Info.State;
			}
		}
		public void DrawShape() {
			this.Painter.TaskPainter.DrawShape(Cache, ChartInfo, Info);
		}
		/// <summary>
		/// Draws the task shape in bounds supplied by the caller with an explicit progress, instead
		/// of the shape's own bounds and progress.
		/// </summary>
		public void DrawShape(RectangleF bounds, float progress) {
			this.Painter.TaskPainter.DrawShape(Cache, ChartInfo, Info, bounds, progress);
		}
		/// <summary>
		/// Draws the shape with the span between the two dates passed to the painter as an
		/// interruption.
		/// </summary>
		public void DrawShape(DateTime interruptionStart, DateTime interruptionFinish) {
			this.Painter.TaskPainter.DrawShape(Cache, ChartInfo, Info, interruptionStart, interruptionFinish);
		}
		public void DrawBaseline() {
			this.Painter.TaskPainter.DrawBaseline(Cache, ChartInfo, Info, true);
		}
		public void DrawBaseline(RectangleF bounds) {
			// The supplied bounds are clipped to the visible chart area through GetVisibleBounds
			// before the baseline is drawn.
			this.Painter.TaskPainter.DrawBaseline(Cache, ChartInfo, Info, ChartInfo.GetVisibleBounds(bounds));
		}
		public void DrawRightText() {
			this.Painter.TaskPainter.DrawRightText(Cache, ChartInfo, Info, true);
		}
		public void DrawLeftText() {
			this.Painter.TaskPainter.DrawLeftText(Cache, ChartInfo, Info);
		}
		/// <summary>
		/// The text overloads that take bounds draw into the caller's rectangle instead of the
		/// layout stored in Info.
		/// </summary>
		public void DrawRightText(RectangleF bounds) {
			this.Painter.TaskPainter.DrawRightText(Cache, bounds, ChartInfo, Info, true);
		}
		public void DrawLeftText(RectangleF bounds) {
			this.Painter.TaskPainter.DrawLeftText(Cache, bounds, ChartInfo, Info);
		}
		public void DrawInsideText() {
			this.Painter.TaskPainter.DrawInsideText(Cache, ChartInfo, Info, true);
		}
	}
	public class CustomDrawTaskDependencyEventArgs : CustomDrawEventArgs {
		DrawingContext context;
		/// <summary>
		/// Passes null as the default draw and overrides DefaultDraw instead, so the painter is
		/// resolved from the drawing context at the moment DefaultDraw is called.
		/// </summary>
		internal CustomDrawTaskDependencyEventArgs(GraphicsCache cache, GanttChartViewInfo chartInfo, GanttTaskDependencyInfo info, DrawingContext context = DrawingContext.Regular) : base(cache, null) {
			ChartInfo = chartInfo;
			Info = info;
			this.context = context;
		}

		GanttChartViewInfo ChartInfo { get; }

		GanttChartPainter Painter {
			get {
				return context == DrawingContext.Printing ? Gantt.PrintPainter.ChartPainter : Gantt.Painter.ChartPainter;
			}
		}
		GanttControl Gantt => ChartInfo.GanttControl;

		GanttTaskDependencyInfo Info { get; }
		public GanttControlNode PredecessorNode {
			get { return Info.Dependency.Predecessor; }
		}
		public GanttControlNode SuccessorNode {
			get { return Info.Dependency.Successor; }
		}
		/// <summary>
		/// The line segments computed for the connector, exposed as the live list from the
		/// dependency info.
		/// </summary>
		public List<RectangleF> Lines {
			get { return Info.Lines; }
		}
		public GanttChartItemAppearance Appearance {
			get { return Info.Appearance; }
		}
		public ObjectState State {
			get {
				return Info.State;
			}
		}
		public override void DefaultDraw() {
			DoDraw(() => this.Painter.DependencyPainter.Draw(Cache, ChartInfo, Info));
		}
	}
	public class CustomTaskDisplayTextEventArgs : EventArgs {
		internal CustomTaskDisplayTextEventArgs(GanttChartTaskInfo taskInfo) {
			TaskInfo = taskInfo;
		}
		public GanttControlNode Node {
			get { return TaskInfo.Node; }
		}
		public GanttChartTaskInfo TaskInfo { get; }
		public string LeftText {
			get { return TaskInfo.LeftText; }
			set { TaskInfo.LeftText = value; }
		}
		public string InsideText {
			get { return TaskInfo.InsideText; }
			set { TaskInfo.InsideText = value; }
		}
		public string RightText {
			// RightText maps to TaskInfo.Text, not to a separate right-text field.
			get { return TaskInfo.Text; }
			set { TaskInfo.Text = value; }
		}
	}
	public class GanttTaskToolTipShowingEventArgs : EventArgs {
		public GanttTaskToolTipShowingEventArgs(GanttChartTaskInfo taskInfo) {
			Info = taskInfo;
		}
		public GanttControlNode Node {
			get { return Info.Node; }
		}
		public GanttChartTaskInfo Info { get; }
		/// <summary>
		/// Text and SuperTip start unset; the handler fills in whichever one it wants shown.
		/// </summary>
		public string Text { get; set; }
		public SuperToolTip SuperTip { get; set; }
	}
	public class GanttTaskPopupMenuShowingEventArgs : CancelEventArgs {
		public GanttTaskPopupMenuShowingEventArgs(GanttChartTaskInfo taskInfo, GanttPopupMenu popupMenu) {
			Info = taskInfo;
			PopupMenu = popupMenu;
		}
		public GanttControlNode Node {
			get { return Info.Node; }
		}
		public GanttChartTaskInfo Info { get; }
		GanttPopupMenu PopupMenu { get; }
		public DevExpress.Utils.Menu.DXMenuItemCollection Items {
			// Requires the popup's Menu to be a DXSubMenuItem, otherwise the cast throws; items
			// added here go directly into that menu.
			get { return ((DevExpress.Utils.Menu.DXSubMenuItem)PopupMenu.Menu).Items; }
		}
	}
	/// <summary>
	/// Reused across dependency calculations: Initialize resets Lines, ArrowBounds, RotateArrow and
	/// Handled, so output from one dependency never carries over to the next. Handlers fill Lines
	/// and the arrow geometry and set Handled.
	/// </summary>
	public class CustomCalcTaskDependencyEventArgs : EventArgs {
		GanttControlTask successorTask;
		GanttControlTask predecessorTask;
		public DependencyType DependencyType { get { return dependencyType; } }
		/// <summary>
		/// These getters use .Value, so they throw InvalidOperationException when the corresponding
		/// scheduled value on the task is null.
		/// </summary>
		public DateTime SuccessorStartDate { get { return successorTask.ScheduledStartDate.Value; } }
		public DateTime SuccessorFinishDate { get { return successorTask.ScheduledFinishDate.Value; } }
		public TimeSpan SuccessorDuration { get { return successorTask.ScheduledDuration.Value; } }
		public DateTime PredecessorStartDate { get { return predecessorTask.ScheduledStartDate.Value; } }
		public DateTime PredecessorFinishDate { get { return predecessorTask.ScheduledFinishDate.Value; } }
		public TimeSpan PredecessorDuration { get { return predecessorTask.ScheduledDuration.Value; } }
		public bool Handled { get; set; }
		public List<RectangleF> Lines { get; } = new List<RectangleF>();
		public Rectangle ArrowBounds { get; set; }
		public RotateFlipType RotateArrow { get; set; }
		DependencyType dependencyType;
		internal void Initialize(GanttControlTask successorTask, GanttControlTask predecessorTask, DependencyType type) {
			Lines.Clear();
			ArrowBounds = Rectangle.Empty;
			RotateArrow = RotateFlipType.RotateNoneFlipNone;
			Handled = false;
			dependencyType = type;
			this.successorTask = successorTask;
			this.predecessorTask = predecessorTask;
		}
	}
	#region HitInfo
	public class GanttControlHitInfo {
		#region Properties
		public DevExpress.XtraTreeList.TreeListHitTest TreeListHitTest { get; set; }
		public GanttChartHitTest ChartHitTest { get; set; }
		public GanttSplitterHitTest SplitterHitTest { get; set; }
		public Boolean InTreeList { get { return TreeListHitTest != null; } }
		public Boolean InChart { get { return ChartHitTest != null; } }
		public Boolean InSplitter { get { return SplitterHitTest != null; } }
		#endregion
		/// <summary>
		/// Reports whether another hit falls in the same area as this one, and a null argument
		/// counts as a match. Areas are checked in the order tree list, chart, splitter. For
		/// example, if this hit is in the chart and the other is in the tree list, the result is
		/// false. If this hit is in none of the areas, the result is whether the other hit is in
		/// the splitter.
		/// </summary>
		internal bool CheckHitInfo(GanttControlHitInfo hitInfo) {
			if(hitInfo == null)
				return true;
			if(InTreeList)
				return hitInfo.InTreeList;
			if(InChart)
				return hitInfo.InChart;
			return hitInfo.InSplitter;
		}
	}
	public class GanttChartHitTest : ITreeListHitTest {
		#region Properties
		public Boolean InsideTaskShape { get; set; }
		public Boolean InsideLeftPoint { get; set; }
		public Boolean InsideRightPoint { get; set; }
		public Boolean InsideTimescaleHeader { get; set; }
		public Boolean InsideDependency { get; set; }
		public Boolean InsideDependencyArrow { get; set; }
		public GanttChartItemInfo ItemInfo { get; set; }
		public RowInfo RowInfo { get; set; }
		#endregion
		/// <summary>
		/// A shared instance with every flag false and no item or row info.
		/// </summary>
		public static GanttChartHitTest Empty = new GanttChartHitTest();
	}
	public class GanttSplitterHitTest : ITreeListHitTest {
	}
	#endregion
	#region GanttChartItemsInfoCreator
	/// <summary>
	/// Builds and caches a GanttChartTaskInfo for each visible row, choosing the info kind and
	/// appearance from the task, and lets handlers customize the display text.
	/// </summary>
	public class GanttChartItemsInfoCreator {
		#region fields & properties
		protected GanttControl control;
		protected GanttChartViewInfo vi;
		#endregion
		public GanttChartItemsInfoCreator(GanttChartViewInfo vi) {
			this.vi = vi;
			control = vi.GanttControl;
		}
		GanttChartTaskInfo CreateTaskItemInfo(GanttControlTask task) {
			// The summary check comes first, so a summary task is drawn as a summary even when it
			// also reports IsMilestone.
			if(task.Type == GanttControlTaskType.SummaryTask)
				return CreateSummaryTaskInfo(task);
			else if(task.IsMilestone)
				return CreateMilestoneInfo(task);
			return CreateTaskInfo(task);
		}
		protected virtual GanttChartTaskInfo CreateTaskInfo(GanttControlTask task) {
			GanttChartTaskInfo info = new GanttChartTaskInfo(task);
			// Copies the control's task appearance into the new info, so later edits to one do not
			// change the other.
			info.Appearance.Assign(control.Appearance.Task);
			return info;
		}
		protected virtual GanttChartMilestoneInfo CreateMilestoneInfo(GanttControlTask task) {
			GanttChartMilestoneInfo info = new GanttChartMilestoneInfo(task);
			info.Appearance.Assign(control.Appearance.Milestone);
			return info;
		}
		protected virtual GanttChartTaskInfo CreateSummaryTaskInfo(GanttControlTask task) {
			GanttChartSummaryTaskInfo info = new GanttChartSummaryTaskInfo(task);
			info.Appearance.Assign(control.Appearance.SummaryTask);
			return info;
		}
		/// <summary>
		/// Rows whose node has no task, or whose task is not ready, get no info.
		/// CustomTaskDisplayText is raised after the row bounds are updated, so handlers see an
		/// info that is already positioned.
		/// </summary>
		public void CreateTaskInfo(int index, GanttControlNode node, Rectangle bounds) {
			GanttControlTask task = control.Tasks[node.Id];
			if(task == null || !task.IsReady) return;
			GanttChartTaskInfo taskInfo = GetOrCreateTaskInfo(index, task);
			taskInfo.UpdateRowBounds(bounds);
			CustomTaskDisplayTextEventArgs args = new CustomTaskDisplayTextEventArgs(taskInfo);
			control.RaiseCustomTaskDisplayText(args);
		}
		GanttChartTaskInfo GetOrCreateTaskInfo(int index, GanttControlTask task) {
			GanttChartTaskInfo info;
			var cache = vi.TasksInfo;
			// An index inside the cache reuses that entry and rebinds it to the task. Any other
			// index creates a new info and appends it at the end. For example, with 3 cached
			// infos, index 1 reuses entry 1, while index 5 adds a fourth entry at position 3, so
			// indexes stay aligned only when rows are processed in order starting at 0.
			if(index >= 0 && index < cache.Count) {
				info = cache[index];
				info.UpdateTask(task);
			}
			else {
				info = CreateTaskItemInfo(task);
				cache.Add(info);
			}
			// State and interaction are refreshed for both reused and newly created infos, so
			// reused entries do not keep settings from their previous task.
			vi.SetTaskInfoActualState(info);
			vi.SetTaskInfoActualInteraction(info);
			return info;
		}
		/// <summary>
		/// Emptying the cache makes the next layout pass create every task info from scratch
		/// instead of reusing entries.
		/// </summary>
		internal void ResetCache() {
			vi.TasksInfo.Clear();
		}
	}
	#endregion
}
