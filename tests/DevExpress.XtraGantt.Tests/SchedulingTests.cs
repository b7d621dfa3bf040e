/*
 * Binds lists of plain items to a GanttControl and checks the scheduling engine: task types and
 * validation, predecessor parsing, dependency types and lag, work-week rules, propagation of
 * changes to successors, children and parents, project-wide rescheduling, batching and manual
 * mode, and progress roll-up. The expected values follow from the default work time seen in these
 * tests, 8:00–12:00 and 13:00–17:00 on weekdays, with day 0 a Monday. So one working day is 8
 * hours, and days 5 and 6 are the weekend. Bind maps start and duration, so the engine derives
 * finish dates, and each call adds another control to the shared form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.XtraGantt.Internal.Scheduling;
using DevExpress.XtraGantt.Options;
using DevExpress.XtraGantt.Scheduling;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class SchedulingTests : IDisposable {
		/// <summary>
		/// Predecessors is an object so the same field can carry a key string or a list of ids.
		/// Keys is a second field that one test maps as the predecessors column.
		/// </summary>
		public class Item {
			public int ID { get; set; }
			public int ParentID { get; set; }
			public string Name { get; set; }
			public DateTime Start { get; set; }
			public DateTime Finish { get; set; }
			public TimeSpan Duration { get; set; }
			public double Progress { get; set; }
			public object Predecessors { get; set; }
			public string Keys { get; set; }
		}
		/// <summary>
		/// A row for DependencySource, naming both tasks by ID together with the link type and lag.
		/// </summary>
		public class Link {
			public int PredecessorID { get; set; }
			public int SuccessorID { get; set; }
			public DependencyType Type { get; set; }
			public TimeSpan Lag { get; set; }
		}
		/// <summary>
		/// xUnit creates a new instance for each test and calls Dispose afterwards, so each test
		/// gets a fresh form and every gantt it binds is disposed with it.
		/// </summary>
		readonly Form form = new Form();
		public void Dispose() {
			form.Dispose();
		}
		/// <summary>
		/// Gives the date that is a number of days and hours after the fixed base midnight. For
		/// example, D(1, 12) is noon on the second day, and negative days go back before the base.
		/// </summary>
		static DateTime D(int day, double hour) {
			return new DateTime(2024, 1, 1).AddDays(day).AddHours(hour);
		}
		/// <summary>
		/// Sets start and duration in hours and leaves Finish unset, so the engine computes it.
		/// </summary>
		static Item T(int id, int parent, int day, double hour, double hours, object predecessors = null) {
			return new Item { ID = id, ParentID = parent, Name = "Task " + id, Start = D(day, hour), Duration = TimeSpan.FromHours(hours), Predecessors = predecessors };
		}
		static Link L(int predecessor, int successor, DependencyType type, double lagHours) {
			return new Link { PredecessorID = predecessor, SuccessorID = successor, Type = type, Lag = TimeSpan.FromHours(lagHours) };
		}
		/// <summary>
		/// The finish mapping is cleared so that finish comes from start and duration. Setup runs
		/// before DataSource is set, so any mapping or option it changes is in force when the data
		/// loads.
		/// </summary>
		GanttControl Bind(IList items, Action<GanttControl> setup = null) {
			var gantt = new GanttControl { Dock = DockStyle.Fill };
			form.Controls.Add(gantt);
			gantt.TreeListMappings.KeyFieldName = "ID";
			gantt.TreeListMappings.ParentFieldName = "ParentID";
			gantt.ChartMappings.TextFieldName = "Name";
			gantt.ChartMappings.StartDateFieldName = "Start";
			gantt.ChartMappings.FinishDateFieldName = "";
			gantt.ChartMappings.DurationFieldName = "Duration";
			setup?.Invoke(gantt);
			gantt.DataSource = items;
			form.Show();
			return gantt;
		}

		[Fact]
		public void LoadsOneScheduledTaskPerNode() {
			// Task 2 starts at 8:00 on day 0 and needs 12 work hours: 8 on day 0 and 4 on day 1,
			// ending at D(1,12). Task 3 starts at 13:00 on day 4, works 4 hours, skips the weekend
			// and ends at D(7,12). Task 4 has zero duration and becomes a milestone, and Task 1
			// has children and becomes a summary. Task 5 starts on day 5, a Saturday, so its start
			// is in non-work time.
			var items = new BindingList<Item> { T(1, 0, 0, 8, 16), T(2, 1, 0, 8, 12), T(3, 1, 4, 13, 8), T(4, 0, 7, 12, 0), T(5, 0, 5, 10, 4) };
			items[2].Finish = D(8, 10);
			var gantt = Bind(items);
			Assert.Equal(5, gantt.Tasks.Count);
			Assert.Equal("Task 2", gantt.Tasks[1].Text);
			Assert.Equal(new[] { GanttControlTaskType.SummaryTask, GanttControlTaskType.RegularTask, GanttControlTaskType.RegularTask, GanttControlTaskType.Milestone, GanttControlTaskType.RegularTask }, gantt.Tasks.Select(t => t.Type).ToArray());
			Assert.Equal(D(1, 12), gantt.Tasks[1].ScheduledFinishDate);
			Assert.Equal(D(7, 12), gantt.Tasks[2].ScheduledFinishDate);
			Assert.Equal(TaskValidationResult.Valid, gantt.Tasks[2].ValidationResult);
			Assert.Equal(TaskValidationResult.StartInNonWorkTime, gantt.Tasks[4].ValidationResult);
			// With finish mapped instead of duration, Task 3 runs from 13:00 on day 4 to 10:00 on
			// day 8: 4 + 8 + 2 = 14 work hours.
			gantt.ChartMappings.FinishDateFieldName = "Finish";
			gantt.ChartMappings.DurationFieldName = "";
			Assert.Equal(TimeSpan.FromHours(14), gantt.Tasks[2].ScheduledDuration);
			var fromFinish = new BindingList<Item> { T(1, 0, 0, 8, 8) };
			fromFinish[0].Finish = D(5, 12);
			// Scheduling from the finish only, a finish at noon on day 5 falls on the weekend.
			gantt = Bind(fromFinish, g => { g.ChartMappings.StartDateFieldName = ""; g.ChartMappings.FinishDateFieldName = "Finish"; });
			Assert.Equal(TaskValidationResult.FinishInNonWorkTime, gantt.Tasks[0].ValidationResult);
			fromFinish[0].Finish = D(4, 17);
			// The duration mapping is cleared and set again after the finish moves to 17:00 on day
			// 4, and the task then validates.
			gantt.ChartMappings.DurationFieldName = "";
			gantt.ChartMappings.DurationFieldName = "Duration";
			Assert.Equal(TaskValidationResult.Valid, gantt.Tasks[0].ValidationResult);
			var unkeyed = new BindingList<Item> { T(1, 0, 0, 8, 8), T(2, 0, 1, 8, 8), T(3, 0, 2, 8, 8) };
			// Item has no property named Key, yet the three tasks still load, and removing the
			// first item leaves Task 2 and Task 3.
			gantt = Bind(unkeyed, g => g.TreeListMappings.KeyFieldName = "Key");
			unkeyed.RemoveAt(0);
			Assert.Equal(new[] { "Task 2", "Task 3" }, gantt.Tasks.Select(t => t.Text));
		}

		[Fact]
		public void LinksPredecessorKeysButNoLoops() {
			// Task 1 lists 2 and Task 2 lists 1, so only one of those links can exist. Task 5
			// lists itself. The ids read back below are node indices, not item IDs.
			var items = new BindingList<Item> { T(1, 0, 0, 8, 8, "2"), T(2, 0, 0, 8, 8, "1"), T(3, 0, 0, 8, 8, "1;2"), T(4, 0, 0, 8, 8, new List<int> { 3 }), T(5, 0, 0, 8, 8, "5") };
			var gantt = Bind(items);
			Func<int, int[]> predecessors = i => gantt.Tasks[i].Node.Predecessors.Select(d => d.Predecessor.Id).ToArray();
			Assert.Equal(new[] { 1 }, predecessors(0));
			Assert.Empty(predecessors(1));
			Assert.Equal(new[] { 0, 1 }, predecessors(2));
			Assert.Equal(new[] { 2 }, predecessors(3));
			Assert.Empty(predecessors(4));
			// Tasks 0 and 3 are already joined through task 2, so the check reports a loop for
			// them. Tasks 0 and 4 share no path.
			Assert.True(gantt.CheckDependencyMakesLoop(gantt.Tasks[3].Node, gantt.Tasks[0].Node));
			Assert.False(gantt.CheckDependencyMakesLoop(gantt.Tasks[0].Node, gantt.Tasks[4].Node));
			var links = new DependencyCollection();
			GanttControlDependency a = gantt.Dependencies[0], b = gantt.Dependencies[1], c = gantt.Dependencies[2];
			links.Add(a);
			links.Add(b);
			links.Remove(a);
			links.Add(c);
			links.Remove(b);
			links.Add(a);
			// A link that is removed and then added again goes to the end, so the final order is
			// c, a.
			Assert.Equal(new[] { c, a }, links);
			var keyed = new BindingList<Item> { T(1, 0, 0, 8, 8), T(11, 0, 0, 8, 8), T(2, 0, 0, 8, 8), T(6, 0, 0, 8, 8) };
			keyed[3].Keys = "11;1;2";
			gantt = Bind(keyed, g => g.ChartMappings.PredecessorsFieldName = "Keys");
			// Removing key 1 from "11;1;2" leaves "11;2": keys are matched whole, so 11 is not
			// affected. IDs 11 and 2 sit at node indices 1 and 2.
			gantt.InteractiveRemovePredecessor(gantt.Tasks[3].Node, gantt.Tasks[0].Node);
			Assert.Equal("11;2", keyed[3].Keys);
			Assert.Equal(new[] { 1, 2 }, predecessors(3));
		}

		[Fact]
		public void DependencySourceTypesAndLagPlaceSuccessors() {
			// Task 1 runs from 8:00 to 17:00 on day 0. Finish-to-start pushes task 2 to 8:00 on
			// day 1. Start-to-start with 2 hours lag gives 10:00. Finish-to-finish makes the
			// 4-hour task 4 start at 13:00. A lag of -4 hours back from 17:00 also gives 13:00.
			// The start-to-finish successor ends up at 8:00 on day 0.
			var items = new BindingList<Item> { T(1, 0, 0, 8, 8), T(2, 0, 0, 8, 4), T(3, 0, 0, 8, 4), T(4, 0, 0, 8, 4), T(5, 0, 0, 8, 4), T(6, 0, 0, 8, 4) };
			var links = new BindingList<Link> { L(1, 2, DependencyType.FinishToStart, 0), L(1, 3, DependencyType.StartToStart, 2), L(1, 4, DependencyType.FinishToFinish, 0),
				L(1, 5, DependencyType.StartToFinish, 0), L(1, 6, DependencyType.FinishToStart, -4) };
			var gantt = Bind(items, g => g.DependencySource = links);
			Assert.Equal(5, gantt.Tasks[0].Node.Successors.Count);
			gantt.ScheduleFromStartDate(D(0, 8));
			Assert.Equal(new[] { D(0, 8), D(1, 8), D(0, 10), D(0, 13), D(0, 8), D(0, 13) }, items.Select(i => i.Start));
			// After the insert, the original 1→2 link sits at index 1. Removing it updates the
			// nodes at once: task 2 loses its predecessor, and task 3 now has both 1 and 2.
			links.Insert(0, L(2, 3, DependencyType.FinishToStart, 0));
			links.RemoveAt(1);
			Assert.Empty(gantt.Tasks[1].Node.Predecessors);
			Assert.Equal(new[] { 0, 1 }, gantt.Tasks[2].Node.Predecessors.Select(d => d.Predecessor.Id));
		}

		[Fact]
		public void WorkWeekAndExceptionsDriveWorkTime() {
			// An 8-hour task starting at 13:00 on day 4 works 4 hours, skips days 5 and 6, and
			// ends at noon on day 7. CalcDuration from 8:00 on day 0 to 12:00 on day 1 counts 8 +
			// 4 = 12 hours, and 12:30 falls in the midday break.
			var items = new BindingList<Item> { T(1, 0, 4, 13, 8) };
			var gantt = Bind(items);
			Assert.Equal(TimeSpan.FromHours(12), gantt.ScheduleCalculator.CalcDuration(D(0, 8), D(1, 12)));
			Assert.True(gantt.ScheduleCalculator.CheckNonWorkTime(D(0, 12.5)));
			Assert.False(gantt.ScheduleCalculator.CheckNonWorkTime(D(0, 17)));
			Assert.True(gantt.ScheduleCalculator.CheckNonWorkDay(D(6, 10)));
			Assert.Equal(D(7, 12), gantt.Tasks[0].ScheduledFinishDate);
			// Making Saturday a working day lets the task finish at noon on day 5. An exception
			// for that date makes it non-working again.
			gantt.WorkWeek.AddWorkDay(DayOfWeek.Saturday);
			Assert.Equal(D(5, 12), gantt.Tasks[0].ScheduledFinishDate);
			gantt.Exceptions.Add(new ExceptionRule(D(5, 0)));
			Assert.Equal(D(7, 12), gantt.Tasks[0].ScheduledFinishDate);
			// The exception limits days 7 and 8 to 10:00–12:00, so the last 4 hours become 2 + 2
			// and the finish moves to noon on day 8. Working back 8 hours from there returns to
			// 13:00 on day 4.
			gantt.Exceptions.Add(new ExceptionRule(D(7, 0), D(8, 0), new WorkTime(10, 12)));
			Assert.Equal(D(8, 12), gantt.Tasks[0].ScheduledFinishDate);
			Assert.Equal(D(4, 13), gantt.ScheduleCalculator.CalcStartDate(D(8, 12), TimeSpan.FromHours(8)));
		}

		[Fact]
		public void ChangesMoveSuccessorsChildrenAndParents() {
			// Task 1 is the parent of task 2, task 3 follows task 2, and task 4 follows task 3.
			// Moving the child to 8:00 on day 1 drags the parent along, and pushes 3 and 4 to days
			// 2 and 3.
			var items = new BindingList<Item> { T(1, 0, 0, 8, 8), T(2, 1, 0, 8, 8), T(3, 0, 0, 8, 8, "2"), T(4, 0, 0, 8, 8, "3") };
			var gantt = Bind(items);
			gantt.SetRowCellValue(gantt.Tasks[1].Node, "Start", D(1, 8));
			Assert.Equal(new[] { D(1, 8), D(1, 8), D(2, 8), D(3, 8) }, items.Select(i => i.Start));
			// A 16-hour child ends at 17:00 on day 2, so the parent's duration becomes 16 hours
			// and the successors shift to days 3 and 4.
			gantt.SetRowCellValue(gantt.Tasks[1].Node, "Duration", TimeSpan.FromHours(16));
			Assert.Equal(TimeSpan.FromHours(16), items[0].Duration);
			Assert.Equal(new[] { D(3, 8), D(4, 8) }, items.Skip(2).Select(i => i.Start));
			// Moving the summary to day 7 moves its child too. The child ends at 17:00 on day 8,
			// so tasks 3 and 4 land on days 9 and 10.
			gantt.InteractiveSetStart(gantt.Tasks[0].Node, D(7, 8));
			Assert.Equal(new[] { D(7, 8), D(7, 8), D(9, 8), D(10, 8) }, items.Select(i => i.Start));
			// A summary that follows its predecessor takes along the child without one, but a child bound to its own predecessor stays after it.
			var summary = new BindingList<Item> { T(1, 0, 0, 8, 8), T(2, 0, 1, 8, 16, "1"), T(3, 2, 1, 8, 8), T(4, 2, 3, 8, 8, "5"), T(5, 0, 0, 8, 24) };
			gantt = Bind(summary);
			// Task 1 now ends at 17:00 on day 1, so the summary and its free child start at 8:00
			// on day 2. Task 5's 24 hours end at 17:00 on day 2, which keeps task 4 at day 3.
			gantt.SetRowCellValue(gantt.Tasks[0].Node, "Duration", TimeSpan.FromHours(16));
			Assert.Equal(new[] { D(2, 8), D(2, 8), D(3, 8) }, summary.Skip(1).Take(3).Select(i => i.Start));
		}

		[Fact]
		public void SchedulesProjectFromStartOrToFinish() {
			var items = new BindingList<Item> { T(1, 0, 2, 8, 8), T(2, 0, 2, 8, 8, "1") };
			var gantt = Bind(items);
			// Scheduling from 8:00 on day 0 places task 1 on day 0 and its successor on day 1.
			// Scheduling to a finish at 17:00 on day 4 puts them on days 3 and 4.
			gantt.ScheduleFromStartDate(D(0, 8));
			Assert.Equal(new[] { D(0, 8), D(1, 8) }, items.Select(i => i.Start));
			gantt.ScheduleToFinishDate(D(4, 17));
			Assert.Equal(new[] { D(3, 8), D(4, 8) }, items.Select(i => i.Start));
			// To finish at noon on day 1, task 2 needs 4 hours on day 1 and 4 from 13:00 on day 0.
			// Task 1 must end by noon on day 0, so its remaining 4 hours fall at 13:00 three days
			// earlier, skipping the weekend.
			gantt.ScheduleToFinishDate(D(1, 12));
			Assert.Equal(new[] { D(-3, 13), D(0, 13) }, items.Select(i => i.Start));
			var later = new BindingList<Item> { T(1, 0, 2, 8, 8), T(2, 0, 2, 8, 8, "1") };
			// The call is made in setup, before DataSource is set, and still takes effect once the
			// data loads.
			Bind(later, g => g.ScheduleToFinishDate(D(4, 17)));
			Assert.Equal(new[] { D(3, 8), D(4, 8) }, later.Select(i => i.Start));
		}

		[Fact]
		public void BatchesManualModeAndRefusalsHoldSuccessors() {
			var items = new BindingList<Item> { T(1, 0, 0, 8, 8), T(2, 0, 1, 8, 8, "1") };
			var gantt = Bind(items);
			var first = gantt.Tasks[0].Node;
			// Between BeginUpdate and EndUpdate the successor does not move. EndUpdate reschedules
			// it after the new 16-hour duration, which ends at 17:00 on day 1, so it moves to day
			// 2.
			gantt.BeginUpdate();
			gantt.SetRowCellValue(first, "Duration", TimeSpan.FromHours(16));
			Assert.Equal(D(1, 8), items[1].Start);
			gantt.EndUpdate();
			Assert.Equal(D(2, 8), items[1].Start);
			// In Manual mode, moving the first task to day 3 leaves its successor where it was.
			gantt.OptionsBehavior.ScheduleMode = ScheduleMode.Manual;
			gantt.SetRowCellValue(first, "Start", D(3, 8));
			Assert.Equal(D(2, 8), items[1].Start);
			gantt.OptionsBehavior.ScheduleMode = ScheduleMode.Auto;
			// Back in Auto mode, the first task would end at 17:00 on day 2 and push the successor
			// to day 3. Cancelling scheduling for that node keeps it at day 2.
			gantt.CustomTaskScheduling += (s, e) => e.Cancel = e.Node == gantt.Tasks[1].Node;
			gantt.SetRowCellValue(first, "Start", D(1, 8));
			Assert.Equal(D(2, 8), items[1].Start);
		}

		[Fact]
		public void ProgressSpreadsOverChildrenAndRollsUp() {
			// A 16-hour summary has two 8-hour children. Setting the summary to 50% fills the
			// first child completely and leaves the second at 0.
			var items = new BindingList<Item> { T(1, 0, 0, 8, 16), T(2, 1, 0, 8, 8), T(3, 1, 1, 8, 8) };
			var gantt = Bind(items);
			gantt.SetRowCellValue(gantt.Tasks[0].Node, "Progress", 50.0);
			Assert.Equal(new[] { 50.0, 100, 0 }, items.Select(i => i.Progress));
			// The summary rolls up to (8×100 + 8×50) / 16 = 75.
			gantt.SetRowCellValue(gantt.Tasks[2].Node, "Progress", 50.0);
			Assert.Equal(75.0, items[0].Progress);
			// With both children at 100 the roll-up would be 100. The handler halves it, so the
			// summary reads 50.
			gantt.CustomTaskProgress += (s, e) => e.Progress /= 2;
			gantt.SetRowCellValue(gantt.Tasks[2].Node, "Progress", 100.0);
			Assert.Equal(50.0, items[0].Progress);
		}
	}
}
