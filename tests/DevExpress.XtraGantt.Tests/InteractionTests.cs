/*
 * Drives a real GanttControl with synthetic mouse, key and wheel events, then checks the bound
 * task items, the raised events and the cursor. Run builds a shared scenario of three chained
 * tasks in a shown form and passes each test the control, its chart view info, the items and an
 * empty event log. Pixel positions come from the chart view info: task shape bounds, dependency
 * points, and date-to-position conversion through At. Event handlers append short strings to the
 * log, so one assertion can check both the order of events and their content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraGantt.ViewInfo;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class InteractionTests {
		/// <summary>
		/// Calls the control's protected OnMouseDown, OnMouseMove, OnMouseUp, OnKeyDown and
		/// OnMouseWheel handlers directly, so no real input or focus is needed. Down and Up pass a
		/// click count of 1, and Move and Wheel pass 0.
		/// </summary>
		class TestGantt : GanttControl {
			public void Down(Point p, MouseButtons b = MouseButtons.Left) { OnMouseDown(new MouseEventArgs(b, 1, p.X, p.Y, 0)); }
			public void Move(Point p, MouseButtons b = MouseButtons.None) { OnMouseMove(new MouseEventArgs(b, 0, p.X, p.Y, 0)); }
			public void Up(Point p, MouseButtons b = MouseButtons.Left) { OnMouseUp(new MouseEventArgs(b, 1, p.X, p.Y, 0)); }
			public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
			public void Wheel(Point p, int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, delta)); }
			/// <summary>
			/// Hovers over the start point before pressing, so the control sees the pointer there
			/// first. It then moves through every path point with Left held and releases at the
			/// last one. The path must not be empty, because Last throws on an empty array.
			/// </summary>
			public void Drag(Point from, params Point[] path) {
				Move(from);
				Down(from);
				foreach(Point p in path)
					Move(p, MouseButtons.Left);
				Up(path.Last());
			}
		}
		/// <summary>
		/// The shared origin: every task date and every day offset passed to At is relative to it.
		/// </summary>
		static readonly DateTime Start = new DateTime(2020, 6, 1);
		/// <summary>
		/// Build follows Plan and Ship follows Build through Predecessors, and Plan starts at 50%
		/// progress. The visible range is set only after the form is shown and messages are pumped,
		/// so that layout exists. The view info passed in is read after that call.
		/// </summary>
		static void Run(Action<TestGantt, GanttChartViewInfo, List<TaskItem>, List<string>> test, int count = 3) {
			var items = new BindingList<TaskItem> {
				new TaskItem { ID = 1, Name = "Plan", StartDate = Start, FinishDate = Start.AddDays(4), Progress = 50 },
				new TaskItem { ID = 2, Name = "Build", StartDate = Start.AddDays(7), FinishDate = Start.AddDays(11), Predecessors = "1" },
				new TaskItem { ID = 3, Name = "Ship", StartDate = Start.AddDays(14), FinishDate = Start.AddDays(16), Predecessors = "2" }
			};
			// With the default count of 3 this loop adds nothing. A count of 40 adds 37 one-day
			// filler tasks with IDs 4 to 40.
			for(int i = 4; i <= count; i++)
				items.Add(new TaskItem { ID = i, StartDate = Start, FinishDate = Start.AddDays(1) });
			using(var form = new Form { ClientSize = new Size(1000, 300) }) {
				var gantt = new TestGantt { Dock = DockStyle.Fill, Parent = form };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.ChartMappings.TextFieldName = "Name";
				var options = gantt.OptionsCustomization;
				options.AllowModifyTasks = options.AllowModifyProgress = options.AllowModifyDependencies = DefaultBoolean.True;
				gantt.DataSource = items;
				form.Show();
				Application.DoEvents();
				gantt.SetChartVisibleRange(Start.AddDays(-2), Start.AddDays(20));
				test(gantt, gantt.ViewInfo.ChartViewInfo, items.ToList(), new List<string>());
			}
		}
		/// <summary>
		/// The midpoint is rounded to the nearest whole pixel.
		/// </summary>
		static Point Center(RectangleF r) { return Point.Round(new PointF(r.X + r.Width / 2, r.Y + r.Height / 2)); }
		/// <summary>
		/// Returns the x pixel of Start plus the given days and keeps p's y, so a drag stays on the
		/// same task row.
		/// </summary>
		static Point At(GanttChartViewInfo chart, double days, Point p) { return new Point((int)chart.GetPositionByDate(Start.AddDays(days)), p.Y); }
		// A hand's path: moves of at most 2 px from one point to another.
		static Point[] Steps(Point from, Point to) {
			// The step count is the larger axis distance halved, plus 1. For example, from (0,0)
			// to (10,3): n = 6, and integer division gives x = 1,3,5,6,8,10 and y = 0,1,1,2,2,3.
			// The start point is excluded and the last point is exactly the target.
			int n = Math.Max(Math.Abs(to.X - from.X), Math.Abs(to.Y - from.Y)) / 2 + 1;
			return Enumerable.Range(1, n).Select(i => new Point(from.X + (to.X - from.X) * i / n, from.Y + (to.Y - from.Y) * i / n)).ToArray();
		}
		/// <summary>
		/// Returns null for a null node, or when the Name cell is not a string.
		/// </summary>
		static string Name(GanttControlNode node) { return node?.GetValue("Name") as string; }
		[Fact]
		public void DraggingABarMovesTheTaskAndItsSuccessorAndEscapeCancels() {
			Run((gantt, chart, items, log) => {
				gantt.TaskMoveStarted += (s, e) => log.Add("started " + Name(e.ProcessedNode));
				gantt.TaskMoving += (s, e) => log.Add("moving " + (e.CurrentTaskStart > e.OriginalTaskStart));
				gantt.TaskMoveCompleted += (s, e) => log.Add("completed " + e.CurrentTaskStart.Value.DayOfWeek);
				gantt.TaskMoveCanceled += (s, e) => log.Add("canceled " + Name(e.ProcessedNode));
				// Ship is grabbed at its center and moved to day 16 while the button stays down.
				// Escape is pressed before the button is released.
				Point p = Center(chart.TasksInfo[2].ShapeBounds);
				gantt.Move(p);
				gantt.Down(p);
				gantt.Move(At(chart, 16, p), MouseButtons.Left);
				Assert.Same(GanttControlCursors.Move, Cursor.Current);
				gantt.Key(Keys.Escape);
				gantt.Up(p);
				// Distinct is applied because TaskMoving fires on each move. The expected log
				// shows the escaped drag ending in a cancel rather than a completion, and Ship's
				// start stays at day 14.
				Assert.Equal(new[] { "started Ship", "moving True", "canceled Ship" }, log.Distinct());
				Assert.Equal(Start.AddDays(14), items[2].StartDate);
				log.Clear();
				RectangleF bar = chart.TasksInfo[0].ShapeBounds;
				// Plan is grabbed at three quarters of its width, inside the bar but clear of the
				// right edge, where the cursor changes to resize.
				p = new Point((int)(bar.X + bar.Width * 3 / 4), Center(bar).Y);
				// The drag offset is five days in pixels, computed as the difference between the
				// positions of Start+5 and Start.
				gantt.Drag(p, new Point(p.X + (int)(chart.GetPositionByDate(Start.AddDays(5)) - chart.GetPositionByDate(Start)), p.Y));
				Assert.Equal(new[] { "started Plan", "moving True", "completed Monday" }, log.Distinct());
				// Any start from 3 to 8 days after Start is accepted, rather than exactly 5.
				// Build, Plan's successor, must then start no earlier than Plan's new finish.
				Assert.InRange((items[0].StartDate - Start).TotalDays, 3, 8);
				Assert.True(items[1].StartDate >= items[0].FinishDate);
			});
		}
		[Fact]
		public void DraggingTheRightEndAndTheProgressHandleChangeFinishAndProgress() {
			Run((gantt, chart, items, log) => {
				gantt.TaskFinishDateModificationStarted += (s, e) => log.Add("finish " + Name(e.ProcessedNode));
				gantt.TaskFinishDateModificationCompleted += (s, e) => log.Add("finish " + e.CurrentTaskFinish.Value.Day);
				gantt.TaskProgressModificationStarted += (s, e) => log.Add("progress " + Name(e.ProcessedNode));
				gantt.TaskProgressModificationCompleted += (s, e) => log.Add("progress " + (e.CurrentProgress > e.OriginalProgress));
				RectangleF bar = chart.TasksInfo[1].ShapeBounds;
				// Grabbing 2 px inside the right edge starts a finish-date change rather than a
				// move.
				var p = new Point((int)bar.Right - 2, Center(bar).Y);
				gantt.Drag(p, At(chart, 16.5, p));
				// Dropping at Start+16.5 days must put Build's finish within two hours of that
				// point. That date falls on day 17 of the month, which the completed handler logs.
				Assert.Equal(Start.AddDays(16.5), items[1].FinishDate, TimeSpan.FromHours(2));
				RectangleF progress = chart.TasksInfo[0].ProgressBounds;
				// The handle sits at the right end of ProgressBounds. Plan spans days 0 to 4 at
				// 50%, so dragging the handle to day 3 moves it past the current point, and
				// progress must rise above 50.
				p = new Point((int)progress.Right - 1, Center(progress).Y);
				gantt.Drag(p, At(chart, 3, p));
				Assert.True(items[0].Progress > 50);
				// The log is not de-duplicated here, which shows that the start and completion
				// events fire exactly once per drag.
				Assert.Equal(new[] { "finish Build", "finish 17", "progress Plan", "progress True" }, log);
			});
		}
		[Fact]
		public void DraggingFromADependencyPointCreatesAndDraggingAnArrowAwayRemoves() {
			Run((gantt, chart, items, log) => {
				// Falls back to OriginalSuccessorNode when SuccessorNode is null, which the
				// expected "Remove Plan Build" entry relies on.
				gantt.TaskDependencyModificationCompleted += (s, e) => log.Add(e.ChangeType + " " + Name(e.PredecessorNode) + " " + Name(e.SuccessorNode ?? e.OriginalSuccessorNode));
				// From Plan's bar across the Plan→Build line onto Plan's finish point, then from Ship's bar across the Build→Ship arrow onto Ship's start point.
				Point source = Center(chart.TasksInfo[0].RightDependencyPointBounds), bar = Center(chart.TasksInfo[2].ShapeBounds);
				// These moves carry no button, so they only hover along the path up to Plan's
				// finish point.
				foreach(Point p in Steps(Center(chart.TasksInfo[0].ShapeBounds), source))
					gantt.Move(p);
				gantt.Down(source);
				foreach(Point p in Steps(source, bar).Concat(Steps(bar, Center(chart.TasksInfo[2].LeftDependencyPointBounds))))
					gantt.Move(p, MouseButtons.Left);
				gantt.Up(Center(chart.TasksInfo[2].LeftDependencyPointBounds));
				// Predecessors may be separated by commas, semicolons or spaces. Empty parts are
				// dropped and the rest are sorted, so the order of the new key does not matter.
				Assert.Equal(new[] { "1", "2" }, items[2].Predecessors.Split(',', ';', ' ').Where(id => id.Length > 0).OrderBy(id => id));
				Assert.Equal(2, chart.DependenciesInfo.Count(d => d.Dependency.Successor == chart.TasksInfo[2].Node));
				// The grab point is the arrowhead of Build's only incoming link, which is the one
				// from Plan.
				Point arrow = Center(chart.DependenciesInfo.First(d => d.Dependency.Successor == chart.TasksInfo[1].Node).GetArrowHitTestBounds());
				// A handler that refuses the first edit as it starts leaves the link as it was.
				bool refuse = true;
				gantt.TaskDependencyModification += (s, e) => e.Cancel = refuse && e.ChangeType == ChangeType.Modify;
				// The arrow is dragged down to 5 px above the bottom of the chart content.
				gantt.Drag(arrow, new Point(arrow.X, chart.ContentBounds.Bottom - 5));
				Assert.Equal("1", items[1].Predecessors);
				refuse = false;
				gantt.Drag(arrow, new Point(arrow.X, chart.ContentBounds.Bottom - 5));
				// With refusal switched off, the same drag removes the link, leaving Build with no
				// predecessors.
				Assert.True(string.IsNullOrEmpty(items[1].Predecessors));
				// The refused drag adds no entry, so the completed event is raised only for edits
				// that went through.
				Assert.Equal(new[] { "Create Plan Ship", "Remove Plan Build" }, log);
			});
		}
		[Fact]
		public void HoverShowsTheTaskToolTipAndRightClicksRaiseTheMenus() {
			Run((gantt, chart, items, log) => {
				gantt.TaskToolTipShowing += (s, e) => log.Add("tip " + Name(e.Node));
				// The menu is cancelled after it is logged, so no real popup opens during the
				// test.
				gantt.TaskPopupMenuShowing += (s, e) => { log.Add("menu " + Name(e.Node)); e.Cancel = true; };
				gantt.TreeListPopupMenuShowing += (s, e) => log.Add("tree");
				Point p = Center(chart.TasksInfo[1].ShapeBounds);
				gantt.Move(p);
				gantt.Down(p, MouseButtons.Right);
				gantt.Up(p, MouseButtons.Right);
				// This point lies 20 px right of the client's left edge and 2 px below the top of
				// the first row, which is inside the tree area rather than the chart.
				p = new Point(gantt.ViewInfo.GanttViewRects.Client.X + 20, gantt.ViewInfo.RowsInfo[0].Bounds.Y + 2);
				gantt.Move(p);
				gantt.Down(p, MouseButtons.Right);
				gantt.Up(p, MouseButtons.Right);
				Assert.Equal(new[] { "tip Build", "menu Build", "tree" }, log);
			});
		}
		[Fact]
		public void WheelScrollsRowsAndChartAndTheSplitterDrags() {
			// Forty tasks overflow the 300 px form, so there are rows to scroll. A wheel delta of
			// -120 is one notch down.
			Run((gantt, chart, items, log) => {
				Point p = Center(chart.TasksInfo[0].ShapeBounds);
				gantt.Wheel(p, -120);
				Assert.True(gantt.TopVisibleNodeIndex > 0);
				// A three-day visible range leaves part of the timeline out of view, giving the
				// chart room to scroll.
				gantt.SetChartVisibleRange(Start, Start.AddDays(3));
				double offset = chart.ContentOffset;
				// This wheel goes straight to the handler with the flag argument set to true, and
				// the chart's ContentOffset must change.
				gantt.Handler.OnMouseWheel(new MouseWheelScrollClientArgs(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, -120), true), null);
				Assert.NotEqual(offset, chart.ContentOffset);
				int position = gantt.SplitterPosition;
				Point s = Center(gantt.ViewInfo.SplitterViewInfo.Bounds);
				gantt.Drag(s, new Point(s.X + 40, s.Y));
				Assert.Equal(position + 40, gantt.SplitterPosition);
				gantt.SplitterPositionChanging += (o, e) => e.Cancel = true;
				// The grab point moves 40 px to where the splitter now is. The cancelling handler
				// keeps the position unchanged.
				s.X += 40;
				gantt.Drag(s, new Point(s.X + 40, s.Y));
				Assert.Equal(position + 40, gantt.SplitterPosition);
			}, 40);
		}
		[Fact]
		public void OptionsForbidEditingAndCursorsFollowTheHandles() {
			Run((gantt, chart, items, log) => {
				RectangleF bar = chart.TasksInfo[1].ShapeBounds;
				Point p = Center(bar), end = new Point((int)bar.Right - 2, p.Y);
				gantt.Move(p);
				Assert.Same(GanttControlCursors.Move, Cursor.Current);
				gantt.Move(end);
				Assert.Same(GanttControlCursors.Resize, Cursor.Current);
				// Once task editing is forbidden, hovering the bar shows the default cursor, and a
				// drag to day 9 leaves Build's start at day 7.
				gantt.OptionsCustomization.AllowModifyTasks = DefaultBoolean.False;
				gantt.Move(p);
				Assert.Same(Cursors.Default, Cursor.Current);
				gantt.Drag(p, At(chart, 9, p));
				Assert.Equal(Start.AddDays(7), items[1].StartDate);
				// With AllowResize off, dragging the splitter does not move it.
				gantt.OptionsSplitter.AllowResize = false;
				int position = gantt.SplitterPosition;
				Point s = Center(gantt.ViewInfo.SplitterViewInfo.Bounds);
				gantt.Drag(s, new Point(s.X + 40, s.Y));
				Assert.Equal(position, gantt.SplitterPosition);
			});
		}
	}
}
