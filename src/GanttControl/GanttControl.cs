/*
 * Extends the tree list into a Gantt control. Each node gets a task holding computed dates,
 * duration, progress and text, and nodes are linked by dependencies read from a predecessors field
 * or a separate dependency source. Loading builds the key cache, the tasks array indexed by node
 * Id and all dependencies, and tracks the earliest and latest dates for the chart range. Edits to
 * mapped fields reach the scheduling strategy; when auto scheduling is allowed, a change spreads
 * breadth-first to children, parents and successors, and the new dates are written back to the
 * data. Progress edits are spread over leaf tasks and rolled up as duration-weighted averages.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using Base = DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.About;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Options;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Editors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Policies;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Extensions;
using DevExpress.XtraTreeList.Accessibility;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.Utils.Behaviors;
using DevExpress.Data.Selection;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Scheduling;
using System.Diagnostics;
using DevExpress.Utils.DPI;
using DevExpress.XtraEditors;
using DevExpress.Utils.DirectXPaint;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGantt.Printing;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Filtering;
using DevExpress.Utils.Gesture;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Utils.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.XtraGantt.Internal;
using System.Linq;
using DevExpress.XtraGantt.ToolboxIcons;
using DevExpress.Data.Printing;
using DevExpress.Utils.Design.DataAccess;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.Data.Access;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Utils;
using DevExpress.XtraTreeList.Data.Helpers;
using DevExpress.Utils.Design;
using DevExpress.Data.Helpers.Observables;
using DevExpress.XtraGantt.Scrolling;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Exceptions;
using DevExpress.XtraGantt.Chart.Item.Dependency;
namespace DevExpress.XtraGantt {
	[DataAccessMetadata("All", SupportedProcessingModes = "Simple")]
	[GanttControl.GanttCustomBindingProperties]
	[ToolboxTabName("DX.20.1: Data & Analytics")]
	[DXToolboxItem(true)]
	[System.ComponentModel.Designer("DevExpress.XtraGantt.Design.GanttControlDesigner, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(IDesigner))]
	[ToolboxBitmap(typeof(ToolboxIcons.ToolboxIconsRootNS), "GanttControl")]
	public partial class GanttControl : TreeList {
		/// <summary>
		/// Default key, parent and image index field names for Gantt data.
		/// </summary>
		internal const string GanttDefaultKeyFieldName = "ID";
		internal const string GanttDefaultParentFieldName = "ParentID";
		internal const string GanttDefaultImageIndexFieldName = "ImageIndex";
		/// <summary>
		/// Characters that separate keys in a string predecessors field; the first one, a space, is
		/// used when a field contains no separator.
		/// </summary>
		static char[] Separators = new char[] { ' ', ',', ';' };
		/// <summary>
		/// Keys for the inherited Events list; each object's identity is the key.
		/// </summary>
		static readonly object splitterPositionChanging = new object();
		static readonly object splitterPositionChanged = new object();
		static readonly object requestTimescaleRulers = new object();
		static readonly object customDrawTimescaleColumn = new object();
		static readonly object customDrawTask = new object();
		static readonly object customDrawTaskDependency = new object();
		static readonly object customTaskDisplayText = new object();
		static readonly object taskToolTipShowing = new object();
		static readonly object taskPopupMenuShowing = new object();
		static readonly object onTreeListPopupMenuShowing = new object();
		static readonly object customTaskScheduling = new object();
		static readonly object customTaskProgress = new object();
		static readonly object customCalcTaskDependency = new object();
		static readonly object taskMoveCompleted = new object();
		static readonly object taskFinishDateModificationCompleted = new object();
		static readonly object taskProgressModificationCompleted = new object();
		static readonly object taskDependencyModificationCompleted = new object();
		static readonly object taskMoveStarted = new object();
		static readonly object taskMoving = new object();
		static readonly object taskMoveCanceled = new object();
		static readonly object taskMoved = new object();
		static readonly object taskProgressModificationStarted = new object();
		static readonly object taskProgressModification = new object();
		static readonly object taskProgressModificationCanceled = new object();
		static readonly object taskProgressModified = new object();
		static readonly object taskFinishDateModificationStarted = new object();
		static readonly object taskFinishDateModification = new object();
		static readonly object taskFinishDateModificationCanceled = new object();
		static readonly object taskFinishDateModified = new object();
		static readonly object taskDependencyModified = new object();
		static readonly object taskDependencyModificationCanceled = new object();
		static readonly object taskDependencyModification = new object();

		/// <summary>
		/// Started by touch zoom; touch scrolling is dropped until 400 ms after the last zoom step.
		/// </summary>
		System.Diagnostics.Stopwatch ZoomController = new System.Diagnostics.Stopwatch();
		bool enableChartTouchMode;
		/// <summary>
		/// Maps each node's key value to its node, with null keys stored under NullValue.Default;
		/// built only in key mode.
		/// </summary>
		Dictionary<object, GanttControlNode> nodeByKey;
		/// <summary>
		/// False from OnNodesLoading until LoadTasks finishes; most task code returns early while
		/// it is false.
		/// </summary>
		internal bool TasksAreLoaded;
		/// <summary>
		/// True when the key field has no data column; dependencies and the key cache are then not
		/// built.
		/// </summary>
		bool IsSimpleMode;
		TaskSchedulingStrategyBase schedulingStrategyCore;
		TaskSchedulingStrategyBase baselineSchedulingStrategyCore;
		/// <summary>
		/// Nesting depth of BeginAutoScheduling; rescheduling is deferred while it is positive.
		/// </summary>
		int lockAutoScheduling;
		/// <summary>
		/// Set when auto scheduling was requested during a lock, so that the final
		/// EndAutoScheduling reschedules.
		/// </summary>
		bool shouldScheduleBatchUpdate;
		/// <summary>
		/// Deferred request: 0 none, 1 ScheduleFromStartDate, 2 ScheduleToFinishDate; LoadTasks
		/// applies it.
		/// </summary>
		byte shouldScheduleFromStartDate;
		int counter;
		/// <summary>
		/// Start inverted so the first task date sets both bounds; UpdateChartStartAndFinish only
		/// widens them.
		/// </summary>
		DateTime MinChartDateTime = DateTime.MaxValue;
		DateTime MaxChartDateTime = DateTime.MinValue;
		/// <summary>
		/// Args objects reused on every raise to avoid allocations in scheduling loops.
		/// </summary>
		CustomTaskSchedulingEventArgs defaultCustomTaskScheduledArgs = new CustomTaskSchedulingEventArgs();
		CustomTaskProgressEventArgs defaultCustomTaskProgressArgs = new CustomTaskProgressEventArgs();
		/// <summary>
		/// Indexed by node Id, the same index used for Data.DataList.
		/// </summary>
		protected internal ReadOnlyTaskCollection Tasks { get; } = new ReadOnlyTaskCollection();

		/// <summary>
		/// The rules and calculator are created here so date math works before any data is bound;
		/// both strategies stay at the default until columns are known.
		/// </summary>
		public GanttControl() {
			zoomMode = GanttZoomMode.Default;
			timescaleRulerHeight = -1;
			timescaleRightIndent = -1;
			timescaleLeftIndent = -1;
			timescaleColumnSize = 100d;
			workWeekCore = CreateWorkWeekRule();
			exceptionsCore = CreateExceptionRuleCollection();
			scheduleCalculatorCore = CreatesScheduleCalculator();
			schedulingStrategyCore = TaskSchedulingStrategyDefault.Default;
			baselineSchedulingStrategyCore = TaskSchedulingStrategyDefault.Default;
		}
		/// <summary>
		/// Caches and cursors are cleared before the base disposes; the dependency data controller
		/// is released after it.
		/// </summary>
		protected override void Dispose(bool disposing) {
			ElementsLookAndFeelInternal.ClearCache();
			GanttControlCursors.DestroyCursors();
			base.Dispose(disposing);
			DestroyDataController();
		}
		internal new ScaleHelper ScaleDPI { get { return base.ScaleDPI; } }
		#region Nodes
		[Description("Provides access to the collection of root nodes."), Category("Data"), Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("DevExpress.XtraGantt.Design.GanttNodesEditor, DevExpress.XtraGantt.v20.1.Design, Version=20.1.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
		public new GanttControlNodes Nodes { get { return (GanttControlNodes)base.Nodes; } }
		protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner) {
			return new GanttControlNode(nodeID, (GanttControlNodes)owner);
		}
		protected override TreeListNodes CreateNodes() {
			return new GanttControlNodes(this);
		}
		protected override XtraTreeList.Data.ListData CreateListData(IList data) {
			return new Data.GanttListData(this, data);
		}
		protected override XtraTreeList.Data.HierarchicalListData CreateHierarchicalListData(IList data) {
			return new Data.GanttHierarchicalListData(this, data);
		}
		#endregion
		#region Touch
		/// <summary>
		/// In chart touch mode the pan moves chart content, and the offset is kept between 0 and
		/// -(ContentWidth - visible width - 1). Example: content 1000 wide, visible width 400,
		/// offset -100, pan -600. The target of -700 is clamped to -599, so the chart scrolls by
		/// -499.
		/// </summary>
		protected override void OnHorizontalTouchScroll(GestureArgs info, Point delta, ref Point overPan) {
			if(enableChartTouchMode) {
				GanttChartViewInfo chartViewInfo = ViewInfo.ChartViewInfo;
				int offset = (int)(Math.Max(Math.Min(chartViewInfo.ContentOffset + delta.X, 0d), -(chartViewInfo.ContentWidth - chartViewInfo.ContentBounds.Width - 1d)) - chartViewInfo.ContentOffset);
				ViewInfo.ScrollChartHorizontal(offset);
				return;
			}
			base.OnHorizontalTouchScroll(info, delta, ref overPan);
		}
		/// <summary>
		/// Pans that arrive within 400 ms of a zoom step are dropped so a pinch does not also
		/// scroll; after that the stopwatch stops.
		/// </summary>
		protected override void OnTouchScroll(GestureArgs info, Point delta, ref Point overPan) {
			if(ZoomController.IsRunning) {
				if(ZoomController.ElapsedMilliseconds > 400L)
					ZoomController.Stop();
				else
					return;
			}
			base.OnTouchScroll(info, delta, ref overPan);
		}
		/// <summary>
		/// Zooms only when the gesture began in the chart; restarting the stopwatch opens the 400
		/// ms scroll pause.
		/// </summary>
		protected override void OnTouchZoom(GestureArgs info, Point center, double zoomDelta) {
			if(!enableChartTouchMode)
				return;
			ZoomController.Restart();
			GanttChartViewInfo chartViewInfo = ViewInfo.ChartViewInfo;
			chartViewInfo.UpdateZoomFactor(center.X, zoomDelta);
		}
		/// <summary>
		/// Runs at gesture start and picks the mode. The chart allows pan and press-and-tap. The
		/// tree allows pan with the flags in allowId, dropping bit 0x4 when columns auto-fit.
		/// Anywhere else no gestures are allowed.
		/// </summary>
		protected override GestureAllowArgs[] CheckAllowGestures(Point point) {
			enableChartTouchMode = false;
			GanttControlHitInfo hitInfo = CalcHitInfo(point);
			if(hitInfo.InChart) {
				enableChartTouchMode = true;
				return new GestureAllowArgs[] { GestureAllowArgs.Pan, GestureAllowArgs.PressAndTap };
			}
			if(hitInfo.InTreeList && CanStartTouchScrolling(hitInfo.TreeListHitTest)) {
				int allowId = 0x1F;
				if(IsAutoWidth)
					allowId &= ~0x4;
				return new GestureAllowArgs[] { new GestureAllowArgs() { GID = GID.PAN, AllowID = allowId }, GestureAllowArgs.PressAndTap };
			}
			return GestureAllowArgs.None;
		}
		#endregion
		#region Tasks loading
		/// <summary>
		/// Tasks are built once per load: an initialized control with no tasks loads them after the
		/// base has loaded data.
		/// </summary>
		protected override void LoadDataSource(bool reload = false, bool canLoadNodes = false) {
			base.LoadDataSource(reload, canLoadNodes);
			if(IsInitialized && Tasks.Count == 0)
				LoadTasks();
		}
		/// <summary>
		/// Marks tasks stale before the tree reloads nodes, so task code is skipped in between.
		/// </summary>
		protected override void OnNodesLoading() {
			TasksAreLoaded = false;
		}
		/// <summary>
		/// The base always receives dragDrop as false. Only drag-and-drop moves recompute parent
		/// task types and drop the moved node's dependencies.
		/// </summary>
		protected override void OnNodeParentChanged(TreeListNode node, TreeListNode oldParent, bool dragDrop = false) {
			base.OnNodeParentChanged(node, oldParent, false);
			if(!dragDrop)
				return;
			BeginLockListChanged();
			TaskSummaryChanged((GanttControlNode)node, (GanttControlNode)oldParent);
			CancelLockListChanged();
		}
		/// <summary>
		/// A deferred schedule date is saved before the range resets: ScheduleFromStartDate left it
		/// in MinChartDateTime and ScheduleToFinishDate in MaxChartDateTime. Without a key column,
		/// simple loading skips keys and dependencies. After loading, the deferred request runs and
		/// the code returns to 0.
		/// </summary>
		protected virtual void LoadTasks() {
			DateTime scheduleDate = shouldScheduleFromStartDate == 1 ? MinChartDateTime : MaxChartDateTime;
			MinChartDateTime = DateTime.MaxValue;
			MaxChartDateTime = DateTime.MinValue;
			if(Data.GetDataColumnInfo(TreeListMappings.KeyFieldName) == null)
				SimpleLoadTasksCore();
			else
				LoadTasksCore();
			TasksAreLoaded = true;
			if(shouldScheduleFromStartDate == 1)
				ScheduleFromStartDate(scheduleDate);
			if(shouldScheduleFromStartDate == 2)
				ScheduleToFinishDate(scheduleDate);
			shouldScheduleFromStartDate = 0;
		}
		/// <summary>
		/// Simple mode: tasks and chart range only, with no key cache or dependencies.
		/// </summary>
		void SimpleLoadTasksCore() {
			IsSimpleMode = true;
			GanttControlTask[] tasks = new GanttControlTask[Data.DataList.Count];
			IEnumerable<TreeListNode> nodes = NodesIterator.All;
			foreach(GanttControlNode node in nodes) {
				GanttControlTask task = CreateTask(node, false);
				tasks[node.Id] = task;
				UpdateChartStartAndFinish(task);
			}
			Tasks.SetCollection(tasks);
		}
		/// <summary>
		/// The key cache must exist before CreateAllDependencies so predecessor keys resolve, and
		/// Tasks is set first because the loop check reads tasks by node Id.
		/// </summary>
		void LoadTasksCore() {
			IsSimpleMode = false;
			int count = Data.DataList.Count;
			IEnumerable<TreeListNode> nodes = NodesIterator.All;
			CreateNodeByKeyCache(count, nodes);
			GanttControlTask[] tasks = new GanttControlTask[count];
			foreach(GanttControlNode node in nodes) {
				GanttControlTask task = CreateTask(node, true);
				tasks[node.Id] = task;
				UpdateChartStartAndFinish(task);
			}
			Tasks.SetCollection(tasks);
			CreateAllDependencies();
		}
		/// <summary>
		/// The custom scheduling event runs last, so handlers see fully computed dates; its Cancel
		/// result is ignored here.
		/// </summary>
		protected virtual GanttControlTask CreateTask(GanttControlNode node, bool allowDependency = true) {
			GanttControlTask task = CreateTaskCore();
			int id = node.Id;
			task.Text = GetText(id);
			task.TooltipText = GetTooltipText(id);
			task.Progress = CalcProgress(id);
			task.Node = node;
			SchedulingStrategy.Calculate(task, id);
			BaselineSchedulingStrategy.CalculateBaseline(task, id);
			RaiseCustomTaskScheduling(task);
			return task;
		}
		protected virtual GanttControlTask CreateTaskCore() {
			return new GanttControlTask();
		}
		/// <summary>
		/// The dictionary is reused across loads. Keys must be unique: a duplicate makes
		/// Dictionary.Add throw ArgumentException, and all null keys share the NullValue.Default
		/// slot. Each node also keeps its key so it can be removed later.
		/// </summary>
		void CreateNodeByKeyCache(int count, IEnumerable enumerator) {
			if(nodeByKey == null)
				nodeByKey = new Dictionary<object, GanttControlNode>(count);
			nodeByKey.Clear();
			foreach(GanttControlNode node in enumerator) {
				object key = GetNodeKey(node);
				nodeByKey.Add(key, node);
				node.Key = key;
			}
		}
		/// <summary>
		/// Null keys become NullValue.Default because Dictionary keys cannot be null.
		/// </summary>
		object GetNodeKey(GanttControlNode node) {
			object key = Data.GetValue(node.Id, TreeListMappings.KeyFieldName);
			if(key == null)
				key = NullValue.Default;
			return key;
		}
		#endregion
		#region Dependencies
		/// <summary>
		/// Clears the node links only; the dependencies list is left to the caller.
		/// </summary>
		void ClearDependenciesInTasks() {
			for(int i = 0; i < Tasks.Count; i++) {
				GanttControlNode node = Tasks[i].Node;
				node.Successors.Clear();
				node.Predecessors.Clear();
			}
		}
		/// <summary>
		/// Reads the dependency source when one is set, otherwise each task's predecessors field;
		/// tasks must already be loaded.
		/// </summary>
		void CreateAllDependencies() {
			dependencies.Clear();
			if(DependencySource == null) {
				for(int i = 0; i < Tasks.Count; i++)
					CreateDependenciesCore(Tasks[i].Node);
				return;
			}
			foreach(object item in DependencyDataController.ListSource)
				AddPredecessor(GetSuccessor(item), GetPredecessor(item), GetDependencyType(item), GetLag(item));
		}
		/// <summary>
		/// Every dependency from the predecessors field is FinishToStart with zero lag; null or
		/// unknown keys are skipped.
		/// </summary>
		protected virtual void CreateDependenciesCore(GanttControlNode node) {
			IEnumerable keys = ParseDependencies(GetPredecessors(node));
			if(keys == null)
				return;
			foreach(object key in keys) {
				GanttControlNode predecessor;
				if(key != null && nodeByKey.TryGetValue(key, out predecessor))
					AddPredecessor(node, predecessor, DependencyType.FinishToStart, null);
			}
		}
		/// <summary>
		/// Rebuilds one node's incoming dependencies. With a dependency source it scans every
		/// record whose successor is this node, a full pass over the list per call.
		/// </summary>
		protected virtual void CreateDependencies(GanttControlNode node) {
			if(DependencySource != null) {
				foreach(object item in DependencyDataController.ListSource) {
					GanttControlNode successor = GetSuccessor(item);
					if(successor == node)
						AddPredecessor(successor, GetPredecessor(item), GetDependencyType(item), GetLag(item));
				}
			}
			else
				CreateDependenciesCore(node);
		}
		/// <summary>
		/// The dependency always joins the dependencies list, which keeps positions aligned with
		/// the source list. It is linked into the nodes only when both nodes exist and the link
		/// would not close a loop. Scheduling walks the nodes' lists, so an unlinked dependency
		/// does not affect dates.
		/// </summary>
		void AddPredecessor(GanttControlNode node, GanttControlNode predecessorNode, DependencyType type = DependencyType.FinishToStart, TimeSpan? lag = null) {
			GanttControlDependency dependency = CreateDependency(predecessorNode, node);
			dependencies.Add(dependency);
			dependency.Type = type;
			dependency.Lag = lag.HasValue ? lag.Value : TimeSpan.Zero;
			if(node != null && predecessorNode != null && !CheckDependencyMakesLoop(predecessorNode, node, DependencyType.FinishToStart, false)) {
				node.Predecessors.Add(dependency);
				predecessorNode.Successors.Add(dependency);
			}
		}
		GanttControlDependency CreateDependency(GanttControlNode predecessor, GanttControlNode node) {
			return new GanttControlDependency(predecessor, node);
		}
		/// <summary>
		/// Strings are tested before IEnumerable because a string is itself enumerable. Any other
		/// value, null included, becomes a one-item array, and CreateDependenciesCore skips the
		/// null.
		/// </summary>
		IEnumerable ParseDependencies(object dependencies) {
			if(dependencies is string)
				return ParseDependenciesString(dependencies);
			if(dependencies is IEnumerable)
				return (IEnumerable)dependencies;
			return new object[] { dependencies };
		}
		/// <summary>
		/// Example: "1, 2;3" splits into three parts, each converted to the key type; a part that
		/// fails conversion becomes null and is dropped. A string of separators only gives null,
		/// meaning no keys.
		/// </summary>
		List<object> ParseDependenciesString(object dependencies) {
			string[] parts = ((string)dependencies).Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			if(parts.Length == 0)
				return null;
			Type keyType = GetKeyType();
			List<object> keys = new List<object>(parts.Length);
			for(int i = 0; i < parts.Length; i++) {
				object key = ConvertStringTo(parts[i], keyType);
				if(!XtraTreeList.Data.TreeListData.IsNull(key))
					keys.Add(key);
			}
			return keys;
		}
		/// <summary>
		/// Scans from the end for the last separator used, so "1;2,3" gives a comma; if none is
		/// found, the space.
		/// </summary>
		char TryToFindSeparator(string predecessors) {
			if(predecessors != null) {
				for(int i = predecessors.Length - 1; i >= 0; i--) {
					if(Separators.Contains(predecessors[i]))
						return predecessors[i];
				}
			}
			return Separators[0];
		}
		/// <summary>
		/// Unbound and hierarchical data use int ids as keys. Without a key column the type is
		/// object, and ConvertStringTo then leaves the parts as strings.
		/// </summary>
		Type GetKeyType() {
			if(IsUnboundMode || Data is XtraTreeList.Data.HierarchicalListData)
				return typeof(int);
			XtraTreeList.Data.DataColumnInfo columnInfo = Data.GetDataColumnInfo(TreeListMappings.KeyFieldName);
			if(columnInfo == null)
				return typeof(object);
			return columnInfo.Type;
		}
		/// <summary>
		/// Conversion uses the invariant culture, and enum names are matched case-sensitively. Any
		/// failure yields null.
		/// </summary>
		object ConvertStringTo(string value, Type type) {
			try {
				if(typeof(string) == type)
					return value;
				if(type.IsEnum)
					return Enum.Parse(type, value, false);
				if(value != null)
					return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				return null;
			}
			catch {
				return null;
			}
		}
		#endregion
		#region Scheduling strategies
		/// <summary>
		/// Strategies depend on which mapped columns exist, so they are rebuilt whenever column
		/// infos are repopulated after initialization.
		/// </summary>
		protected override void OnColumnInfosPopulated() {
			base.OnColumnInfosPopulated();
			if(Data == null || !IsInitialized)
				return;
			schedulingStrategyCore = CreateSchedulingStrategy();
			baselineSchedulingStrategyCore = CreateBaselineSchedulingStrategy();
		}
		/// <summary>
		/// Chooses by the mapped columns present. Start and duration without finish, all three,
		/// start and finish without duration, and duration and finish without start each get their
		/// own strategy. Any other mix, such as start alone, gets the default.
		/// </summary>
		TaskSchedulingStrategyBase CreateSchedulingStrategy(string startDateFieldName, string finishDateFieldName, string durationFieldName) {
			XtraTreeList.Data.DataColumnInfo startColumn = Data.Columns[startDateFieldName];
			XtraTreeList.Data.DataColumnInfo durationColumn = Data.Columns[durationFieldName];
			XtraTreeList.Data.DataColumnInfo finishColumn = Data.Columns[finishDateFieldName];
			if(startColumn != null) {
				if(durationColumn != null) {
					if(finishColumn == null)
						return CreateTaskFinishSchedulingStrategy();
					return CreateTaskSchedulingStrategy();
				}
				if(finishColumn != null)
					return CreateTaskDurationSchedulingStrategy();
			}
			else if(durationColumn != null && finishColumn != null)
				return CreateTaskStartSchedulingStrategy();
			return TaskSchedulingStrategyDefault.Default;
		}
		/// <summary>
		/// The default strategy is used while baselines are hidden.
		/// </summary>
		protected virtual TaskSchedulingStrategyBase CreateBaselineSchedulingStrategy() {
			if(OptionsView.ShowBaselines)
				return CreateSchedulingStrategy(ChartMappings.BaselineStartDateFieldName, ChartMappings.BaselineFinishDateFieldName, ChartMappings.BaselineDurationFieldName);
			return TaskSchedulingStrategyDefault.Default;
		}
		protected virtual TaskSchedulingStrategyBase CreateSchedulingStrategy() {
			return CreateSchedulingStrategy(ChartMappings.StartDateFieldName, ChartMappings.FinishDateFieldName, ChartMappings.DurationFieldName);
		}
		protected virtual TaskSchedulingStrategyBase CreateTaskStartSchedulingStrategy() {
			return new TaskStartSchedulingStrategy(this);
		}
		protected virtual TaskSchedulingStrategyBase CreateTaskSchedulingStrategy() {
			return new TaskSchedulingStrategy(this);
		}
		protected virtual TaskSchedulingStrategyBase CreateTaskFinishSchedulingStrategy() {
			return new TaskFinishSchedulingStrategy(this);
		}
		protected virtual TaskSchedulingStrategyBase CreateTaskDurationSchedulingStrategy() {
			return new TaskDurationSchedulingStrategy(this);
		}
		protected TaskSchedulingStrategyBase SchedulingStrategy { get { return schedulingStrategyCore; } }
		protected TaskSchedulingStrategyBase BaselineSchedulingStrategy { get { return baselineSchedulingStrategyCore; } }
		#endregion
		#region Auto scheduling
		/// <summary>
		/// Nestable; BeginUpdate calls it as well.
		/// </summary>
		public void BeginAutoScheduling() {
			lockAutoScheduling++;
		}
		/// <summary>
		/// Extra calls at zero are ignored. When the count drops to zero and a request came in
		/// during the lock, every task is rescheduled from MinChartDateTime.
		/// </summary>
		public void EndAutoScheduling() {
			if(lockAutoScheduling == 0)
				return;
			if(--lockAutoScheduling == 0 && shouldScheduleBatchUpdate) {
				ScheduleFromStartDate(MinChartDateTime);
				shouldScheduleBatchUpdate = false;
			}
		}
		/// <summary>
		/// Unlike EndAutoScheduling, never reschedules, and a pending request stays flagged.
		/// </summary>
		public void CancelAutoScheduling() {
			if(lockAutoScheduling == 0)
				return;
			lockAutoScheduling--;
		}
		public override void BeginUpdate() {
			base.BeginUpdate();
			BeginAutoScheduling();
		}
		/// <summary>
		/// Scheduling finishes before the base ends the update, so rescheduled values are in place
		/// when the base refreshes.
		/// </summary>
		public override void EndUpdate() {
			EndAutoScheduling();
			base.EndUpdate();
		}
		public override void CancelUpdate() {
			CancelAutoScheduling();
			base.CancelUpdate();
		}
		/// <summary>
		/// Before tasks load, the date is kept in MinChartDateTime and applied by LoadTasks.
		/// Otherwise every task is reset to that date and then pushed later by children, parents
		/// and dependencies.
		/// </summary>
		public void ScheduleFromStartDate(DateTime startDate) {
			MinChartDateTime = startDate;
			if(!TasksAreLoaded) {
				shouldScheduleFromStartDate = 1;
				return;
			}
			ResetSchedulings();
			BeginLockListChanged();
			ScheduleFromStartDateCore(Nodes);
			CancelLockListChanged();
			LayoutChanged();
		}
		/// <summary>
		/// Schedules forward from the current earliest date, then shifts every task so the latest
		/// finish lands on finishDate. Example in manual mode: the latest finish is day 20 and the
		/// target day 15, a 5-day shift, so a task on days 10 to 12 moves to days 5 to 7. At least
		/// one task must exist.
		/// </summary>
		public void ScheduleToFinishDate(DateTime finishDate) {
			MaxChartDateTime = finishDate;
			if(!TasksAreLoaded) {
				shouldScheduleFromStartDate = 2;
				return;
			}
			ResetSchedulings();
			BeginLockListChanged();
			ScheduleFromStartDateCore(Nodes);
			GanttControlTask lastTask = Tasks[0];
			for(int i = 1; i < Tasks.Count; i++) {
				GanttControlTask task = Tasks[i];
				if(task.ScheduledFinishDate > lastTask.ScheduledFinishDate)
					lastTask = task;
			}
			// For an earlier target each start moves back by the shift, measured from its finish;
			// for a later target each finish moves forward and the start follows from the
			// duration.
			if(finishDate < lastTask.ScheduledFinishDate.Value) {
				TimeSpan? shift = CalcDuration(finishDate, lastTask.ScheduledFinishDate.Value);
				for(int i = 0; i < Tasks.Count; i++) {
					GanttControlTask task = Tasks[i];
					task.ScheduledStartDate = CalcStartDate(task.ScheduledFinishDate, task.ScheduledDuration + shift);
					task.ScheduledFinishDate = CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
					BaseSetNodeValue(task.Node, ChartMappings.StartDateFieldName, task.ScheduledStartDate, true);
					BaseSetNodeValue(task.Node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
				}
			}
			else {
				TimeSpan? shift = CalcDuration(lastTask.ScheduledFinishDate.Value, finishDate);
				for(int i = 0; i < Tasks.Count; i++) {
					GanttControlTask task = Tasks[i];
					task.ScheduledFinishDate = CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration + shift);
					task.ScheduledStartDate = CalcStartDate(task.ScheduledFinishDate, task.ScheduledDuration);
					BaseSetNodeValue(task.Node, ChartMappings.StartDateFieldName, task.ScheduledStartDate, true);
					BaseSetNodeValue(task.Node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
				}
			}
			CancelLockListChanged();
			LayoutChanged();
		}
		/// <summary>
		/// Every task starts at MinChartDateTime and keeps its duration.
		/// </summary>
		void ResetSchedulings() {
			for(int i = 0; i < Tasks.Count; i++) {
				GanttControlTask task = Tasks[i];
				task.ScheduledStartDate = MinChartDateTime;
				task.ScheduledFinishDate = CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			}
		}
		/// <summary>
		/// Manual schedule mode never auto schedules. Otherwise the getter stores whether auto
		/// scheduling is locked into shouldScheduleBatchUpdate and returns the opposite. A check
		/// made during a lock therefore queues a reschedule for EndAutoScheduling, and a check made
		/// while unlocked clears it.
		/// </summary>
		internal bool IsAllowAutoScheduling {
			get {
				if(OptionsBehavior.ScheduleMode != ScheduleMode.Manual)
					return !(shouldScheduleBatchUpdate = lockAutoScheduling > 0);
				return false;
			}
		}
		/// <summary>
		/// In this mode date math is plain arithmetic that ignores work hours and exceptions.
		/// </summary>
		internal bool IsManualMode {
			get { return !OptionsBehavior.LegacyScheduleMode && OptionsBehavior.ScheduleMode == ScheduleMode.Manual; }
		}
		#endregion
		#region Node value changes
		/// <summary>
		/// Descendants are zeroed first; then the node's new value is spread over them and rolled
		/// up.
		/// </summary>
		void OnSetProgress(GanttControlNode node) {
			ClearChildrenProgress(node.Nodes);
			OnSetProgressCore(node, (float)Convert.ToDouble(GetProgress(node)));
		}
		/// <summary>
		/// Writes zero to the tasks and to the data field, without raising CellValueChanged.
		/// </summary>
		void ClearChildrenProgress(GanttControlNodes nodes) {
			Action<TreeListNode> clearProgress = node => {
				GanttControlNode ganttNode = node as GanttControlNode;
				Tasks[ganttNode.Id].Progress = 0f;
				BaseSetNodeValue(ganttNode, ChartMappings.ProgressFieldName, 0, false);
			};
			NodesIterator.DoLocal(clearProgress, nodes);
		}
		/// <summary>
		/// Skipped during initialization. The new and old parents recompute their task type, and
		/// the moved node loses all its dependencies. The loops run backwards because each removal
		/// shrinks the list.
		/// </summary>
		void TaskSummaryChanged(GanttControlNode node, GanttControlNode oldParent) {
			if(IsIniting)
				return;
			if(node.ParentNode != null)
				SchedulingStrategy.CalcTaskType(Tasks[node.ParentNode.Id]);
			if(oldParent != null)
				SchedulingStrategy.CalcTaskType(Tasks[oldParent.Id]);
			for(int i = node.Successors.Count - 1; i >= 0; i--) {
				GanttControlNode successor = node.Successors[i].Successor;
				InteractiveRemovePredecessor(successor, node);
			}
			for(int i = node.Predecessors.Count - 1; i >= 0; i--)
				InteractiveRemovePredecessor(node, node.Predecessors[i].Predecessor);
		}
		/// <summary>
		/// Delta is the signed working time between the old and new start: a later start gives a
		/// positive span, an earlier one a negative span. Rows are flagged for rebuild because many
		/// tasks may have moved.
		/// </summary>
		void OnSetStartDate(GanttControlNode node, DateTime? oldValue, DateTime? newValue) {
			if(IsAllowAutoScheduling) {
				TimeSpan? delta;
				if(newValue < oldValue)
					delta = -ScheduleCalculator.CalcDuration(newValue, oldValue);
				else
					delta = ScheduleCalculator.CalcDuration(oldValue, newValue);
				OnStartChangedCore(Tasks[node.Id], delta);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}
		void OnSetFinishDate(GanttControlNode node, DateTime? oldValue, DateTime? newValue) {
			if(IsAllowAutoScheduling) {
				TimeSpan? delta;
				if(newValue < oldValue)
					delta = -ScheduleCalculator.CalcDuration(newValue, oldValue);
				else
					delta = ScheduleCalculator.CalcDuration(oldValue, newValue);
				OnFinishChangedCore(Tasks[node.Id], delta);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}
		void OnSetDuration(GanttControlNode node, object val) {
			if(IsAllowAutoScheduling) {
				OnDurationChangedCore(Tasks[node.Id]);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}
		/// <summary>
		/// Reschedules from the node itself when auto scheduling is allowed.
		/// </summary>
		void OnSetPredecessor(GanttControlNode node, object val) {
			if(IsAllowAutoScheduling) {
				OnPredecessorChangedCore(node.Id);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}
		/// <summary>
		/// Only widens the range; a null date compares false and changes nothing. Baseline dates
		/// count only while baselines are shown.
		/// </summary>
		void UpdateChartStartAndFinish(GanttControlTask task) {
			if(task.ScheduledStartDate < MinChartDateTime)
				MinChartDateTime = task.ScheduledStartDate.Value;
			if(task.ScheduledFinishDate > MaxChartDateTime)
				MaxChartDateTime = task.ScheduledFinishDate.Value;
			if(OptionsView.ShowBaselines) {
				if(task.ScheduledBaselineStartDate < MinChartDateTime)
					MinChartDateTime = task.ScheduledBaselineStartDate.GetValueOrDefault(MinChartDateTime);
				if(task.ScheduledBaselineFinishDate > MaxChartDateTime)
					MaxChartDateTime = task.ScheduledBaselineFinishDate.GetValueOrDefault(MaxChartDateTime);
			}
		}
		/// <summary>
		/// Ignored before load and when the task count already matches the data, meaning the node
		/// has a task. The task is inserted at node.Id; in key mode the node is registered and its
		/// incoming dependencies are built.
		/// </summary>
		protected override void OnAfterAddingNode(TreeListNode node) {
			if(!TasksAreLoaded || Data.DataList.Count == Tasks.Count)
				return;
			GanttControlNode ganttNode = node as GanttControlNode;
			if(ganttNode != null) {
				GanttControlTask task = CreateTask(ganttNode, true);
				Tasks.Insert(node.Id, task);
				if(!IsSimpleMode) {
					ganttNode.Key = GetNodeKey(ganttNode);
					nodeByKey.Add(ganttNode.Key, ganttNode);
					CreateDependencies(ganttNode);
				}
				UpdateChartStartAndFinish(task);
			}
		}
		/// <summary>
		/// For each deleted id, the node's dependencies are unlinked from their other ends and
		/// removed from the list before the task itself is removed.
		/// </summary>
		protected override void OnAfterDeletingNodes(IEnumerable<int> ids) {
			base.OnAfterDeletingNodes(ids);
			foreach(int id in ids) {
				GanttControlTask task = Tasks[id];
				if(!IsSimpleMode) {
					GanttControlNode node = task.Node;
					nodeByKey.Remove(task.Node.Key);
					for(int i = 0; i < node.Successors.Count; i++) {
						GanttControlDependency dependency = node.Successors[i];
						if(dependency != null) {
							dependency.Successor.Predecessors.Remove(dependency);
							dependencies.Remove(dependency);
						}
					}
					for(int i = 0; i < node.Predecessors.Count; i++) {
						GanttControlDependency dependency = node.Predecessors[i];
						if(dependency != null) {
							dependency.Predecessor.Successors.Remove(dependency);
							dependencies.Remove(dependency);
						}
					}
				}
				Tasks.RemoveAt(id);
			}
		}
		/// <summary>
		/// Routes a source-field change by field name in priority order: scheduling fields
		/// recompute dates, then baseline, progress, text, tooltip and predecessors. Returns
		/// whether the chart needs an update.
		/// </summary>
		bool ServiceColumnValueChanged(int id, PropertyDescriptor descriptor) {
			string name = descriptor.Name;
			if(SchedulingStrategy.ValidateFieldName(name)) {
				GanttControlTask task = Tasks[id];
				SchedulingStrategy.Calculate(task, id);
				UpdateChartStartAndFinish(task);
				return true;
			}
			if(BaselineSchedulingStrategy.ValidateFieldName(name)) {
				BaseLineValueChanged(id);
				return true;
			}
			if(name == chartMappings.ProgressFieldName) {
				ProgressValueChanged(id);
				return true;
			}
			if(name == ChartMappings.TextFieldName) {
				TextValueChanged(id);
				return true;
			}
			if(name == ChartMappings.InteractionTooltipTextFieldName) {
				TooltipTextValueChanged(id);
				return true;
			}
			if(name == ChartMappings.PredecessorsFieldName) {
				PredecessorValueChanged(Tasks[id].Node);
				return true;
			}
			return false;
		}
		void BaseLineValueChanged(int id) {
			BaselineSchedulingStrategy.CalculateBaseline(Tasks[id], id);
		}
		void TextValueChanged(int id) {
			Tasks[id].Text = GetText(id);
		}
		void TooltipTextValueChanged(int id) {
			Tasks[id].TooltipText = GetTooltipText(id);
		}
		void ProgressValueChanged(int id) {
			Tasks[id].Progress = CalcProgress(id);
		}
		/// <summary>
		/// Old incoming dependencies are removed from the list, from the chart layout and from the
		/// predecessors' successor lists. New ones are then built, given visible indices and laid
		/// out at once, and the chart repaints.
		/// </summary>
		void PredecessorValueChanged(GanttControlNode node) {
			if(IsSimpleMode)
				return;
			for(int i = 0; i < node.Predecessors.Count; i++) {
				GanttControlDependency predecessor = node.Predecessors[i];
				Dependencies.Remove(predecessor);
				DevExpress.Utils.Extensions.ListExtensions.Remove<GanttTaskDependencyInfo>(ViewInfo.ChartViewInfo.DependenciesInfo, info => info.Dependency == predecessor);
				predecessor.Predecessor.Successors.Remove(predecessor);
			}
			node.Predecessors.Clear();
			CreateDependencies(node);
			int topVisibleRowIndex = TopVisibleNodeIndex;
			int bottomVisibleRowIndex = ViewInfo.RowsInfo.Count - 1;
			for(int i = 0; i < node.Predecessors.Count; i++) {
				GanttControlDependency dependency = node.Predecessors[i];
				UpdateDependencyVisibleIndex(dependency);
				ViewInfo.ChartViewInfo.CreateDependencyInfo(topVisibleRowIndex, bottomVisibleRowIndex, dependency, Tasks.UnsafeGetObject);
			}
			InvalidateChart();
		}
		/// <summary>
		/// Unmapped columns are skipped silently. The base write's initEdit is true unless the
		/// focused node already has pending edits.
		/// </summary>
		void BaseSetNodeValue(GanttControlNode node, string columnName, object val, bool raiseChanged = false) {
			if(Data.GetDataColumnInfo(columnName) == null)
				return;
			base.SetNodeValue(node, columnName, val, !IsFocusedNodeDataModified);
			if(raiseChanged)
				RaiseCellValueChanged(new XtraTreeList.CellValueChangedEventArgs(Columns[columnName], node, val, false));
		}
		/// <summary>
		/// Writes the value, then syncs the task from it, all inside BeginLockListChanged and
		/// CancelLockListChanged like every task write-back here.
		/// </summary>
		protected override void SetNodeValue(TreeListNode node, object columnId, object val, bool initEdit) {
			string columnName = Data.GetColumnNameByColumnID(columnId);
			GanttControlNode ganttNode = node as GanttControlNode;
			if(ganttNode != null && !CheckNodeServiceValue(ganttNode, columnName, val))
				return;
			BeginLockListChanged();
			BaseSetNodeValue((GanttControlNode)node, columnName, val, false);
			SetNodeServiceValue(ganttNode, columnName, val);
			CancelLockListChanged();
		}
		/// <summary>
		/// The casts expect start and finish values to be DateTime or null and duration values to
		/// be TimeSpan or null; other types throw InvalidCastException. Several branches can run if
		/// mappings share a field.
		/// </summary>
		protected virtual void SetNodeServiceValue(GanttControlNode node, string columnName, object val) {
			if(node == null)
				return;
			if(columnName == ChartMappings.StartDateFieldName)
				SetNodeServiceStart(node, (DateTime?)val);
			if(columnName == ChartMappings.DurationFieldName)
				SetNodeServiceDuration(node, (TimeSpan?)val);
			if(columnName == ChartMappings.FinishDateFieldName)
				SetNodeServiceFinish(node, (DateTime?)val);
			if(columnName == ChartMappings.PredecessorsFieldName) {
				PredecessorValueChanged(node);
				OnSetPredecessor(node, val);
			}
			if(columnName == ChartMappings.ProgressFieldName) {
				ProgressValueChanged(node.Id);
				OnSetProgress(node);
			}
			if(columnName == ChartMappings.TextFieldName)
				TextValueChanged(node.Id);
			if(columnName == ChartMappings.InteractionTooltipTextFieldName)
				TooltipTextValueChanged(node.Id);
			if(BaselineSchedulingStrategy.ValidateFieldName(columnName))
				BaseLineValueChanged(node.Id);
		}
		/// <summary>
		/// The strategy recomputes from the new start. The finish is written back with
		/// CellValueChanged and refreshed if the node is focused, and then auto scheduling spreads
		/// the change.
		/// </summary>
		void SetNodeServiceStart(GanttControlNode node, DateTime? startDate) {
			GanttControlTask task = Tasks[node.Id];
			DateTime? oldStartDate = task.ScheduledStartDate;
			task.ScheduledStartDate = startDate;
			SchedulingStrategy.StartChanged(task, node.Id);
			BaseSetNodeValue(node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
			if(node == FocusedNode)
				RefreshCell(node, Columns[ChartMappings.FinishDateFieldName]);
			UpdateChartStartAndFinish(task);
			OnSetStartDate(node, oldStartDate, startDate);
		}
		/// <summary>
		/// Same flow as the start, driven by the new duration.
		/// </summary>
		void SetNodeServiceDuration(GanttControlNode node, TimeSpan? duration) {
			GanttControlTask task = Tasks[node.Id];
			task.ScheduledDuration = duration;
			SchedulingStrategy.DurationChanged(task, node.Id);
			BaseSetNodeValue(node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
			if(node == FocusedNode)
				RefreshCell(node, Columns[ChartMappings.FinishDateFieldName]);
			UpdateChartStartAndFinish(task);
			OnSetDuration(node, duration);
		}
		/// <summary>
		/// The strategy recomputes from the data and the start is written back.
		/// </summary>
		void SetNodeServiceFinish(GanttControlNode node, DateTime? finishDate) {
			GanttControlTask task = Tasks[node.Id];
			DateTime? oldFinishDate = task.ScheduledFinishDate;
			SchedulingStrategy.FinishChanged(task, node.Id);
			BaseSetNodeValue(node, ChartMappings.StartDateFieldName, task.ScheduledStartDate, true);
			if(node == FocusedNode)
				RefreshCell(node, Columns[ChartMappings.StartDateFieldName]);
			UpdateChartStartAndFinish(task);
			OnSetFinishDate(node, oldFinishDate, finishDate);
		}
		/// <summary>
		/// Handlers may change the task's dates or cancel through the args. CleanUp runs before
		/// Cancel is read. Returns true when there is no handler.
		/// </summary>
		bool RaiseCustomTaskScheduling(GanttControlTask task) {
			CustomTaskSchedulingEventHandler handler = Events[customTaskScheduling] as CustomTaskSchedulingEventHandler;
			if(handler != null) {
				CustomTaskSchedulingEventArgs e = defaultCustomTaskScheduledArgs.Init(task);
				handler(this, e);
				e.CleanUp();
				return !e.Cancel;
			}
			return true;
		}
		void RaiseCustomTaskProgress(GanttControlTask task) {
			CustomTaskProgressEventHandler handler = Events[customTaskProgress] as CustomTaskProgressEventHandler;
			if(handler != null) {
				CustomTaskProgressEventArgs e = defaultCustomTaskProgressArgs.Init(task);
				handler(this, e);
				e.CleanUp();
			}
		}
		bool CheckNodeServiceValue(GanttControlNode node, string columnName, object value) {
			return true;
		}
		/// <summary>
		/// Unmapped columns count as writable, so only a data column marked read-only blocks the
		/// edit.
		/// </summary>
		internal bool AllowMoveTask(GanttControlNode node) {
			return IsNodeValid(node) && !IsColumnReadOnly(ChartMappings.StartDateFieldName) && !IsColumnReadOnly(ChartMappings.FinishDateFieldName);
		}
		bool IsNodeValid(GanttControlNode node) {
			return node != null;
		}
		internal bool AllowChangedTaskProgress(GanttControlNode node) {
			return IsNodeValid(node) && !IsColumnReadOnly(ChartMappings.ProgressFieldName);
		}
		internal bool AllowResizeTask(GanttControlNode node) {
			return IsNodeValid(node) && !IsColumnReadOnly(ChartMappings.FinishDateFieldName);
		}
		bool IsColumnReadOnly(string fieldName) {
			XtraTreeList.Data.DataColumnInfo columnInfo = GetDataColumnInfo(fieldName);
			return columnInfo != null && columnInfo.ReadOnly;
		}
		/// <summary>
		/// Rows are refreshed so the chart redraws bars for the posted value.
		/// </summary>
		protected override void PostEditor(bool causeValidation) {
			base.PostEditor(causeValidation);
			RefreshRowsInfo();
		}
		/// <summary>
		/// Ignored until tasks load. The key is re-read on every change. Because object != compares
		/// references, boxed value-type keys are re-registered even when they are equal. With no
		/// property name, only the key is handled.
		/// </summary>
		protected override void OnSourceItemChanged(int id, PropertyDescriptor descriptor) {
			base.OnSourceItemChanged(id, descriptor);
			if(!TasksAreLoaded)
				return;
			GanttControlTask task = Tasks[id];
			object key = GetNodeKey(task.Node);
			if(!IsSimpleMode && key != task.Node.Key) {
				nodeByKey.Remove(task.Node.Key);
				task.Node.Key = key;
				nodeByKey.Add(key, task.Node);
			}
			if(descriptor == null || string.IsNullOrEmpty(descriptor.Name))
				return;
			if(ServiceColumnValueChanged(id, descriptor))
				ViewInfo.UpdateChart();
		}
		/// <summary>
		/// Stored percentages become fractions: 40 gives 0.4. Values that are not IConvertible,
		/// null included, give 0.
		/// </summary>
		float CalcProgress(int id) {
			object progress = GetProgress(id);
			if(progress is IConvertible)
				return (float)Convert.ToDecimal(progress) / 100f;
			return 0f;
		}
		#endregion
		#region Date calculations
		/// <summary>
		/// Manual mode subtracts directly. Near DateTime.MinValue, if the duration counted from
		/// MinValue already overruns finishDate, MinValue is returned instead of stepping below it.
		/// </summary>
		internal DateTime? CalcStartDate(DateTime? finishDate, TimeSpan? duration) {
			if(IsManualMode)
				return finishDate - duration;
			if(finishDate.Value.Year < 1900) {
				if(ScheduleCalculator.CalcFinishDate(DateTime.MinValue, duration) > finishDate)
					return DateTime.MinValue;
			}
			return ScheduleCalculator.CalcStartDate(finishDate, duration);
		}
		internal TimeSpan? CalcDuration(DateTime? startDate, DateTime? finishDate) {
			if(IsManualMode)
				return finishDate - startDate;
			return ScheduleCalculator.CalcDuration(startDate, finishDate);
		}
		internal DateTime? CalcFinishDate(DateTime? startDate, TimeSpan? duration) {
			if(IsManualMode)
				return startDate + duration;
			return ScheduleCalculator.CalcFinishDate(startDate, duration);
		}
		#endregion
		#region Interactive changes
		/// <summary>
		/// If the strategy reads the start field, the value goes through SetRowCellValue so the
		/// normal edit path runs; otherwise the task is updated directly under the list lock.
		/// </summary>
		internal void InteractiveSetStart(GanttControlNode node, DateTime? startDate) {
			if(SchedulingStrategy.ValidateFieldName(ChartMappings.StartDateFieldName)) {
				SetRowCellValue(node, ChartMappings.StartDateFieldName, startDate);
				return;
			}
			BeginLockListChanged();
			SetNodeServiceStart(node, startDate);
			CancelLockListChanged();
		}
		internal void InteractiveSetDuration(GanttControlNode node, TimeSpan? duration) {
			if(SchedulingStrategy.ValidateFieldName(ChartMappings.DurationFieldName)) {
				SetRowCellValue(node, ChartMappings.DurationFieldName, duration);
				return;
			}
			BeginLockListChanged();
			SetNodeServiceDuration(node, duration);
			CancelLockListChanged();
		}
		/// <summary>
		/// Stored as a percentage: 0.25 is written as 25.
		/// </summary>
		internal void InteractiveSetProgress(GanttControlNode node, float progress) {
			SetRowCellValue(node, ChartMappings.ProgressFieldName, progress * 100f);
		}
		/// <summary>
		/// With a dependency source, a record is built with the parameterless constructor of the
		/// first record's type or of ForcedDataRowType, filled with keys, type and zero lag, and
		/// added. Lists without change notifications (not IBindingList) need a manual rebuild. A
		/// string field gets the key appended with its last separator: "1,2" plus key 5 becomes
		/// "1,2,5". A writable list field gets the key added, and the newest dependency takes
		/// dependencyType.
		/// </summary>
		internal void InteractiveSetPredecessor(GanttControlNode predecessor, GanttControlNode node, DependencyType dependencyType = DependencyType.FinishToStart) {
			if(DependencySource != null) {
				object item = null;
				if(DependencyDataController.ListSource != null) {
					if(DependencyDataController.ListSource.Count > 0)
						item = DependencyDataController.ListSource[0].GetType().GetConstructor(new Type[0]).Invoke(new object[0]);
					else
						item = DependencyDataController.ForcedDataRowType.GetConstructor(new Type[0]).Invoke(new object[0]);
				}
				if(item != null) {
					DependencyDataController.SuccIdDescriptor?.SetValue(item, node.GetValue(TreeListMappings.KeyFieldName));
					DependencyDataController.PredIdDescriptor?.SetValue(item, predecessor.GetValue(TreeListMappings.KeyFieldName));
					DependencyDataController.DependencyTypeDescriptor?.SetValue(item, dependencyType);
					DependencyDataController.LagDescriptor?.SetValue(item, TimeSpan.Zero);
					DependencyDataController.ListSource.Add(item);
					if(!(DependencyDataController.ListSource is IBindingList))
						PredecessorValueChanged(node);
					BeginLockListChanged();
					OnSetPredecessor(node, null);
					CancelLockListChanged();
				}
				return;
			}
			XtraTreeList.Data.DataColumnInfo columnInfo = Data.GetDataColumnInfo(ChartMappings.PredecessorsFieldName);
			if(columnInfo == null)
				return;
			object predecessors = node.GetValue(ChartMappings.PredecessorsFieldName);
			if(columnInfo.Descriptor.PropertyType == typeof(string)) {
				string value = predecessors as string;
				string separator = string.Empty;
				if(value != null && value != string.Empty)
					separator = TryToFindSeparator(value).ToString();
				string newValue = string.Concat(value, separator, predecessor.Key);
				BaseSetNodeValue(node, ChartMappings.PredecessorsFieldName, newValue, true);
				PredecessorValueChanged(node);
				BeginLockListChanged();
				OnSetPredecessor(node, newValue);
				CancelLockListChanged();
				return;
			}
			IList list = predecessors as IList;
			if(list != null && !list.IsReadOnly) {
				list.Add(predecessor.Key);
				PredecessorValueChanged(node);
				Dependencies[Dependencies.Count - 1].Type = dependencyType;
				BeginLockListChanged();
				OnSetPredecessor(node, null);
				CancelLockListChanged();
			}
		}
		/// <summary>
		/// With a dependency source this relies on Dependencies being in source-list order, so the
		/// index found also addresses the record. For a string field the key's text is filtered out
		/// and the rest joined with the last separator: "1, 2;3" without 2 becomes "1;3", written
		/// through SetRowCellValue. A list field is edited in place, since ParseDependencies
		/// returns the same list.
		/// </summary>
		internal void InteractiveRemovePredecessor(GanttControlNode node, GanttControlNode predecessor) {
			if(DependencySource != null) {
				if(DependencyDataController.ListSource != null) {
					int index = Dependencies.FindIndex(candidate => candidate.Successor == node && candidate.Predecessor == predecessor);
					if(index < 0)
						return;
					DependencyDataController.ListSource.RemoveAt(index);
					if(!(DependencyDataController.ListSource is IBindingList)) {
						Dependencies.RemoveAt(index);
						PredecessorValueChanged(node);
					}
					BeginLockListChanged();
					OnSetPredecessor(node, null);
					CancelLockListChanged();
				}
				return;
			}
			XtraTreeList.Data.DataColumnInfo columnInfo = Data.GetDataColumnInfo(ChartMappings.PredecessorsFieldName);
			if(columnInfo == null)
				return;
			object predecessors = node.GetValue(ChartMappings.PredecessorsFieldName);
			IEnumerable keys = ParseDependencies(predecessors);
			object predecessorKey = predecessor.Key;
			if(columnInfo.Descriptor.PropertyType == typeof(string)) {
				if(predecessors != null) {
					string value = (string)predecessors;
					char separator = TryToFindSeparator(value);
					string key = predecessorKey.ToString();
					value = string.Join(separator.ToString(), value.Split(Separators, StringSplitOptions.RemoveEmptyEntries).Where(part => part != key));
					SetRowCellValue(node, ChartMappings.PredecessorsFieldName, value);
				}
				return;
			}
			IList list = keys as IList;
			if(list != null && !list.IsReadOnly) {
				list.Remove(predecessor.Key);
				PredecessorValueChanged(node);
				BeginLockListChanged();
				OnSetPredecessor(node, null);
				CancelLockListChanged();
			}
		}
		#endregion
		#region Dependency loops
		GanttControlTaskQueue CreateGanttControlTaskQueue() {
			return new GanttControlTaskQueue();
		}
		/// <summary>
		/// Called with the would-be predecessor as node and the would-be successor as
		/// dependentNode. A node depending on itself is a loop. checkExisted also rejects an
		/// existing direct link in either direction. Otherwise a search from dependentNode looks
		/// for node.
		/// </summary>
		internal bool CheckDependencyMakesLoop(GanttControlNode node, GanttControlNode dependentNode, DependencyType type = DependencyType.FinishToStart, bool checkExisted = false) {
			if(node == null)
				return false;
			counter++;
			if(Equals(node, dependentNode))
				return true;
			if(checkExisted) {
				for(int i = 0; i < node.Predecessors.Count; i++) {
					if(Equals(node.Predecessors[i].Predecessor, dependentNode))
						return true;
				}
				for(int i = 0; i < node.Successors.Count; i++) {
					if(Equals(node.Successors[i].Successor, dependentNode))
						return true;
				}
			}
			HashSet<int> visited = new HashSet<int>();
			GanttControlTaskQueue queue = CreateGanttControlTaskQueue();
			queue.Add(Tasks[dependentNode.Id]);
			return CheckDependencyLoopCore(queue, node, visited);
		}
		void AddInTaskQueue(int id, GanttControlTaskQueue queue, HashSet<int> visited) {
			if(visited.Contains(id))
				return;
			visited.Add(id);
			queue.Add(Tasks[id]);
		}
		/// <summary>
		/// Breadth-first search sharing one visited set. From each task it follows successors,
		/// children and every ancestor's successors, and it checks each child subtree recursively.
		/// Reaching targetNode, or an ancestor equal to it, means the new link would close a cycle.
		/// </summary>
		bool CheckDependencyLoopCore(GanttControlTaskQueue queue, GanttControlNode targetNode, HashSet<int> visited) {
			while(queue.count > 0) {
				GanttControlTask task = queue.Pop();
				GanttControlNode node = task.Node;
				if(node == targetNode || CheckDependencyLoopCore(GetTaskQueue(task.Node.Nodes), targetNode, visited))
					return true;
				for(int i = 0; i < node.Successors.Count; i++)
					AddInTaskQueue(node.Successors[i].Successor.Id, queue, visited);
				for(int i = 0; i < node.Nodes.Count; i++)
					AddInTaskQueue(node.Nodes[i].Id, queue, visited);
				for(GanttControlNode parent = node.ParentNode; parent != null; parent = parent.ParentNode) {
					for(int i = 0; i < parent.Successors.Count; i++)
						AddInTaskQueue(parent.Successors[i].Successor.Id, queue, visited);
					if(parent == targetNode)
						return true;
					if(!visited.Contains(parent.Id))
						visited.Add(parent.Id);
				}
			}
			return false;
		}
		#endregion
		#region Scheduling core
		/// <summary>
		/// Processes roots without predecessors breadth-first. Each task first updates its children
		/// and descends into them, then rolls dates up to its parents, then pushes each successor
		/// to at least the start its dependency requires. Every visit decrements the successor's
		/// PredecessorsCount, and the successor is queued on the visit that finds the count at 1.
		/// </summary>
		void ScheduleFromStartDateCore(GanttControlNodes nodes) {
			if(nodes.Count == 0)
				return;
			GanttControlTaskQueue queue = CreateGanttControlTaskQueue();
			for(int i = 0; i < nodes.Count; i++) {
				GanttControlNode node = nodes[i];
				if(node.Predecessors.Count == 0) {
					GanttControlTask task = Tasks[node.Id];
					queue.Add(task);
					UpdateTaskStartDate(task, task.ScheduledStartDate);
				}
			}
			while(queue.count > 0) {
				GanttControlTask task = queue.Pop();
				UpdateChildrenStart(task, false);
				ScheduleFromStartDateCore(task.Node.Nodes);
				UpdateParentsTaskStartFinish(task.Node, false);
				for(int i = 0; i < task.Node.Successors.Count; i++) {
					GanttControlDependency dependency = task.Node.Successors[i];
					GanttControlTask successorTask = Tasks[dependency.Successor.Id];
					DateTime? startDate = CalcStartDate(dependency);
					if(successorTask.ScheduledStartDate < startDate)
						UpdateTaskStartDate(successorTask, startDate);
					if(successorTask.PredecessorsCount == 1)
						queue.Add(successorTask);
					successorTask.PredecessorsCount--;
				}
			}
		}
		/// <summary>
		/// The earliest successor start the dependency allows, in working time. With FinishToStart
		/// the successor starts at the predecessor's finish; with FinishToFinish it ends there;
		/// with StartToFinish it ends at the predecessor's start; with StartToStart it shares the
		/// start. Lag then shifts the start. Manual mode, predecessor finishing at 10:00,
		/// FinishToStart: a 1-hour lag gives 11:00 and a -1-hour lag gives 9:00.
		/// </summary>
		DateTime? CalcStartDate(GanttControlDependency dependency) {
			GanttControlTask predecessorTask = Tasks[dependency.Predecessor.Id];
			GanttControlTask successorTask = Tasks[dependency.Successor.Id];
			DateTime? startDate = DateTime.MinValue;
			switch(dependency.Type) {
				case DependencyType.FinishToStart:
					DateTime? finishDate = CalcFinishDate(predecessorTask.ScheduledFinishDate, successorTask.ScheduledDuration);
					startDate = CalcStartDate(finishDate, successorTask.ScheduledDuration);
					break;
				case DependencyType.FinishToFinish:
					startDate = CalcStartDate(predecessorTask.ScheduledFinishDate, successorTask.ScheduledDuration);
					break;
				case DependencyType.StartToFinish:
					startDate = CalcStartDate(predecessorTask.ScheduledStartDate, successorTask.ScheduledDuration);
					break;
				case DependencyType.StartToStart:
					startDate = predecessorTask.ScheduledStartDate;
					break;
			}
			if(dependency.Lag < TimeSpan.Zero)
				startDate = CalcStartDate(CalcFinishDate(startDate, successorTask.ScheduledDuration), successorTask.ScheduledDuration - dependency.Lag);
			if(dependency.Lag > TimeSpan.Zero)
				startDate = CalcStartDate(CalcFinishDate(startDate, successorTask.ScheduledDuration + dependency.Lag), successorTask.ScheduledDuration);
			return startDate;
		}
		/// <summary>
		/// The latest of all ancestors' starts and all predecessor constraints, or MinChartDateTime
		/// when there are none. A task listed as its own predecessor is ignored.
		/// </summary>
		DateTime? FindTaskStartDate(GanttControlTask task) {
			DateTime? startDate = DateTime.MinValue;
			for(GanttControlNode parent = task.Node.ParentNode; parent != null; parent = parent.ParentNode) {
				DateTime? parentStartDate = Tasks[parent.Id].ScheduledStartDate;
				if(startDate < parentStartDate)
					startDate = parentStartDate;
			}
			for(int i = 0; i < task.Node.Predecessors.Count; i++) {
				GanttControlDependency dependency = task.Node.Predecessors[i];
				GanttControlTask predecessorTask = Tasks[dependency.Predecessor.Id];
				if(task != predecessorTask) {
					DateTime? dependencyStartDate = CalcStartDate(dependency);
					if(startDate < dependencyStartDate)
						startDate = dependencyStartDate;
				}
			}
			if(startDate == DateTime.MinValue)
				startDate = MinChartDateTime;
			return startDate;
		}
		/// <summary>
		/// Returns whether the task had to move.
		/// </summary>
		bool CheckTaskStartDate(GanttControlTask task) {
			DateTime? startDate = FindTaskStartDate(task);
			if(startDate == task.ScheduledStartDate)
				return false;
			UpdateTaskStartDate(task, startDate);
			return true;
		}
		void OnStartChangedCore(GanttControlTask task, TimeSpan? delta) {
			OnStartFinishChangedCore(task, delta);
		}
		void OnFinishChangedCore(GanttControlTask task, TimeSpan? delta) {
			OnStartFinishChangedCore(task, delta);
		}
		/// <summary>
		/// Rolls up to the parents, shifts the children by the same delta, and reschedules each
		/// successor.
		/// </summary>
		void OnStartFinishChangedCore(GanttControlTask task, TimeSpan? delta) {
			UpdateParentsTaskStartFinish(task.Node, true);
			if(task.Node.HasChildren)
				MoveChildrenStart(task, delta);
			if(task.Node.Successors.Count > 0) {
				for(int i = 0; i < task.Node.Successors.Count; i++)
					OnPredecessorChangedCore(task.Node.Successors[i].Successor.Id);
			}
		}
		void OnDurationChangedCore(GanttControlTask task) {
			UpdateParentsTaskStartFinish(task.Node, true);
			if(task.Node.Successors.Count > 0) {
				for(int i = 0; i < task.Node.Successors.Count; i++)
					OnPredecessorChangedCore(task.Node.Successors[i].Successor.Id);
			}
		}
		/// <summary>
		/// Negative ids are ignored.
		/// </summary>
		void OnPredecessorChangedCore(int nodeId) {
			if(nodeId < 0)
				return;
			GanttControlTaskQueue queue = CreateGanttControlTaskQueue();
			queue.Add(Tasks[nodeId]);
			BreadthFirstTraversalTasks(queue);
		}
		/// <summary>
		/// Each task that moves updates its children, queues its successors and rolls up; a task
		/// that does not move ends the spread there.
		/// </summary>
		void BreadthFirstTraversalTasks(GanttControlTaskQueue queue) {
			while(queue.count > 0) {
				GanttControlTask task = queue.Pop();
				if(CheckTaskStartDate(task)) {
					UpdateChildrenStart(task, true);
					for(int i = 0; i < task.Node.Successors.Count; i++)
						queue.Add(Tasks[task.Node.Successors[i].Successor.Id]);
					UpdateParentsTaskStartFinish(task.Node, true);
				}
			}
		}
		GanttControlTaskQueue GetTaskQueue(IEnumerable<TreeListNode> nodes) {
			GanttControlTaskQueue queue = CreateGanttControlTaskQueue();
			foreach(TreeListNode node in nodes)
				queue.Add(Tasks[node.Id]);
			return queue;
		}
		/// <summary>
		/// The finish follows from start and duration; if a CustomTaskScheduling handler cancels,
		/// the old dates come back. Either way the dates are written to the data with
		/// CellValueChanged, widen the chart range, and mark the task ready.
		/// </summary>
		void UpdateTaskStartDate(GanttControlTask task, DateTime? startDate) {
			DateTime? oldStartDate = task.ScheduledStartDate;
			DateTime? oldFinishDate = task.ScheduledFinishDate;
			task.ScheduledStartDate = startDate;
			task.ScheduledFinishDate = CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			if(!RaiseCustomTaskScheduling(task)) {
				task.ScheduledStartDate = oldStartDate;
				task.ScheduledFinishDate = oldFinishDate;
			}
			BaseSetNodeValue(task.Node, ChartMappings.StartDateFieldName, task.ScheduledStartDate, true);
			BaseSetNodeValue(task.Node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
			UpdateChartStartAndFinish(task);
			task.IsReady = true;
		}
		/// <summary>
		/// Like UpdateTaskStartDate, but keeps the start and recomputes the duration from the new
		/// finish.
		/// </summary>
		void UpdateTaskFinishDate(GanttControlTask task, DateTime? finishDate) {
			DateTime? oldFinishDate = task.ScheduledFinishDate;
			TimeSpan? oldDuration = task.ScheduledDuration;
			task.ScheduledFinishDate = finishDate;
			task.ScheduledDuration = CalcDuration(task.ScheduledStartDate, finishDate);
			if(!RaiseCustomTaskScheduling(task)) {
				task.ScheduledFinishDate = oldFinishDate;
				task.ScheduledDuration = oldDuration;
			}
			BaseSetNodeValue(task.Node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
			BaseSetNodeValue(task.Node, ChartMappings.DurationFieldName, task.ScheduledDuration, true);
			UpdateChartStartAndFinish(task);
			task.IsReady = true;
		}
		/// <summary>
		/// Shifts every descendant by delta in working time. A negative delta extends each span
		/// back from its finish; a positive one extends it forward from its start and derives the
		/// new start. Successors outside this parent are collected and rescheduled after the
		/// children move.
		/// </summary>
		void MoveChildrenStart(GanttControlTask task, TimeSpan? delta) {
			if(!task.Node.HasChildren)
				return;
			GanttControlNode parentNode = task.Node;
			List<GanttControlNode> outerSuccessors = new List<GanttControlNode>();
			bool changed = false;
			for(int i = 0; i < parentNode.Nodes.Count; i++) {
				GanttControlNode child = parentNode.Nodes[i];
				GanttControlTask childTask = Tasks[child.Id];
				DateTime? startDate;
				if(delta < TimeSpan.Zero)
					startDate = ScheduleCalculator.CalcStartDate(childTask.ScheduledFinishDate, childTask.ScheduledDuration - delta);
				else {
					DateTime? finishDate = ScheduleCalculator.CalcFinishDate(childTask.ScheduledStartDate, childTask.ScheduledDuration + delta);
					startDate = ScheduleCalculator.CalcStartDate(finishDate, childTask.ScheduledDuration);
				}
				UpdateTaskStartDate(childTask, startDate);
				changed |= childTask.ScheduledStartDate != startDate;
				MoveChildrenStart(childTask, delta);
				for(int j = 0; j < child.Successors.Count; j++) {
					GanttControlNode successor = child.Successors[j].Successor;
					if(!Enumerable.Contains<TreeListNode>(parentNode.Nodes, successor) && !outerSuccessors.Contains(successor))
						outerSuccessors.Add(successor);
				}
			}
			if(changed)
				UpdateParentsTaskStartFinish(parentNode.Nodes[0], true);
			if(outerSuccessors.Count > 0)
				BreadthFirstTraversalTasks(GetTaskQueue(outerSuccessors));
		}
		/// <summary>
		/// Moves each child to its earliest allowed start. Once one child changes, changed stays
		/// set, so every later sibling is rewritten too. Successors of moved children are
		/// rescheduled, and the parent span is rolled up through the first child.
		/// </summary>
		void UpdateChildrenStart(GanttControlTask task, bool visitSuccessors = true) {
			GanttControlNode parentNode = task.Node;
			bool changed = false;
			List<GanttControlNode> successors = new List<GanttControlNode>();
			for(int i = 0; i < parentNode.Nodes.Count; i++) {
				GanttControlNode child = parentNode.Nodes[i];
				GanttControlTask childTask = Tasks[child.Id];
				DateTime? startDate = FindTaskStartDate(childTask);
				changed |= childTask.ScheduledStartDate != startDate;
				if(changed) {
					UpdateTaskStartDate(childTask, startDate);
					UpdateChildrenStart(childTask, visitSuccessors);
					if(visitSuccessors) {
						for(int j = 0; j < child.Successors.Count; j++) {
							GanttControlNode successor = child.Successors[j].Successor;
							if(!successors.Contains(successor))
								successors.Add(successor);
						}
					}
				}
			}
			if(successors.Count > 0)
				BreadthFirstTraversalTasks(GetTaskQueue(successors));
			if(changed)
				UpdateParentsTaskStartFinish(task.Node.Nodes[0], true);
		}
		/// <summary>
		/// Walks up the ancestors, setting each parent's span from the earliest child start to the
		/// latest child finish. A changed start resets the start, with the finish following the
		/// duration; since changed is then set, the finish is written too and the duration
		/// recomputed. The climb stops at the first parent that does not change. Example: children
		/// spanning days 1 to 5 and a parent on days 2 to 4 give a parent on days 1 to 5.
		/// </summary>
		void UpdateParentsTaskStartFinish(GanttControlNode node, bool visitSuccessors = true) {
			GanttControlNode parent = node.ParentNode;
			while(parent != null) {
				GanttControlTask parentTask = Tasks[parent.Id];
				bool changed = false;
				DateTime? startDate = DateTime.MaxValue;
				DateTime? finishDate = DateTime.MinValue;
				for(int i = 0; i < parent.Nodes.Count; i++) {
					GanttControlTask childTask = Tasks[parent.Nodes[i].Id];
					if(startDate > childTask.ScheduledStartDate)
						startDate = childTask.ScheduledStartDate;
					if(finishDate < childTask.ScheduledFinishDate)
						finishDate = childTask.ScheduledFinishDate;
				}
				changed |= parentTask.ScheduledStartDate != startDate;
				if(changed)
					UpdateTaskStartDate(parentTask, startDate);
				changed |= parentTask.ScheduledFinishDate != finishDate;
				if(changed)
					UpdateTaskFinishDate(parentTask, finishDate);
				if(changed) {
					if(visitSuccessors) {
						GanttControlTaskQueue queue = CreateGanttControlTaskQueue();
						for(int i = 0; i < parent.Successors.Count; i++)
							queue.Add(Tasks[parent.Successors[i].Successor.Id]);
						BreadthFirstTraversalTasks(queue);
					}
					node = parent;
					parent = parent.ParentNode;
				}
				else
					parent = null;
			}
		}
		#endregion
		#region Progress
		/// <summary>
		/// CustomTaskProgress handlers may alter task.Progress before it is written back as a
		/// percentage.
		/// </summary>
		void SetProgress(GanttControlTask task, float value) {
			task.Progress = value;
			RaiseCustomTaskProgress(task);
			BaseSetNodeValue(task.Node, ChartMappings.ProgressFieldName, task.Progress * 100f, true);
		}
		/// <summary>
		/// The value arrives as a percentage, so 50 becomes 0.5. Leaves receive it spread over
		/// time. Then every parent inside the subtree, deepest first, becomes the duration-weighted
		/// mean of its children, and finally every ancestor becomes the weighted mean over its
		/// leaves. Example: children of 2 and 6 days at 100% and 0% give 25%.
		/// </summary>
		void OnSetProgressCore(GanttControlNode node, float value) {
			value /= 100f;
			Tasks[node.Id].Progress = value;
			UpdateChildrenProgress(node, value);
			long totalDuration = 0L;
			long totalComplete = 0L;
			List<GanttControlNode> parents = new List<GanttControlNode>();
			Action<TreeListNode> collectParents = child => {
				if(child.HasChildren)
					parents.Add((GanttControlNode)child);
			};
			node.GanttControl.NodesIterator.DoLocal(collectParents, node.Nodes);
			foreach(GanttControlNode parent in parents.OrderBy(current => -current.Level)) {
				totalDuration = totalComplete = 0L;
				for(int i = 0; i < parent.Nodes.Count; i++) {
					GanttControlTask childTask = Tasks[parent.Nodes[i].Id];
					long duration = CalcTotalDuration(childTask.Node);
					totalDuration += duration;
					totalComplete += (long)((double)duration * (double)childTask.Progress);
				}
				value = totalDuration == 0L ? 0f : (float)((double)totalComplete / (double)totalDuration);
				SetProgress(Tasks[parent.Id], value);
			}
			for(GanttControlNode parent = node.ParentNode; parent != null; parent = parent.ParentNode) {
				totalDuration = totalComplete = 0L;
				CalcTotalDurationAndComplete(parent, ref totalDuration, ref totalComplete);
				value = totalDuration == 0L ? 0f : (float)((double)totalComplete / (double)totalDuration);
				SetProgress(Tasks[parent.Id], value);
			}
		}
		/// <summary>
		/// Sum of leaf durations in ticks; leaves must have a duration, because .Value throws on
		/// null.
		/// </summary>
		long CalcTotalDuration(GanttControlNode node) {
			if(!node.HasChildren)
				return Tasks[node.Id].ScheduledDuration.Value.Ticks;
			long duration = 0L;
			for(int i = 0; i < node.Nodes.Count; i++)
				duration += CalcTotalDuration(node.Nodes[i]);
			return duration;
		}
		/// <summary>
		/// Leaves without a duration count as zero here.
		/// </summary>
		void CalcTotalDurationAndComplete(GanttControlNode node, ref long totalDuration, ref long totalComplete) {
			if(!node.HasChildren) {
				GanttControlTask task = Tasks[node.Id];
				totalDuration += task.ScheduledDuration.GetValueOrDefault().Ticks;
				totalComplete += (long)((double)task.ScheduledDuration.GetValueOrDefault().Ticks * (double)task.Progress);
				return;
			}
			for(int i = 0; i < node.Nodes.Count; i++)
				CalcTotalDurationAndComplete(node.Nodes[i], ref totalDuration, ref totalComplete);
		}
		/// <summary>
		/// Spreads progress over the leaves as if work were done in time order. Each leaf adds a
		/// start event (key id+1) and a finish event (key -id-1); the offset keeps id 0 apart.
		/// Sweeping events by date, the work between them (active leaves times span) is used up;
		/// finished leaves get 1, and where the budget runs out the rest is split evenly. Example:
		/// A over hours 0 to 4, B over 2 to 6, at 50%: the budget is 4h, and A ends up at 0.75 and
		/// B at 0.25.
		/// </summary>
		void UpdateChildrenProgress(GanttControlNode node, float val) {
			Dictionary<int, GanttControlTask> bounds = new Dictionary<int, GanttControlTask>();
			long duration = 0L;
			Action<TreeListNode> collectTasks = child => {
				if(!child.HasChildren) {
					GanttControlTask task = Tasks[child.Id];
					bounds.Add(child.Id + 1, task);
					bounds.Add(-child.Id - 1, task);
					duration += task.ScheduledDuration.Value.Ticks;
				}
			};
			node.GanttControl.NodesIterator.DoLocal(collectTasks, node.Nodes);
			IEnumerable<KeyValuePair<int, GanttControlTask>> orderedBounds = bounds.OrderBy(pair => pair.Key > 0 ? pair.Value.ScheduledStartDate : pair.Value.ScheduledFinishDate);
			List<GanttControlTask> activeTasks = new List<GanttControlTask>();
			long elapsed = 0L;
			long remaining = (long)(duration * Convert.ToDouble(val.ToString()));
			DateTime lastDate = DateTime.MinValue;
			foreach(KeyValuePair<int, GanttControlTask> pair in orderedBounds) {
				DateTime? date = pair.Key > 0 ? pair.Value.ScheduledStartDate : pair.Value.ScheduledFinishDate;
				if(activeTasks.Count > 0)
					elapsed = activeTasks.Count * CalcDuration(lastDate, date).Value.Ticks;
				else
					elapsed = 0L;
				if(pair.Key > 0) {
					if(remaining > elapsed)
						remaining -= elapsed;
					else {
						for(int i = 0; i < activeTasks.Count; i++) {
							GanttControlTask task = activeTasks[i];
							double completed = CalcDuration(task.ScheduledStartDate, lastDate).Value.Ticks + (double)remaining / (double)activeTasks.Count;
							val = (float)(completed / task.ScheduledDuration.Value.Ticks);
							SetProgress(task, val);
						}
						return;
					}
					activeTasks.Add(pair.Value);
				}
				else {
					if(remaining > elapsed) {
						remaining -= elapsed;
						SetProgress(pair.Value, 1f);
					}
					else {
						for(int i = 0; i < activeTasks.Count; i++) {
							GanttControlTask task = activeTasks[i];
							double completed = CalcDuration(task.ScheduledStartDate, lastDate).Value.Ticks + (double)remaining / (double)activeTasks.Count;
							val = (float)(completed / task.ScheduledDuration.Value.Ticks);
							SetProgress(task, val);
						}
						return;
					}
					activeTasks.Remove(pair.Value);
				}
				lastDate = date.Value;
			}
		}
		#endregion
		#region Misc
		public GanttControlHitInfo CalcHitInfo(Point pt) {
			return ViewInfo.CalcHitInfo(pt);
		}
		protected internal new bool IsRightToLeft { get { return base.IsRightToLeft; } }
		protected internal bool EnableDirectXPaint { get { return DirectXProvider.Enabled; } }
		protected internal DirectXProvider DirectXProvider { get { return GetDirectXProvider(); } }
		internal RowInfo GetFocusedRowInfo() {
			return FocusedRow;
		}
		/// <summary>
		/// Zoom is checked in loading mode before the base finishes loading.
		/// </summary>
		protected override void OnLoaded() {
			CheckZoom(true);
			base.OnLoaded();
		}
		/// <summary>
		/// Replaces any selection with this node alone, sets focus and row index directly, and
		/// raises FocusedNodeChanged with the old node.
		/// </summary>
		internal void ChangeFocusedNode(TreeListNode node) {
			if(node == null)
				return;
			TreeListNode oldNode = FocusedNode;
			Selection.UnselectAll();
			SetFocusedNodeCore(node);
			SetFocusedRowIndexCore(GetVisibleIndexByNode(node));
			Selection.SelectNode(node);
			RaiseFocusedNodeChanged(oldNode, node);
		}
		internal TreeList TreeList { get { return this; } }
		#endregion
		#region Hidden tree list properties
		/// <summary>
		/// Hidden from the designer and serialization; dynamic loading is always off and
		/// assignments are ignored.
		/// </summary>
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public sealed override bool EnableDynamicLoading {
			get { return false; }
			set { }
		}
		/// <summary>
		/// The tree-list members that follow stay usable from code but are hidden from the designer
		/// and not serialized.
		/// </summary>
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new XtraTreeList.Columns.TreeListColumn HierarchyColumn {
			get { return base.HierarchyColumn; }
			set { base.HierarchyColumn = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string HierarchyFieldName {
			get { return base.HierarchyFieldName; }
			set { base.HierarchyFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TreeViewFieldName {
			get { return base.TreeViewFieldName; }
			set { base.TreeViewFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new XtraTreeList.Columns.TreeListColumn TreeViewColumn {
			get { return base.TreeViewColumn; }
			set { base.TreeViewColumn = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new XtraTreeList.Columns.TreeListColumn AutoFillColumn {
			get { return base.AutoFillColumn; }
			set { base.AutoFillColumn = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string AutoFillFieldName {
			get { return base.AutoFillFieldName; }
			set { base.AutoFillFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string DataMember {
			get { return base.DataMember; }
			set { base.DataMember = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ImageIndexFieldName {
			get { return base.ImageIndexFieldName; }
			set { base.ImageIndexFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string KeyFieldName {
			get { return base.KeyFieldName; }
			set { base.KeyFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ParentFieldName {
			get { return base.ParentFieldName; }
			set { base.ParentFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ChildListFieldName {
			get { return base.ChildListFieldName; }
			set { base.ChildListFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string PreviewFieldName {
			get { return base.PreviewFieldName; }
			set { base.PreviewFieldName = value; }
		}
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string CheckBoxFieldName {
			get { return base.CheckBoxFieldName; }
			set { base.CheckBoxFieldName = value; }
		}
		#endregion
		/// <summary>
		/// Sentinel key for nodes whose key value is null, compared by reference.
		/// </summary>
		class NullValue {
			public static readonly NullValue Default = new NullValue();
		}
		/// <summary>
		/// A minimal FIFO queue built as a singly linked list. Pop expects count above zero and
		/// throws NullReferenceException on an empty queue, so callers loop while count &gt; 0.
		/// Contains is a linear scan.
		/// </summary>
		class GanttControlTaskQueue {
			GanttControlTaskQueueItem head;
			GanttControlTaskQueueItem tail;
			public int count;
			public void Add(GanttControlTask task) {
				if(head == null)
					head = tail = new GanttControlTaskQueueItem(task);
				else {
					GanttControlTaskQueueItem item = new GanttControlTaskQueueItem(task);
					tail.link = item;
					tail = item;
				}
				count++;
			}
			public bool Contains(GanttControlTask task) {
				for(GanttControlTaskQueueItem item = head; item != null; item = item.link) {
					if(item.task == task)
						return true;
				}
				return false;
			}
			public GanttControlTask Pop() {
				GanttControlTask task = head.task;
				GanttControlTaskQueueItem item = head;
				head = head.link;
				item.Dispose();
				count--;
				return task;
			}
			class GanttControlTaskQueueItem : IDisposable {
				public GanttControlTask task;
				public GanttControlTaskQueueItem link;
				public GanttControlTaskQueueItem(GanttControlTask task) {
					this.task = task;
				}
				/// <summary>
				/// Drops references so a popped item holds neither its task nor the rest of the
				/// chain.
				/// </summary>
				public void Dispose() {
					task = null;
					link = null;
				}
				public override string ToString() {
					return task.ToString();
				}
			}
		}
	}
}
