/*
 * Runs mouse-drag interactions on a Gantt chart that draw a connector from one task's left or
 * right dependency point towards another task, and then create, re-route or remove a dependency.
 * The abstract base keeps the start and current hit tests, snaps the cursor to dependency-point
 * centres, previews the connector and tooltip, and asks the control through
 * TaskDependencyModification events whether each candidate pair is allowed. Loop checks are cached
 * per start node id for the length of one drag. Calls run Start, then Process on each mouse move
 * with Draw on repaint, then End or Cancel. CreateDependency adds a link on End; EditDependency
 * starts from an existing dependency and either re-routes it or removes it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Extensions;
using DevExpress.XtraGantt.Chart.Item;
using DevExpress.XtraGantt.Chart.Item.Dependency;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.ViewInfo;

namespace DevExpress.XtraGantt.Chart.Interactions {
	internal abstract class DependencyInteraction : IInteraction {
		protected GanttChartViewInfo vi;
		/// <summary>
		/// Maps a start node id to the ids of end nodes whose link was found to close a loop;
		/// created lazily through Cycles and dropped in End.
		/// </summary>
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<int>> cycles;
		public DependencyInteraction(GanttChartViewInfo vi) {
			this.vi = vi;
		}
		protected PointF StartCursorPosition { get; set; }
		protected PointF CurrentCursorPosition { get; set; }
		protected GanttChartTaskInfo PredecessorTaskInfo { get; set; }
		protected GanttChartTaskInfo SuccessorTaskInfo { get; set; }
		protected GanttChartHitTest StartHitTest { get; set; }
		protected GanttChartHitTest CurrentHitTest { get; set; }
		protected InteractionTooltip Tooltip { get; set; }
		protected GanttControlNode PredecessorNode {
			get {
				return PredecessorTaskInfo?.Node;
			}
		}
		protected GanttControlNode SuccessorNode {
			get {
				return SuccessorTaskInfo?.Node;
			}
		}
		public bool InProcess { get; set; }
		protected bool EndInteraction { get; set; }
		public abstract Cursor Cursor { get; }
		/// <summary>
		/// The interaction only begins when the hit test is over a task; otherwise InProcess stays
		/// false, so Process and Draw do nothing.
		/// </summary>
		public virtual void Start(GanttChartHitTest cht, Point mousePosition) {
			StartHitTest = cht;
			PredecessorTaskInfo = cht?.ItemInfo as GanttChartTaskInfo;
			if(PredecessorTaskInfo == null) return ;
			InProcess = true;
			EndInteraction = false;
			// Snaps to the centre of the predecessor's dependency point when the press landed on
			// one; otherwise the raw mouse position is kept.
			StartCursorPosition = CalcCursorStartSnappedPosition(cht, mousePosition);
			CurrentCursorPosition = CalcCursorSnappedPosition(cht, mousePosition);
			Tooltip = new InteractionTooltip(vi);
		}
		public void Process(GanttChartHitTest cht, Point mousePosition) {
			if(!InProcess) return;
			CurrentHitTest = cht;
			// The mouse X is first clamped into the content area, then snapped to the target's
			// point if the link is allowed.
			CurrentCursorPosition = CalcCursorSnappedPosition(cht, CalcPositionByMousePosition(mousePosition));
			// SuccessorTaskInfo is set after the snap above, so that snap tests the successor left
			// by the previous move; a null or non-task hit clears it.
			SuccessorTaskInfo = cht?.ItemInfo as GanttChartTaskInfo;
			// Invalidating the chart is what leads to Draw repainting the preview.
			vi.GanttControl.InvalidateChart();
		}
		public virtual void Draw(GraphicsCache cache) {
			if(!InProcess) return;
			// Nothing is drawn while the current hit test is the very same object as the start
			// one.
			if(StartHitTest != CurrentHitTest) {
				DrawDependencyLine(cache);
				DrawStartPoint(cache, vi.GanttControl.Painter.ChartPainter.TaskPainter);
				DrawEndPoint(cache, vi.GanttControl.Painter.ChartPainter.TaskPainter);
				ShowToolTip(cache);
			}
		}
		protected void ShowToolTip(GraphicsCache cache) {
			string predecessorCaption = GanttLocalizer.Active.GetLocalizedString(GanttStringId.InteractionTooltipPredecessorCaption);
			string successorCaption = GanttLocalizer.Active.GetLocalizedString(GanttStringId.InteractionTooltipSuccessorCaption);
			// A task's tooltip text is preferred, with its displayed text as the fallback; the
			// successor value stays empty while the cursor is not over a task.
			string predecessorValue = !string.IsNullOrEmpty(PredecessorTaskInfo.Task.TooltipText) ? PredecessorTaskInfo.Task.TooltipText : PredecessorTaskInfo.Text;
			string successorValue = string.Empty;
			if(SuccessorTaskInfo != null) {
				successorValue = !string.IsNullOrEmpty(SuccessorTaskInfo.Task.TooltipText) ? SuccessorTaskInfo.Task.TooltipText : SuccessorTaskInfo.Text;
			}
			Tooltip.Show(cache, predecessorCaption, successorCaption, predecessorValue, successorValue);
		}
		public virtual void Cancel() {
			InProcess = false;
			EndInteraction = false;
			Tooltip.Hide();
		}
		protected void Clear() {
			StartHitTest = null;
			CurrentHitTest = null;
			PredecessorTaskInfo = null;
			SuccessorTaskInfo = null;
		}
		/// <summary>
		/// Emptying the cycle cache makes the next drag repeat its loop checks from scratch.
		/// </summary>
		public virtual void End() {
			EndInteraction = true;
			InProcess = false;
			Tooltip?.Hide();
			if(cycles != null) {
				cycles.ForEach(x => { x.Value.Clear(); });
				cycles.Clear();
				cycles = null;
			}
		}
		protected virtual PointF CalcCursorStartSnappedPosition(GanttChartHitTest cht, PointF pt) {
			if(cht == null) return pt;
			GanttChartTaskInfo ti = cht.ItemInfo as GanttChartTaskInfo;
			if(ti == null) return pt;
			// The right point is tested before the left one, so a hit reporting both snaps to the
			// right.
			if(cht.InsideRightPoint) return CalcSnapPointRight(PredecessorTaskInfo);
			if(cht.InsideLeftPoint) return CalcSnapPointLeft(PredecessorTaskInfo);
			return pt;
		}
		/// <summary>
		/// Snapping happens only when AllowCreateDependency passes, so an invalid target leaves the
		/// cursor free and the preview stays a plain line.
		/// </summary>
		protected PointF CalcCursorSnappedPosition(GanttChartHitTest cht, PointF pt) {
			if(cht == null) return pt;
			GanttChartTaskInfo ti = cht.ItemInfo as GanttChartTaskInfo;
			if(ti == null) return pt;
			GanttChartTaskInfo target = vi.GetTaskInfoByNodeId(ti.Node);
			if(AllowCreateDependency()) {
				if(cht.InsideRightPoint) return CalcSnapPointRight(target);
				if(cht.InsideLeftPoint) return CalcSnapPointLeft(target);
			}
			return pt;
		}
		/// <summary>
		/// Returns the centre of the point bounds; bounds at X=100, Y=40, 8x8 give (104, 44).
		/// </summary>
		protected PointF CalcSnapPointRight(GanttChartTaskInfo ti) {
			RectangleF r = ti.RightDependencyPointBounds;
			return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
		}
		protected PointF CalcSnapPointLeft(GanttChartTaskInfo ti) {
			RectangleF r = ti.LeftDependencyPointBounds;
			return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
		}
		/// <summary>
		/// When the view has no task info for the node, the predecessor's stored bounds are reused
		/// with Y moved to -100. Callers use only the width and height.
		/// </summary>
		RectangleF GetChtPointBounds(GanttChartHitTest cht, GanttControlNode node) {
			var taskInfo = vi.GetTaskInfoByNodeId(node);
			if(taskInfo == null) {
				RectangleF pt = cht.InsideRightPoint ? PredecessorTaskInfo.RightDependencyPointBounds : PredecessorTaskInfo.LeftDependencyPointBounds;
				return new RectangleF(pt.X, -100, pt.Width, pt.Height);
			}
			return cht.InsideRightPoint ? taskInfo.RightDependencyPointBounds : taskInfo.LeftDependencyPointBounds;
		}
		/// <summary>
		/// Keeps half a point's width inside the content area: with Left=0, Right=500 and width 8,
		/// X is held within 4..496, so a mouse X of 510 becomes 496. Y is unchanged.
		/// </summary>
		protected Point CalcPositionByMousePosition(Point mousePosition) {
			RectangleF taskPointBounds = GetChtPointBounds(StartHitTest, PredecessorNode);
			return new Point(Math.Max(vi.ContentBounds.Left + (int)taskPointBounds.Width / 2, Math.Min(vi.ContentBounds.Right - (int)taskPointBounds.Width / 2, mousePosition.X)), mousePosition.Y);
		}
		/// <summary>
		/// A rectangle the size of the start point, centred on the current cursor position.
		/// </summary>
		public Rectangle TargetObjectBounds {
			get {
				RectangleF bounds = GetChtPointBounds(StartHitTest, PredecessorNode);
				int x = (int)(CurrentCursorPosition.X - bounds.Width / 2);
				int y = (int)(CurrentCursorPosition.Y - bounds.Height / 2);
				return new Rectangle(new Point(x, y), Size.Round(bounds.Size));
			}
		}
		public void AutoScrollUpdate(int changePixels) {
			// Moves the start position left by the scrolled amount and snaps it again; a start X
			// of 300 with changePixels 20 becomes 280 before snapping.
			StartCursorPosition = CalcCursorSnappedPosition(StartHitTest, new PointF(StartCursorPosition.X - changePixels, StartCursorPosition.Y));
		}
		public bool AllowScrollContent() {
			return true;
		}
		public virtual bool UpdateOnMouseMove() {
			// True only over an allowed target whose dependency points are not under the cursor.
			return AllowCreateDependency() && CurrentHitTest != null && (!CurrentHitTest.InsideRightPoint && !CurrentHitTest.InsideLeftPoint);
		}
		protected System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<int>> Cycles {
			get {
				if(cycles == null)
					cycles = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<int>>();
				return cycles;
			}
		}
		protected virtual bool AllowCreateDependency() {
			// Requires a successor that differs from the predecessor, and passes true for
			// checkExisted.
			return SuccessorNode != null && PredecessorNode != SuccessorNode && AllowCreateDependencyCore(PredecessorNode, SuccessorNode, true);
		}
		/// <summary>
		/// On the first query for a start id, the loop check runs and a list is stored holding the
		/// end id if a loop was found. Later queries mark the pair invalid when the end id is
		/// already listed, and still repeat the check, appending the id again on a loop.
		/// </summary>
		protected bool AllowCreateDependencyCore(GanttControlNode candidateStart, GanttControlNode candidateEnd, bool checkExisted) {
			bool valid = true;
			if(Cycles.TryGetValue(candidateStart.Id, out System.Collections.Generic.IList<int> d)) {
				if(d.Count > 0 && d.Contains(candidateEnd.Id))
					valid = false;
				bool dependencyMakesLoop = vi.GanttControl.CheckDependencyMakesLoop(candidateStart, candidateEnd, DetermineDependencyType(), checkExisted);
				if(dependencyMakesLoop) {
					d.Add(candidateEnd.Id);
					valid = false;
				}
			} else {
				System.Collections.Generic.List<int> newCycle = new System.Collections.Generic.List<int>();
				bool dependencyMakesLoop = vi.GanttControl.CheckDependencyMakesLoop(candidateStart, candidateEnd, DetermineDependencyType(), checkExisted);
				if(dependencyMakesLoop) {
					newCycle.Add(candidateEnd.Id);
				}
				Cycles.Add(candidateStart.Id, newCycle);
				valid = !dependencyMakesLoop;
			}
			// The event fires on every call, including the calls made while drawing. The args are
			// built with the computed validity, but the result is whatever Allow the handler
			// leaves, and setting Cancel ends the interaction.
			TaskDependencyModificationCancelEventArgs args = CreateDependencyModificationEventArgs(candidateStart, candidateEnd, valid);
			vi.GanttControl.RaiseTaskDependencyModification(args);
			if(args.Cancel)
				Cancel();
			valid = args.Allow;
			return valid;
		}
		protected ObjectState GetPointState(GanttChartHitTest cht) {
			// Any case other than hovering a dependency point of a different, allowed task draws
			// the point as Pressed.
			if(cht == null) return ObjectState.Pressed;
			GanttChartTaskInfo targetTi = cht.ItemInfo as GanttChartTaskInfo;
			if(AllowCreateDependency() && targetTi != null && targetTi != PredecessorTaskInfo) {
				if(cht.InsideLeftPoint) return (ObjectState)(-1);
				if(cht.InsideRightPoint) return (ObjectState)(-1);
			}
			return ObjectState.Pressed;
		}
		/// <summary>
		/// Centres a rectangle of the rounded bounds size on the point: pt (104.7, 44) with 8x8
		/// bounds gives (100, 40, 8, 8).
		/// </summary>
		protected Rectangle CalculateRectangleByPoint(PointF pt, RectangleF bounds) {
			Size b = Size.Round(bounds.Size);
			Point p = new Point((int)pt.X - b.Width / 2, (int)pt.Y - b.Height / 2);
			return new Rectangle(p, b);
		}
		/// <summary>
		/// The start side comes from the press and the end side from the current hit: right to
		/// right is FinishToFinish, right to left FinishToStart, left to left StartToStart, left to
		/// right StartToFinish. Every other case falls back to FinishToStart.
		/// </summary>
		protected virtual DependencyType DetermineDependencyType() {
			if(StartHitTest.InsideRightPoint && CurrentHitTest != null) {
				if(CurrentHitTest.InsideRightPoint) return DependencyType.FinishToFinish;
				if(CurrentHitTest.InsideLeftPoint) return DependencyType.FinishToStart;
			}
			if(StartHitTest.InsideLeftPoint && CurrentHitTest != null) {
				if(CurrentHitTest.InsideLeftPoint) return DependencyType.StartToStart;
				if(CurrentHitTest.InsideRightPoint) return DependencyType.StartToFinish;
			}
			return DependencyType.FinishToStart;
		}
		protected abstract TaskDependencyModificationCancelEventArgs CreateDependencyModificationEventArgs(GanttControlNode candidateStart, GanttControlNode candidateEnd, bool valid);
		protected void DrawDependencyLine(GraphicsCache cache) {
			GanttDependencyPainter dependencyPainter = vi.GanttControl.Painter.ChartPainter.DependencyPainter;
			// For an allowed target, a full dependency connector is drawn in CandidateLineColor;
			// otherwise a straight line joins the start and the cursor.
			if(CheckCreateDependency()) { 
				int predecessorIndex = vi.GanttControl.GetFastVisibleIndex(PredecessorNode.Id);
				int successorIndex = vi.GanttControl.GetFastVisibleIndex(SuccessorNode.Id);
				// Row offset of the predecessor from the top visible row, e.g. index 12 with top
				// 10 gives 2; an offset not below the row count is passed as -1. The last argument
				// is true when the predecessor sits below the successor.
				int priority = predecessorIndex - vi.GanttControl.TopVisibleNodeIndex;
				GanttTaskDependencyInfo info = vi.CreateFreeDependencyInfo(PredecessorTaskInfo.Task, SuccessorTaskInfo, DetermineDependencyType(), priority < vi.GanttViewInfo.RowsInfo.Count ? priority : -1, predecessorIndex > successorIndex);
				info.Appearance.BackColor = vi.CandidateLineColor;
				dependencyPainter.Draw(cache, vi, info);
			} else {
				dependencyPainter.DrawLine(cache, vi, StartCursorPosition, CurrentCursorPosition);
			}
		}
		protected bool CheckCreateDependency() {
			// Only a hit on one of the target's dependency points can yield a link.
			if(CurrentHitTest != null && SuccessorNode != PredecessorNode) {
				if(CurrentHitTest.InsideLeftPoint) return AllowCreateDependency();
				if(CurrentHitTest.InsideRightPoint) return AllowCreateDependency();
			}
			return false;
		}
		GanttChartItemType GetPointType() {
			// The edit-point type follows the side where the drag started: left when the press was
			// inside the left point, right otherwise.
			return StartHitTest.InsideLeftPoint ? GanttChartItemType.DependencyEditingPointLeft : GanttChartItemType.DependencyEditingPointRight;
		}
		protected virtual RectangleF GetStartPointBounds() {
			var taskInfo = vi.GetTaskInfoByNodeId(PredecessorNode);
			// Uses the same -100 fallback as GetChtPointBounds when the predecessor has no task
			// info in the view.
			if(taskInfo == null) {
				RectangleF pt = StartHitTest.InsideRightPoint ? PredecessorTaskInfo.RightDependencyPointBounds : PredecessorTaskInfo.LeftDependencyPointBounds;
				return new RectangleF(pt.X, -100, pt.Width, pt.Height);
			}
			return StartHitTest.InsideLeftPoint ? taskInfo.LeftDependencyPointBounds : taskInfo.RightDependencyPointBounds;
		}
		void DrawStartPoint(GraphicsCache cache, GanttChartTaskPainter taskPainter) {
			RectangleF bounds = GetStartPointBounds();
			taskPainter.DrawDependencyEditPointCore(cache, vi, GetPointState(CurrentHitTest), GetPointType(), Rectangle.Round(bounds), 1f);
		}
		void DrawEndPoint(GraphicsCache cache, GanttChartTaskPainter taskPainter) {
			// The end marker reuses the start point's size, centred on the cursor.
			RectangleF bounds = GetStartPointBounds();
			taskPainter.DrawDependencyEditPointCore(cache, vi, GetPointState(CurrentHitTest), GetPointType(), CalculateRectangleByPoint(CurrentCursorPosition, bounds), 1f);
		}
	}
	internal class CreateDependency : DependencyInteraction {
		public CreateDependency(GanttChartViewInfo vi) : base(vi) {
		}
		public override Cursor Cursor {
			get { return GanttCursors.GanttControlCursors.CreateDependency; }
		}
		protected override TaskDependencyModificationCancelEventArgs CreateDependencyModificationEventArgs(GanttControlNode candidateStart, GanttControlNode candidateEnd, bool valid) {
			return new TaskDependencyModificationCancelEventArgs(candidateStart, candidateEnd, null, DetermineDependencyType(), ChangeType.Create, valid);
		}
		/// <summary>
		/// base.End sets EndInteraction first, so a Cancel triggered inside TryCreate returns at
		/// once without raising the canceled event.
		/// </summary>
		public override void End() {
			base.End();
			if(PredecessorNode != null && SuccessorNode != null && !Equals(PredecessorNode, SuccessorNode))
				TryCreate();
			Clear();
		}
		/// <summary>
		/// Rechecks the target, lets the completed handler cancel, then sets the predecessor link
		/// and raises the modified event.
		/// </summary>
		void TryCreate() {
			DependencyType type = DetermineDependencyType();
			if(CheckCreateDependency()) {
				var args = new TaskDependencyModificationCancelEventArgs(PredecessorNode, SuccessorNode, null, type, ChangeType.Create, true);
				vi.GanttControl.RaiseTaskDependencyModificationCompleted(args);
				if(args.Cancel) {
					Cancel();
					return;
				}
				vi.GanttControl.InteractiveSetPredecessor(PredecessorNode, SuccessorNode, type);
				TaskDependencyModificationEventArgs e = new TaskDependencyModificationEventArgs(PredecessorNode, SuccessorNode, null, type, ChangeType.Create);
				vi.GanttControl.RaiseTaskDependencyModified(e);
			}
		}
		public override void Cancel() {
			// Ignored once End has run; otherwise the interaction stops, the canceled event fires
			// only when both nodes are known, and the state is cleared.
			if(EndInteraction) return;
			base.End();
			if(PredecessorNode != null && SuccessorNode != null) {
				TaskDependencyModificationEventArgs e = new TaskDependencyModificationEventArgs(PredecessorNode, SuccessorNode, null, DetermineDependencyType(), ChangeType.Create);
				vi.GanttControl.RaiseTaskDependencyModificationCanceled(e);
			}
			Clear();
			vi.GanttControl.InvalidateChart();
		}
	}
	/// <summary>
	/// Starts from a hit on an existing dependency; the predecessor stays fixed while the drag
	/// picks a new successor.
	/// </summary>
	internal class EditDependency : DependencyInteraction {
		GanttTaskDependencyInfo DependencyInfo { get; set; }
		public EditDependency(GanttChartViewInfo vi) : base(vi) {
		}
		public override void Start(GanttChartHitTest cht, Point mousePosition) {
			if(cht == null) return;
			StartHitTest = cht;
			DependencyInfo = cht.ItemInfo as GanttTaskDependencyInfo;
			if(DependencyInfo == null) return;
			GanttControlNode predecessor = DependencyInfo.Dependency.Predecessor;
			// Asked before anything starts: Cancel aborts, and Allow false leaves the interaction
			// idle.
			var args = new TaskDependencyModificationCancelEventArgs(predecessor, null, DependencyInfo.Dependency.Successor, DependencyInfo.Dependency.Type, ChangeType.Modify, true);
			vi.GanttControl.RaiseTaskDependencyModification(args);
			if(args.Cancel) {
				Cancel();
				return;
			}
			if(args.Allow)
				StartCore(cht, mousePosition, predecessor);
		}
		void StartCore(GanttChartHitTest cht, Point mousePosition, GanttControlNode start) {
			InProcess = true;
			EndInteraction = false;
			// When the predecessor has no task info in the view, one is built and laid out with a
			// temporary graphics context that is released even if Calc throws.
			PredecessorTaskInfo = vi.GetTaskInfoByNodeId(start) ?? CreatePredecessorTaskInfo(start);
			DependencyInfo.Interaction = InteractionType.EditDependency;
			vi.SetDependencyInteractionState(DependencyInfo, ObjectState.Selected);
			StartCursorPosition = CalcCursorStartSnappedPosition(cht, mousePosition);
			CurrentCursorPosition = CalcCursorSnappedPosition(cht, mousePosition);
			Tooltip = new InteractionTooltip(vi);
		}
		GanttChartTaskInfo CreatePredecessorTaskInfo(GanttControlNode start) {
			GanttChartTaskInfo ti = new GanttChartTaskInfo(start.GetTask());
			vi.GanttViewInfo.GInfo.AddGraphics(null, vi.GanttControl.ScaleDPI);
			try {
				ti.Calc(vi.GanttViewInfo.GInfo.Cache, vi);
			} finally {
				vi.GanttViewInfo.GInfo.ReleaseGraphics();
			}
			return ti;
		}
		/// <summary>
		/// Shows the remove cursor when releasing here would remove the dependency; this raises the
		/// modification event.
		/// </summary>
		public override Cursor Cursor {
			get {
				if(CurrentHitTest != null) {
					if(!AllowRemoveDependency())
						return GanttCursors.GanttControlCursors.CreateDependency;
					else
						return GanttCursors.GanttControlCursors.RemoveDependency;
				}
				return GanttCursors.GanttControlCursors.CreateDependency;
			}
		}
		protected override bool AllowCreateDependency() {
			// Unlike the base, there is no same-node test and checkExisted is false.
			return SuccessorNode != null && AllowCreateDependencyCore(PredecessorNode, SuccessorNode, false);
		}
		protected override DependencyType DetermineDependencyType() {
			// The start side comes from the existing dependency's type, since the press was on the
			// dependency line rather than on a point.
			var dependencyType = DependencyInfo.Dependency.Type;
			var startInsideLeft = StartInsideLeft(dependencyType);
			var startInsideRight = StartInsideRight(dependencyType);
			if(startInsideRight && CurrentHitTest != null) {
				if(CurrentHitTest.InsideRightPoint) return DependencyType.FinishToFinish;
				if(CurrentHitTest.InsideLeftPoint) return DependencyType.FinishToStart;
			}
			if(startInsideLeft && CurrentHitTest != null) {
				if(CurrentHitTest.InsideLeftPoint) return DependencyType.StartToStart;
				if(CurrentHitTest.InsideRightPoint) return DependencyType.StartToFinish;
			}
			return DependencyType.FinishToStart;
		}
		protected override PointF CalcCursorStartSnappedPosition(GanttChartHitTest cht, PointF pt) {
			var dependencyType = DependencyInfo.Dependency.Type;
			var startInsideLeft = StartInsideLeft(dependencyType);
			var startInsideRight = StartInsideRight(dependencyType);
			if(startInsideRight) return CalcSnapPointRight(PredecessorTaskInfo);
			if(startInsideLeft) return CalcSnapPointLeft(PredecessorTaskInfo);
			return pt;
		}
		protected override RectangleF GetStartPointBounds() {
			var taskInfo = vi.GetTaskInfoByNodeId(PredecessorNode);
			// The fallback still reads the side from StartHitTest, while the normal path uses the
			// dependency type.
			if(taskInfo == null) {
				RectangleF pt = StartHitTest.InsideRightPoint ? PredecessorTaskInfo.RightDependencyPointBounds : PredecessorTaskInfo.LeftDependencyPointBounds;
				return new RectangleF(pt.X, -100, pt.Width, pt.Height);
			}
			var dependencyType = DependencyInfo.Dependency.Type;
			return StartInsideLeft(dependencyType) ? taskInfo.LeftDependencyPointBounds : taskInfo.RightDependencyPointBounds;
		}
		static bool StartInsideRight(DependencyType dependencyType) {
			return dependencyType == DependencyType.FinishToFinish || dependencyType == DependencyType.FinishToStart;
		}
		static bool StartInsideLeft(DependencyType dependencyType) {
			return dependencyType == DependencyType.StartToFinish || dependencyType == DependencyType.StartToStart;
		}
		protected override TaskDependencyModificationCancelEventArgs CreateDependencyModificationEventArgs(GanttControlNode candidateStart, GanttControlNode candidateEnd, bool valid) {
			var successor = DependencyInfo.Dependency.Successor;
			return new TaskDependencyModificationCancelEventArgs(candidateStart, candidateEnd, successor, DetermineDependencyType(), GetChangeType(), valid);
		}
		public override void End() {
			base.End();
			// The highlight is reset before deciding, so it is cleared whatever follows.
			ResetDependencyState();
			if(PredecessorNode != null) {
				// Releasing away from any dependency point removes the link; releasing on another
				// task's point re-routes it.
				if(CheckRemoveDependency()) {
					TryRemove();
				} else if(PredecessorNode != SuccessorNode) { 
					TryModify();
				}
			}
			Clear();
		}
		void ResetDependencyState() {
			vi.SetDependencyInteractionState(DependencyInfo, ObjectState.Normal);
			DependencyInfo.Interaction = InteractionType.None;
		}
		void TryModify() {
			if(CheckCreateDependency()) {
				var successor = DependencyInfo.Dependency.Successor;
				var args = new TaskDependencyModificationCancelEventArgs(PredecessorNode, SuccessorNode, successor, DependencyInfo.Dependency.Type, ChangeType.Modify, true);
				vi.GanttControl.RaiseTaskDependencyModificationCompleted(args);
				if(args.Cancel) {
					Cancel();
					return;
				}
				// The type is fixed before the old link is removed and the new one is set.
				DependencyType type = DetermineDependencyType();
				vi.GanttControl.InteractiveRemovePredecessor(DependencyInfo.Dependency.Successor, DependencyInfo.Dependency.Predecessor);
				vi.GanttControl.InteractiveSetPredecessor(PredecessorNode, SuccessorNode, type);
				TaskDependencyModificationEventArgs e = new TaskDependencyModificationEventArgs(PredecessorNode, SuccessorNode, successor, type, ChangeType.Modify);
				vi.GanttControl.RaiseTaskDependencyModified(e);
			}
		}
		void TryRemove() {
			// Built with validity false, unlike the create and modify completion args.
			var args = new TaskDependencyModificationCancelEventArgs(PredecessorNode, SuccessorNode, DependencyInfo.Dependency.Successor, DependencyInfo.Dependency.Type, ChangeType.Remove, false);
			vi.GanttControl.RaiseTaskDependencyModificationCompleted(args);
			if(args.Cancel) {
				Cancel();
				return;
			}
			vi.GanttControl.InteractiveRemovePredecessor(DependencyInfo.Dependency.Successor, DependencyInfo.Dependency.Predecessor);
			TaskDependencyModificationEventArgs e = new TaskDependencyModificationEventArgs(PredecessorNode, SuccessorNode, null, DependencyInfo.Dependency.Type, ChangeType.Remove);
			vi.GanttControl.RaiseTaskDependencyModified(e);
		}
		bool CheckRemoveDependency() {
			return CurrentHitTest != null && AllowRemoveDependency();
		}
		public override void Cancel() {
			// Ignored once End has run; otherwise it resets the highlight and reports a cancel of
			// the change type that the current position implies.
			if(EndInteraction) return;
			base.End();
			ResetDependencyState();
			if(PredecessorNode != null && SuccessorNode != null) {
				TaskDependencyModificationEventArgs e = new TaskDependencyModificationEventArgs(PredecessorNode, SuccessorNode, DependencyInfo.Dependency.Successor, DetermineDependencyType(), GetChangeType());
				vi.GanttControl.RaiseTaskDependencyModificationCanceled(e);
			}
			Clear();
			vi.GanttControl.InvalidateChart();
		}
		ChangeType GetChangeType() {
			if(!AllowRemoveDependency())
				return ChangeType.Modify;
			else
				return ChangeType.Remove;
		}
		bool AllowRemoveDependency() {
			// Needs a non-null CurrentHitTest. Removal is proposed when the cursor is off every
			// dependency point and the nodes differ: over empty chart, SuccessorNode is null, so
			// it is proposed. The handler's Allow decides.
			bool isInsideRight = CurrentHitTest.InsideRightPoint;
			bool isInsideLeft = CurrentHitTest.InsideLeftPoint;
			bool isSameEndPoint = isInsideRight || isInsideLeft;
			var successor = DependencyInfo.Dependency.Successor;
			bool allow = !object.Equals(PredecessorNode, SuccessorNode) && !isSameEndPoint;
			var args = new TaskDependencyModificationCancelEventArgs(PredecessorNode, SuccessorNode, successor, DetermineDependencyType(), ChangeType.Remove, allow);
			vi.GanttControl.RaiseTaskDependencyModification(args);
			return args.Allow;
		}
	}
}
