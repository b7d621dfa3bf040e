/*
 * Lays out the chart side of a gantt control and hit-tests points on it. A date maps to an x
 * position through three values: a zoom factor in pixels per tick, a start date, and a horizontal
 * content offset. CalcViewInfo is the entry point. It sets the bounds, recomputes the date range,
 * clamps the offset, and then computes the rulers, the task infos and the dependency infos, in
 * that order. Zoom and visible-range changes recompute the range and offset so that a chosen date
 * stays at a chosen x, and then ask GanttViewInfo to update the chart. Task states and
 * interactions are remembered by node Id, so they carry over when the task infos are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Chart;
using DevExpress.XtraGantt.Chart.Interactions;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraGantt.ViewInfo {
	public class GanttChartViewInfo {
		/// <summary>
		/// These are unscaled pixel sizes, passed through ScaleIntegerInternal before use. ZoomStep
		/// is the factor applied by one ZoomIn or ZoomOut in smooth mode.
		/// </summary>
		const int DefaultColumnWidth = 40, DefaultIndent = 40, ArrowSize = 8, DependencyIndent = 8, HitIndent = 3;
		const double ZoomStep = 1.5;
		/// <summary>
		/// Only non-normal states and interactions are stored; resetting one to Normal or None
		/// removes its entry.
		/// </summary>
		readonly Dictionary<int, ObjectState> taskStates = new Dictionary<int, ObjectState>();
		readonly Dictionary<int, InteractionType> taskInteractions = new Dictionary<int, InteractionType>();
		/// <summary>
		/// At most one dependency holds a non-normal state. The reference and the state are kept
		/// here so CreateDependencyInfo can reapply them after DependenciesInfo is rebuilt.
		/// </summary>
		GanttControlDependency stateDependency;
		ObjectState dependencyState;
		GanttChartItemsInfoCreator itemsInfoCreator;
		/// <summary>
		/// Measured in pixels per tick. A value of 0 means it has not been computed yet.
		/// </summary>
		double zoomFactor;
		/// <summary>
		/// These start at the opposite extremes, so the comparisons in CalcRange and
		/// CalcStartDateCore have no effect until SetVisibleRange stores a real range.
		/// </summary>
		DateTime visibleStart = DateTime.MaxValue, visibleFinish = DateTime.MinValue;
		public GanttChartViewInfo(GanttControlViewInfo viewInfo) {
			GanttViewInfo = viewInfo;
			RulerCalculator = CreateRulerCalculator();
			Rulers = new GanttTimescaleRulerCollection();
		}
		public GanttControlViewInfo GanttViewInfo { get; }
		public GanttControl GanttControl { get { return GanttViewInfo.GanttControl; } }
		public GanttControlEmbeddedLookAndFeel ElementsLookAndFeel { get { return GanttControl.ElementsLookAndFeelInternal; } }
		public TimescaleRulerCalculator RulerCalculator { get; }
		public GanttTimescaleRulerCollection Rulers { get; }
		public Rectangle ContentBounds { get; private set; }
		public Rectangle TimescaleContentBounds { get; private set; }
		public double ContentOffset { get; private set; }
		public double ContentWidth { get; private set; }
		public DateTime StartDate { get; private set; }
		public DateTime FinishDate { get; private set; }
		public virtual double ZoomFactor {
			// On first use, the factor is computed lazily from the main time ruler's unit and
			// count.
			get {
				if(zoomFactor <= 0)
					zoomFactor = CalcZoomFactor(GanttControl.OptionsMainTimeRuler.Unit, GanttControl.OptionsMainTimeRuler.Count);
				return zoomFactor;
			}
			// The value is clamped between the zoom that fits 10 years into one column and the
			// zoom that fits 1 millisecond into one column.
			set { zoomFactor = Math.Max(CalcZoomFactor(GanttTimescaleUnit.Year, 10), Math.Min(CalcZoomFactor(GanttTimescaleUnit.Millisecond, 1), value)); }
		}
		public Color CandidateLineColor { get { return ElementsLookAndFeel.GetDependencyLineColor(); } }
		public int DependencyThickness { get { return GanttViewInfo.ScaleIntegerInternal(1); } }
		public List<GanttChartTaskInfo> TasksInfo { get; } = new List<GanttChartTaskInfo>();
		public List<GanttTaskDependencyInfo> DependenciesInfo { get; } = new List<GanttTaskDependencyInfo>();
		GanttChartItemsInfoCreator ItemsInfoCreator { get { return itemsInfoCreator ?? (itemsInfoCreator = SetItemsInfoCreatorCore()); } }
		protected virtual TimescaleRulerCalculator CreateRulerCalculator() {
			return new TimescaleRulerCalculator(this);
		}
		protected virtual GanttChartItemsInfoCreator SetItemsInfoCreatorCore() {
			return new GanttChartItemsInfoCreator(this);
		}
		protected virtual int GetScrollIndent() {
			return GanttControl.ScrollInfo.VScrollVisible ? GanttControl.ScrollInfo.VScrollWidth : 0;
		}
		protected internal virtual int GetControlTopRowIndex() {
			return GanttControl.TopVisibleNodeIndex;
		}
		protected internal virtual int GetChartRowMinHeight() {
			return ElementsLookAndFeel.GetTaskElementMinSize(GanttViewInfo.GInfo.Cache, GanttChartItemType.Task).Height + ElementsLookAndFeel.GetRowPadding().Height;
		}
		/// <summary>
		/// Returns the zoom at which count units fill one default column. The column is
		/// DefaultColumnWidth, scaled for DPI and then by the TimescaleColumnSize percentage. For
		/// example, if scaling leaves 40 unchanged and TimescaleColumnSize is 100, then Day with
		/// count 1 gives 40 / TimeSpan.TicksPerDay pixels per tick, which is 40 px per day.
		/// </summary>
		double CalcZoomFactor(GanttTimescaleUnit unit, int count) {
			return GanttViewInfo.ScaleIntegerInternal(DefaultColumnWidth) * GanttControl.TimescaleColumnSize / 100d / TimescaleRulerCalculator.GetUnitTicks(unit) / count;
		}
		public void CalcViewInfo(Rectangle bounds, GraphicsCache cache) {
			int indent = GetScrollIndent();
			// The vertical scrollbar width is taken off the chart width. In right-to-left layout,
			// X also moves right by that width, so the reserved strip stays on the left.
			ContentBounds = new Rectangle(GanttControl.IsRightToLeft ? bounds.X + indent : bounds.X, bounds.Y, Math.Max(0, bounds.Width - indent), bounds.Height);
			// The header height is capped at the content height, so TimescaleContentBounds never
			// gets a negative height.
			int header = Math.Min(ContentBounds.Height, GanttViewInfo.ColumnPanelRect.Height);
			TimescaleContentBounds = new Rectangle(ContentBounds.X, ContentBounds.Y + header, ContentBounds.Width, ContentBounds.Height - header);
			CalcRange();
			// This clamp needs the ContentWidth that CalcRange just set. It keeps the offset
			// between width − ContentWidth and 0. For example, ContentWidth 1500 in a 1000 px view
			// allows offsets from -500 to 0.
			ContentOffset = Math.Max(Math.Min(ContentOffset, 0), ContentBounds.Width - ContentWidth);
			// Rulers read dates through GetDateByPosition, so they must be computed after the
			// range and offset are final.
			RulerCalculator.Calc(cache);
			CalcTasksInfo(cache);
			CalcDependencies(GanttViewInfo);
		}
		void CalcRange() {
			GanttChartInteractionController controller = GanttControl.Handler.ChartHandler.InteractionController;
			// The start is the chart start moved left by the left indent, or visibleStart if that
			// is earlier. It is then passed through the interaction controller's check.
			StartDate = controller.CheckStartDateTicks(CalcStartDateCore());
			DateTime finish = GanttControl.GetChartFinishDate();
			// A finish that comes before the start is replaced by the start. The right indent is
			// then added after converting it from pixels to ticks by dividing by ZoomFactor.
			finish = AddTicks(finish < StartDate ? StartDate : finish, GetIndent(GanttControl.TimescaleRightIndent) / ZoomFactor);
			if(finish < visibleFinish)
				finish = visibleFinish;
			// ContentWidth is never narrower than the view. For example, tasks spanning 300 px in
			// a 1000 px view still give 1000, and FinishDate is then derived from that width, so
			// it can fall after the last task.
			ContentWidth = Math.Max(ContentBounds.Width, (controller.CheckFinishDateTicks(finish).Ticks - StartDate.Ticks) * ZoomFactor);
			FinishDate = AddTicks(StartDate, ContentWidth / ZoomFactor);
		}
		/// <summary>
		/// MinValue or MaxValue from GetChartStartDate is treated as having no start date, and
		/// today is used instead.
		/// </summary>
		protected internal DateTime CalcStartDateCore() {
			DateTime start = GanttControl.GetChartStartDate();
			if(start == DateTime.MinValue || start == DateTime.MaxValue)
				start = DateTime.Today;
			start = AddTicks(start, -GetIndent(GanttControl.TimescaleLeftIndent) / ZoomFactor);
			return start < visibleStart ? start : visibleStart;
		}
		int GetIndent(int indent) {
			// A negative indent selects the default of 40 px, scaled for DPI.
			return indent < 0 ? GanttViewInfo.ScaleIntegerInternal(DefaultIndent) : indent;
		}
		/// <summary>
		/// The sum is done in double and saturates at MinValue or MaxValue. The DateTime
		/// constructor, by contrast, throws for tick counts out of range.
		/// </summary>
		static DateTime AddTicks(DateTime date, double ticks) {
			double res = date.Ticks + ticks;
			return res <= 0 ? DateTime.MinValue : res >= DateTime.MaxValue.Ticks ? DateTime.MaxValue : new DateTime((long)res);
		}
		/// <summary>
		/// GetPositionByDate and GetDateByPosition are inverses of each other. For example, with 40
		/// px per day, offset -80 and X 100, a date 2 days after StartDate lands at 100 − 80 + 80 =
		/// 100.
		/// </summary>
		public double GetPositionByDate(DateTime date) {
			return ContentBounds.X + ContentOffset + (date.Ticks - StartDate.Ticks) * ZoomFactor;
		}
		public DateTime GetDateByPosition(float position) {
			return AddTicks(StartDate, (position - ContentBounds.X - ContentOffset) / ZoomFactor);
		}
		public Rectangle GetClipBounds(GraphicsCache cache, Rectangle bounds) {
			return Rectangle.Intersect(bounds, Rectangle.Round(cache.Graphics.ClipBounds));
		}
		/// <summary>
		/// The bounds are trimmed horizontally to the content area, widened by the dependency
		/// indent on each side, and become empty when there is no overlap. Y and height are
		/// unchanged.
		/// </summary>
		public RectangleF GetVisibleBounds(RectangleF bounds) {
			float indent = GanttViewInfo.ScaleIntegerInternal(DependencyIndent);
			float left = Math.Max(bounds.Left, ContentBounds.Left - indent), right = Math.Min(bounds.Right, ContentBounds.Right + indent);
			return right < left ? RectangleF.Empty : new RectangleF(left, bounds.Y, right - left, bounds.Height);
		}
		public SkinElement GetHeaderSkinElement() {
			return GanttControlSkins.GetSkin(ElementsLookAndFeel)[GanttControlSkins.SkinTimescaleHeader];
		}
		public bool CanShowHScrollBar() {
			// The horizontal scrollbar is shown only when the chart panel is visible and the
			// content is at least one pixel wider than the view.
			return GanttControl.OptionsSplitter.PanelVisibility != GanttPanelVisibility.Tree && ContentWidth - ContentBounds.Width >= 1;
		}
		public void SetContentOffsetInternal(double offset) {
			ContentOffset = offset;
		}
		/// <summary>
		/// An empty or reversed range, or a zero-width view, is ignored. The zoom fits the range
		/// into the width, so 1000 px for 10 days gives 100 px per day, within the ZoomFactor
		/// clamp. The stored bounds keep widening later ranges until they are set again.
		/// </summary>
		public void SetVisibleRange(DateTime start, DateTime finish) {
			if(finish <= start || ContentBounds.Width <= 0)
				return;
			visibleStart = start;
			visibleFinish = finish;
			ZoomFactor = ContentBounds.Width / (double)(finish.Ticks - start.Ticks);
			UpdateMainTimeRulerUnit();
			CalcRange();
			// StartDate is never later than start, because CalcStartDateCore returns the earlier
			// of the two. The offset is therefore ≤ 0, and GetPositionByDate(start) equals
			// ContentBounds.X.
			SetContentOffsetInternal((StartDate.Ticks - start.Ticks) * ZoomFactor);
			GanttViewInfo.UpdateChart();
		}
		/// <summary>
		/// While loading, the zoom is set directly and the offset reset to 0. Otherwise the zoom is
		/// anchored at the left edge.
		/// </summary>
		public void CheckZoom(GanttZoomInfo zoomInfo, bool isLoading) {
			double zoom = CalcZoomFactor(zoomInfo.Unit, zoomInfo.Count);
			if(!isLoading) {
				SetZoomFactor(ContentBounds.X, zoom);
				return;
			}
			ZoomFactor = zoom;
			ContentOffset = 0;
		}
		/// <summary>
		/// Outside FixedIntervals mode, the zoom scales continuously and the ruler unit follows it.
		/// In FixedIntervals mode, it moves one unit step. A factor of exactly 1 does nothing.
		/// </summary>
		public void UpdateZoomFactor(int x, double factor) {
			if(GanttControl.ZoomMode != GanttZoomMode.FixedIntervals)
				SetZoomFactor(x, ZoomFactor * factor, true);
			else if(factor > 1)
				ZoomIn(x);
			else if(factor < 1)
				ZoomOut(x);
		}
		/// <summary>
		/// Units run from finest to coarsest, as the unitTicks table indexed by unit shows. Step -1
		/// therefore moves to a finer unit, which zooms in.
		/// </summary>
		public void ZoomIn(int x) {
			Zoom(x, -1, ZoomStep);
		}
		public void ZoomOut(int x) {
			Zoom(x, 1, 1 / ZoomStep);
		}
		/// <summary>
		/// In Smooth mode the current zoom is multiplied by factor. In the other modes the unit
		/// shifts by step within MinUnit..MaxUnit, with count 1, and zoom is set so one unit fills
		/// a column. At either limit, nothing changes.
		/// </summary>
		void Zoom(int x, int step, double factor) {
			if(GanttControl.ZoomMode == GanttZoomMode.Smooth) {
				SetZoomFactor(x, ZoomFactor * factor, true);
				return;
			}
			GanttControlOptionsMainTimeRuler options = GanttControl.OptionsMainTimeRuler;
			GanttTimescaleUnit unit = options.Unit + step;
			if(unit < options.MinUnit || unit > options.MaxUnit)
				return;
			options.SetParams(unit, 1);
			SetZoomFactor(x, CalcZoomFactor(unit, 1));
		}
		/// <summary>
		/// The date under x before the zoom stays under x afterwards. If x is outside the content,
		/// the left edge is used instead.
		/// </summary>
		void SetZoomFactor(int x, double zoom, bool updateUnit = false) {
			if(x < ContentBounds.Left || x > ContentBounds.Right)
				x = ContentBounds.X;
			DateTime date = GetDateByPosition(x);
			ZoomFactor = zoom;
			if(updateUnit)
				UpdateMainTimeRulerUnit();
			CalcRange();
			// Solving GetPositionByDate(date) = x for the offset gives this formula. UpdateChart
			// then recalculates, and its clamp may still shift the offset near either end.
			SetContentOffsetInternal(x - ContentBounds.X - (date.Ticks - StartDate.Ticks) * ZoomFactor);
			GanttViewInfo.UpdateChart();
		}
		/// <summary>
		/// Chooses the finest unit, starting at MinUnit, whose one-unit column would be at least
		/// half a default column wide. For example, with a 40 px default, a zoom showing an hour as
		/// 15 px is below 20 px, so the search moves on to Day. The search stops at MaxUnit.
		/// </summary>
		void UpdateMainTimeRulerUnit() {
			GanttControlOptionsMainTimeRuler options = GanttControl.OptionsMainTimeRuler;
			GanttTimescaleUnit unit = options.MinUnit;
			while(unit < options.MaxUnit && ZoomFactor * 2 < CalcZoomFactor(unit, 1))
				unit++;
			if(unit != options.Unit)
				options.SetParams(unit, 1);
		}
		/// <summary>
		/// Previous infos are kept in a copy, so an info whose task and item type are unchanged can
		/// be reused.
		/// </summary>
		void CalcTasksInfo(GraphicsCache cache) {
			List<GanttChartTaskInfo> oldInfos = new List<GanttChartTaskInfo>(TasksInfo);
			ItemsInfoCreator.ResetCache();
			RowsInfo rows = GanttViewInfo.RowsInfo;
			for(int i = 0; i < rows.Count; i++) {
				GanttControlNode node = (GanttControlNode)rows[i].Node;
				GanttControlTask task = GanttControl.Tasks[node.Id];
				// Tasks that are missing or not ready get no info.
				if(task == null || !task.IsReady)
					continue;
				// A summary task takes priority over the milestone check.
				GanttChartItemType type = task.Type == GanttControlTaskType.SummaryTask ? GanttChartItemType.SummaryTask : task.IsMilestone ? GanttChartItemType.Milestone : GanttChartItemType.Task;
				GanttChartTaskInfo info = oldInfos.Find(item => item.Task == task && item.Type == type);
				if(info != null)
					TasksInfo.Add(info);
				// The index passed is the reused info's position, or the next free slot, Count,
				// for a task with no reusable info.
				ItemsInfoCreator.CreateTaskInfo(info != null ? TasksInfo.Count - 1 : TasksInfo.Count, node, rows[i].Bounds);
			}
			// The geometry of each info is computed only after the list holds every visible task.
			foreach(GanttChartTaskInfo info in TasksInfo)
				info.Calc(cache, this);
		}
		public GanttChartTaskInfo GetTaskInfoByNodeId(GanttControlNode node) {
			return TasksInfo.Find(info => info.Node.Id == node.Id);
		}
		/// <summary>
		/// Null scheduled dates fall back to the info's own dates. A milestone keeps its width and
		/// is centred on the start date. Other shapes are at least 1 px wide.
		/// </summary>
		public RectangleF CalcTaskScheduledBounds(GanttChartTaskInfo info, GanttTaskSchedulingInfo schedulingInfo) {
			RectangleF bounds = info.ShapeBounds;
			float left = (float)GetPositionByDate(schedulingInfo.StartDate ?? info.StartDate);
			if(info.Type == GanttChartItemType.Milestone)
				return new RectangleF(left - bounds.Width / 2, bounds.Y, bounds.Width, bounds.Height);
			return new RectangleF(left, bounds.Y, Math.Max(1, (float)GetPositionByDate(schedulingInfo.FinishDate ?? info.FinishDate) - left), bounds.Height);
		}
		/// <summary>
		/// The state is recorded even for a node with no info yet. It is also applied at once when
		/// the node is visible.
		/// </summary>
		public void SetTaskInfoState(GanttControlNode node, ObjectState state) {
			if(state == ObjectState.Normal)
				taskStates.Remove(node.Id);
			else
				taskStates[node.Id] = state;
			GetTaskInfoByNodeId(node)?.SetState(state);
		}
		/// <summary>
		/// Reapplies a remembered state to a freshly built info, or Normal if none is stored.
		/// </summary>
		public void SetTaskInfoActualState(GanttChartTaskInfo info) {
			ObjectState state;
			info.SetState(taskStates.TryGetValue(info.Node.Id, out state) ? state : ObjectState.Normal);
		}
		public void SetTaskInfoInteraction(GanttControlNode node, InteractionType interaction) {
			if(interaction == InteractionType.None)
				taskInteractions.Remove(node.Id);
			else
				taskInteractions[node.Id] = interaction;
			GanttChartTaskInfo info = GetTaskInfoByNodeId(node);
			if(info != null)
				info.Interaction = interaction;
		}
		public void SetTaskInfoActualInteraction(GanttChartTaskInfo info) {
			InteractionType interaction;
			info.Interaction = taskInteractions.TryGetValue(info.Node.Id, out interaction) ? interaction : InteractionType.None;
		}
		public void CalcDependencies(GanttControlViewInfo viewInfo) {
			DependenciesInfo.Clear();
			GanttControl.CalcDependencies(viewInfo);
		}
		/// <summary>
		/// The top argument is replaced by the top visible row index, and both ends are made
		/// relative to it. For example, with top 10, rows 3 and 7 become -7 and -3: both are above,
		/// so the link is skipped. Rows 3 and 25 with bottom 12 become -7 and 15, which straddle
		/// the window, so the link is drawn.
		/// </summary>
		public void CalcDependencyInfo(int top, int bottom, GanttControlDependency dependency, Func<int, GanttControlTask> getTask) {
			top = GetControlTopRowIndex();
			int predecessor = dependency.PredecessorVisibleIndex - top, successor = dependency.SuccessorVisibleIndex - top;
			if(predecessor < 0 && successor < 0 || predecessor > bottom && successor > bottom)
				return;
			CreateDependencyInfo(top, bottom, dependency, getTask);
		}
		public void CreateDependencyInfo(int top, int bottom, GanttControlDependency dependency, Func<int, GanttControlTask> getTask) {
			GanttControlTask predecessor = getTask(dependency.Predecessor.Id), successor = getTask(dependency.Successor.Id);
			// Both tasks must exist and be ready, and at least one row must be laid out.
			if(predecessor == null || successor == null || !predecessor.IsReady || !successor.IsReady || GanttViewInfo.RowsInfo.Count == 0)
				return;
			top = GetControlTopRowIndex();
			GanttTaskDependencyInfo info = new GanttTaskDependencyInfo(this) { Dependency = dependency };
			info.Appearance.Assign(GanttViewInfo.PaintAppearance.Dependency);
			// The default routing runs only when RaiseCustomCalcTaskDependency returns false.
			if(!GanttControl.RaiseCustomCalcTaskDependency(info, successor, predecessor, dependency.Type))
				CalcDependencyLines(info, GetTaskBounds(predecessor, dependency.PredecessorVisibleIndex - top), GetTaskBounds(successor, dependency.SuccessorVisibleIndex - top), dependency.Type);
			// The dependency is matched by reference against the one stored by
			// SetDependencyInteractionState.
			info.SetState(dependency == stateDependency ? dependencyState : ObjectState.Normal);
			DependenciesInfo.Add(info);
		}
		public GanttTaskDependencyInfo CreateFreeDependencyInfo(GanttControlTask predecessor, GanttChartTaskInfo successor, DependencyType type, int priority, bool predecessorBelow) {
			GanttTaskDependencyInfo info = new GanttTaskDependencyInfo(this);
			// When predecessorBelow is true and priority is negative, the predecessor is placed at
			// row Count, one row below the last laid-out row. Otherwise priority is used as the
			// row.
			CalcDependencyLines(info, GetTaskBounds(predecessor, predecessorBelow && priority < 0 ? GanttViewInfo.RowsInfo.Count : priority), successor.ShapeBounds, type);
			return info;
		}
		/// <summary>
		/// A visible task's shape is used directly. For other tasks, a rectangle is built from the
		/// nearest row and shifted by whole row heights.
		/// </summary>
		RectangleF GetTaskBounds(GanttControlTask task, int row) {
			GanttChartTaskInfo info = GetTaskInfoByNodeId(task.Node);
			if(info != null)
				return info.ShapeBounds;
			RowsInfo rows = GanttViewInfo.RowsInfo;
			Rectangle r = rows[Math.Max(0, Math.Min(rows.Count - 1, row))].Bounds;
			// For example, row -2 takes row 0 moved up two heights. Row Count+1 takes the last row
			// moved down two heights. The bar fills the middle half of the row.
			r.Y += (row < 0 ? row : Math.Max(0, row - rows.Count + 1)) * r.Height;
			float left = (float)GetPositionByDate(task.ScheduledStartDate.GetValueOrDefault());
			return new RectangleF(left, r.Y + r.Height / 4f, (float)GetPositionByDate(task.ScheduledFinishDate.GetValueOrDefault()) - left, r.Height / 2f);
		}
		/// <summary>
		/// Routes an orthogonal polyline. FinishToStart and FinishToFinish leave from the right
		/// edge; the others leave from the left. FinishToStart and StartToStart enter at the left
		/// edge, ending one arrow length before it. outDir and inDir are +1 for rightward and -1
		/// for leftward.
		/// </summary>
		void CalcDependencyLines(GanttTaskDependencyInfo info, RectangleF from, RectangleF to, DependencyType type) {
			bool fromFinish = type == DependencyType.FinishToStart || type == DependencyType.FinishToFinish, toStart = type == DependencyType.FinishToStart || type == DependencyType.StartToStart;
			float indent = GanttViewInfo.ScaleIntegerInternal(DependencyIndent), arrow = GanttViewInfo.ScaleIntegerInternal(ArrowSize);
			int outDir = fromFinish ? 1 : -1, inDir = toStart ? 1 : -1;
			PointF start = new PointF(fromFinish ? from.Right : from.Left, from.Y + from.Height / 2);
			PointF end = new PointF(toStart ? to.Left - arrow : to.Right + arrow, to.Y + to.Height / 2);
			float x1 = start.X + outDir * indent, x2 = end.X - inDir * indent;
			List<PointF> points = new List<PointF> { start };
			// Opposite directions, as in FinishToFinish or StartToStart, take a single vertical at
			// the outermost stub. That is the larger x for rightward and the smaller for leftward,
			// so the line clears both edges.
			if(outDir != inDir) {
				float x = outDir > 0 ? Math.Max(x1, x2) : Math.Min(x1, x2);
				points.Add(new PointF(x, start.Y));
				points.Add(new PointF(x, end.Y));
			}
			else if((end.X - x1) * inDir >= 0) {
				// Same direction, with the end still ahead of the outgoing stub, takes one
				// vertical at x1. For example, start 100, indent 8 and end 150 give the points
				// 100, 108, 108, 150.
				points.Add(new PointF(x1, start.Y));
				points.Add(new PointF(x1, end.Y));
			}
			else {
				// The end lies behind the stub, so the path doubles back at the vertical midpoint.
				// For example, an end at 90 gives x2 = 82, and the route runs 100 → 108, down to
				// the midpoint, back to 82, down to the end row, then to 90.
				float y = (start.Y + end.Y) / 2;
				points.AddRange(new[] { new PointF(x1, start.Y), new PointF(x1, y), new PointF(x2, y), new PointF(x2, end.Y) });
			}
			points.Add(end);
			float thickness = DependencyThickness;
			// Each segment becomes a rectangle widened by thickness on both axes and centred on
			// the segment, so vertical and horizontal pieces have the same stroke.
			for(int i = 1; i < points.Count; i++) {
				PointF p = points[i - 1], q = points[i];
				info.Lines.Add(new RectangleF(Math.Min(p.X, q.X) - thickness / 2, Math.Min(p.Y, q.Y) - thickness / 2, Math.Abs(q.X - p.X) + thickness, Math.Abs(q.Y - p.Y) + thickness));
			}
			// The arrow fills the arrow-sized gap next to the target. The image is mirrored
			// horizontally when the line enters from the right.
			info.ArrowBounds = Rectangle.Round(new RectangleF(toStart ? end.X : to.Right, end.Y - arrow / 2, arrow, arrow));
			info.FlipType = toStart ? RotateFlipType.RotateNoneFlipNone : RotateFlipType.RotateNoneFlipX;
		}
		/// <summary>
		/// Only one dependency is remembered. Normal clears it.
		/// </summary>
		public void SetDependencyInteractionState(GanttTaskDependencyInfo info, ObjectState state) {
			stateDependency = state == ObjectState.Normal ? null : info.Dependency;
			dependencyState = state;
			info.SetState(state);
		}
		/// <summary>
		/// The hit areas are the drawn rectangles grown by HitIndent on every side.
		/// </summary>
		public void UpdateDependencyInfo(GanttTaskDependencyInfo info) {
			int indent = GanttViewInfo.ScaleIntegerInternal(HitIndent);
			info.HitTestLines.Clear();
			foreach(RectangleF line in info.Lines)
				info.HitTestLines.Add(RectangleF.Inflate(line, indent, indent));
			info.ArrowHitTestBounds = Rectangle.Inflate(info.ArrowBounds, indent, indent);
		}
		internal GanttChartHitTest CalcHitTest(Point pt) {
			GanttChartHitTest ht = new GanttChartHitTest();
			// A point above the timescale content is reported only as a header hit. No row or item
			// is tested.
			ht.InsideTimescaleHeader = pt.Y < TimescaleContentBounds.Y;
			if(ht.InsideTimescaleHeader)
				return ht;
			ht.RowInfo = GanttViewInfo.RowsInfo.Find(row => pt.Y >= row.Bounds.Top && pt.Y < row.Bounds.Bottom);
			// Whichever kind is drawn on top is tested first, and the other kind is tested only if
			// nothing was hit.
			if(GanttControl.OptionsView.DependencyDisplayMode == GanttDependencyDisplayMode.UnderTasks) {
				if(!HitTestTasks(ht, pt))
					HitTestDependencies(ht, pt);
			}
			else if(!HitTestDependencies(ht, pt))
				HitTestTasks(ht, pt);
			return ht;
		}
		bool HitTestTasks(GanttChartHitTest ht, Point pt) {
			GanttChartHandler handler = GanttControl.Handler.ChartHandler;
			GanttChartHitTest hot = handler.HotInfo;
			// The point a drag rests on stays hittable: the handler empties the target's point states while the interaction draws that point.
			GanttChartItemInfo dragTarget = handler.InteractionController.IsInInteraction && (hot.InsideLeftPoint || hot.InsideRightPoint) ? hot.ItemInfo : null;
			// The loop runs from the end of the list, so where shapes overlap, the later info
			// wins.
			for(int i = TasksInfo.Count - 1; i >= 0; i--) {
				GanttChartTaskInfo info = TasksInfo[i];
				bool shown = info == dragTarget || info.LeftPointState != ObjectState.Empty;
				ht.InsideLeftPoint = shown && info.LeftDependencyPointBounds.Contains(pt);
				ht.InsideRightPoint = shown && info.RightDependencyPointBounds.Contains(pt);
				ht.InsideTaskShape = info.ShapeBounds.Contains(pt);
				// While the points are shown, the strip from one point to the other belongs to the task ahead of the links that cross it.
				if(ht.InsideLeftPoint || ht.InsideRightPoint || ht.InsideTaskShape || shown && RectangleF.Union(info.LeftDependencyPointBounds, info.RightDependencyPointBounds).Contains(pt)) {
					ht.ItemInfo = info;
					return true;
				}
			}
			return false;
		}
		bool HitTestDependencies(GanttChartHitTest ht, Point pt) {
			// Adds one more scaled pixel around each hit-test line.
			int indent = GanttViewInfo.ScaleIntegerInternal(1);
			for(int i = DependenciesInfo.Count - 1; i >= 0; i--) {
				GanttTaskDependencyInfo info = DependenciesInfo[i];
				ht.InsideDependencyArrow = info.GetArrowHitTestBounds().Contains(pt);
				ht.InsideDependency = info.GetHitTestLines().Exists(line => RectangleF.Inflate(line, indent, indent).Contains(pt));
				if(ht.InsideDependency || ht.InsideDependencyArrow) {
					ht.ItemInfo = info;
					return true;
				}
			}
			return false;
		}
	}
}
