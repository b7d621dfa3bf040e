/*
 * Tests a GanttControl that sits in a real, shown form and is bound to a BindingList of three
 * tasks. Each test builds its own form and control through CreateGantt, reads the computed layout
 * from ViewInfo and ViewInfo.ChartViewInfo, and then checks one area: timescale rulers, task bars
 * and dependency lines, zoom and scroll, or the splitter and hit testing. Some tests also change a
 * setting or attach an event handler, then read the layout again or call Refresh to make the
 * control paint. The using blocks dispose each form, so one test's handlers and settings do not
 * carry into the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGantt.ViewInfo;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class ChartTests {
		/// <summary>
		/// All task dates are fixed offsets from this date, so the assertions do not depend on the
		/// current day.
		/// </summary>
		static readonly DateTime Start = new DateTime(2020, 6, 1);
		/// <summary>
		/// The data has no ParentID values. Build and Ship each carry a Predecessors value, which
		/// gives the two dependency links that the second test counts. Ship starts and finishes on
		/// the same day.
		/// </summary>
		static GanttControl CreateGantt(Form form) {
			var gantt = new GanttControl { Dock = DockStyle.Fill };
			gantt.TreeListMappings.KeyFieldName = "ID";
			gantt.TreeListMappings.ParentFieldName = "ParentID";
			gantt.ChartMappings.TextFieldName = "Name";
			gantt.DataSource = new BindingList<TaskItem> {
				new TaskItem { ID = 1, Name = "Plan", StartDate = Start, FinishDate = Start.AddDays(4) },
				new TaskItem { ID = 2, Name = "Build", StartDate = Start.AddDays(7), FinishDate = Start.AddDays(11), Predecessors = "1" },
				new TaskItem { ID = 3, Name = "Ship", StartDate = Start.AddDays(14), FinishDate = Start.AddDays(14), Predecessors = "2" }
			};
			form.ClientSize = new Size(1000, 400);
			form.Controls.Add(gantt);
			// The form is shown and messages are pumped so that handle creation and pending layout
			// run before any test reads ViewInfo.
			form.Show();
			Application.DoEvents();
			return gantt;
		}
		[Fact]
		public void TimescaleRulersAndRowsShareTheChart() {
			using(var form = new Form()) {
				var gantt = CreateGantt(form);
				GanttChartViewInfo chart = gantt.ViewInfo.ChartViewInfo;
				// The chart area must begin at or to the right of the splitter position.
				Assert.True(chart.ContentBounds.Left >= gantt.SplitterPosition);
				Assert.Equal(gantt.TimescaleRulerCount, chart.Rulers.Count);
				var columns = chart.Rulers[0].Columns;
				Assert.NotEmpty(columns);
				// Zip pairs each column with the one before it. A gap such as 120.5 - 120.3 = 0.2
				// passes, so adjacent columns must touch to within half a pixel.
				Assert.All(columns.Skip(1).Zip(columns, (next, prev) => next.Bounds.Left - prev.Bounds.Right), gap => Assert.InRange(gap, -0.5f, 0.5f));
				// The timescale content area must start at the same top edge as the first row.
				Assert.Equal(gantt.ViewInfo.RowsInfo[0].Bounds.Top, chart.TimescaleContentBounds.Top);
				int drawn = 0;
				// The handler is attached only after layout, so counting begins with the Refresh
				// below, which paints synchronously. At least one call per column of the first
				// ruler is required, and more calls are allowed.
				gantt.CustomDrawTimescaleColumn += (s, e) => drawn++;
				gantt.Refresh();
				Assert.True(drawn >= columns.Count);
			}
		}
		[Fact]
		public void TaskBarsFollowTheirDatesAndAreCustomDrawnOnce() {
			using(var form = new Form()) {
				var gantt = CreateGantt(form);
				GanttChartViewInfo chart = gantt.ViewInfo.ChartViewInfo;
				var infos = chart.TasksInfo;
				Assert.Equal(3, infos.Count);
				// The last argument is a precision of one decimal place: Plan's bar must start
				// where its start date maps on the chart.
				Assert.Equal(chart.GetPositionByDate(infos[0].StartDate), infos[0].ShapeBounds.Left, 1);
				// Build starts 7 days in and Plan ends 4 days in, so Build's bar may begin no
				// earlier than one pixel before Plan's bar ends.
				Assert.True(infos[1].ShapeBounds.Left >= infos[0].ShapeBounds.Right - 1);
				Assert.True(infos[2].ShapeBounds.Left > infos[1].ShapeBounds.Left);
				Assert.Equal(2, chart.DependenciesInfo.Count);
				Assert.All(chart.DependenciesInfo, d => Assert.NotEmpty(d.Lines));
				var drawn = new List<GanttControlNode>();
				gantt.CustomDrawTask += (s, e) => drawn.Add(e.Node);
				gantt.Refresh();
				// Each task must be custom drawn exactly once, in the same order as TasksInfo.
				Assert.Equal(infos.Select(info => info.Node), drawn);
				gantt.Appearance.Task.ProgressColor = Color.Red;
				gantt.Appearance.Task.BaselineColor = Color.Blue;
				// After the two colors are set, a clone must still compare equal, so Clone and
				// IsEqual must both take these colors into account.
				Assert.True(gantt.Appearance.Task.IsEqual((AppearanceObject)gantt.Appearance.Task.Clone()));
			}
		}
		[Fact]
		public void ZoomRangeAndScrollChangeTheVisibleDates() {
			using(var form = new Form()) {
				var gantt = CreateGantt(form);
				GanttChartViewInfo chart = gantt.ViewInfo.ChartViewInfo;
				// This is the pixel width of one day before zooming, used as the baseline for the
				// zoom checks.
				double day = chart.RulerCalculator.GetTimescaleUnitWidth(GanttTimescaleUnit.Day);
				gantt.ZoomIn();
				Assert.True(chart.RulerCalculator.GetTimescaleUnitWidth(GanttTimescaleUnit.Day) > day);
				gantt.ZoomOut();
				// ZoomOut must undo ZoomIn, to three decimal places.
				Assert.Equal(day, chart.RulerCalculator.GetTimescaleUnitWidth(GanttTimescaleUnit.Day), 3);
				gantt.SetChartVisibleRange(Start.AddDays(3), Start.AddDays(10));
				// The five-minute tolerance absorbs the rounding from mapping a pixel edge back to
				// a date.
				Assert.Equal(Start.AddDays(3), chart.GetDateByPosition(chart.ContentBounds.Left), TimeSpan.FromMinutes(5));
				Assert.Equal(Start.AddDays(10), chart.GetDateByPosition(chart.ContentBounds.Right), TimeSpan.FromMinutes(5));
				// Scrolling must bring the given date to the left edge of the chart.
				gantt.ScrollChartToDate(Start.AddDays(5));
				Assert.Equal(Start.AddDays(5), chart.GetDateByPosition(chart.ContentBounds.Left), TimeSpan.FromMinutes(5));
				Assert.True(gantt.ScrollInfo.ChartHScrollVisible);
			}
		}
		[Fact]
		public void SplitterMovesTheChartAndHitInfoFindsTheTask() {
			using(var form = new Form()) {
				var gantt = CreateGantt(form);
				GanttControlViewInfo vi = gantt.ViewInfo;
				// The chart's left edge is recorded before the splitter moves, so both moves are
				// measured from this value.
				int chartLeft = vi.GanttViewRects.ChartRect.Left, changed = 0;
				gantt.SplitterPositionChanged += (s, e) => changed++;
				gantt.SplitterPosition += 50;
				// One change of SplitterPosition must raise SplitterPositionChanged exactly once.
				Assert.Equal(1, changed);
				Assert.Equal(chartLeft + 50, vi.GanttViewRects.ChartRect.Left);
				// Setting Cancel in SplitterPositionChanging must block the second move, so the
				// chart stays 50 pixels from where it started.
				gantt.SplitterPositionChanging += (s, e) => e.Cancel = true;
				gantt.SplitterPosition += 50;
				Assert.Equal(chartLeft + 50, vi.GanttViewRects.ChartRect.Left);
				var task = vi.ChartViewInfo.TasksInfo[1];
				RectangleF bar = task.ShapeBounds;
				// The hit point is the centre of Build's bar, rounded to whole pixels.
				GanttControlHitInfo hit = gantt.CalcHitInfo(Point.Round(new PointF(bar.X + bar.Width / 2, bar.Y + bar.Height / 2)));
				Assert.True(hit.InChart && hit.ChartHitTest.InsideTaskShape);
				Assert.Same(task, hit.ChartHitTest.ItemInfo);
				Rectangle splitter = vi.SplitterViewInfo.Bounds;
				// The point is halfway across the splitter and 40 pixels below its top edge.
				Assert.True(gantt.CalcHitInfo(new Point(splitter.X + splitter.Width / 2, splitter.Y + 40)).InSplitter);
				// The point is 5 pixels inside the client area's left edge and 2 pixels into the
				// first row, which must lie in the tree list.
				Assert.True(gantt.CalcHitInfo(new Point(vi.GanttViewRects.Client.X + 5, vi.RowsInfo[0].Bounds.Y + 2)).InTreeList);
				// With only the chart panel shown, the chart must start at 0 and the splitter must
				// have empty bounds.
				gantt.OptionsSplitter.PanelVisibility = GanttPanelVisibility.Chart;
				Assert.Equal(0, vi.GanttViewRects.ChartRect.Left);
				Assert.True(vi.SplitterViewInfo.Bounds.IsEmpty);
			}
		}
	}
}
