/*
 * Checks that the gantt's localization resource is embedded in the assembly, and that a custom
 * GanttLocalizer changes the captions of the print preview toolbar. It also checks the range
 * control client contract: assigning a client hands it the owner, the task items and the whole
 * date range, and a range sent back through the owner sets the chart's visible range.
 * GanttLocalizer.Active is global state, so the test that replaces it clears it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.Printing;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class LocalizationTests {
		/// <summary>
		/// Replaces only the zoom-in caption. Every other id falls through to the base localizer.
		/// </summary>
		class TestLocalizer : GanttLocalizer {
			public override string GetLocalizedString(GanttStringId id) {
				return id == GanttStringId.PrintPreviewZoomInButton ? "Bigger" : base.GetLocalizedString(id);
			}
		}
		/// <summary>
		/// Records whatever the gantt sets on it: the owner, the task items and the whole range, so
		/// the test can read them back.
		/// </summary>
		class Client : IGanttRangeControlClient {
			public IGanttControl Owner;
			public IEnumerable<GanttChartTaskInfo> Items;
			public DateTime Start, Finish;
			IGanttControl IGanttRangeControlClient.Owner { set { Owner = value; } }
			IEnumerable<GanttChartTaskInfo> IGanttRangeControlClient.Items { set { Items = value; } }
			public void SetWholeRange(DateTime start, DateTime finish) {
				Start = start;
				Finish = finish;
			}
		}
		static readonly DateTime Start = new DateTime(2020, 6, 1);
		/// <summary>
		/// ToList runs inside the using block, so the captions are read before the preview form is
		/// disposed. A lazy Select would be enumerated only after disposal.
		/// </summary>
		static IEnumerable<string> Captions(GanttControl gantt) {
			using(var form = new GanttPrintPreviewForm(gantt))
				return form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Select(item => item.Text).ToList();
		}
		[Fact]
		public void ResourceShipsAndACustomLocalizerChangesThePreviewCommands() {
			Assert.Contains("DevExpress.XtraGantt.Localization.LocalizationRes.resources", typeof(GanttControl).Assembly.GetManifestResourceNames());
			Assert.Equal("Zoom In", GanttLocalizer.GetString(GanttStringId.PrintPreviewZoomInButton));
			Assert.Equal("Qtr {0}, {1}", GanttLocalizer.GetString(GanttStringId.LongQuarterFormat));
			using(var gantt = new GanttControl()) {
				Assert.Contains("Zoom In", Captions(gantt));
				// Captions builds a new preview form on each call, so the forms created after this
				// line pick up the custom localizer.
				GanttLocalizer.Active = new TestLocalizer();
				try {
					Assert.Contains("Bigger", Captions(gantt));
					Assert.Contains("Zoom Out", Captions(gantt));
				}
				finally {
					// The finally block clears the global override even when an assertion fails.
					GanttLocalizer.Active = null;
				}
			}
		}
		[Fact]
		public void RangeControlClientGetsRangeAndItemsAndSetsTheVisibleRange() {
			using(var form = new Form { Width = 900 }) {
				var items = new BindingList<TaskItem> {
					new TaskItem { ID = 1, StartDate = Start, FinishDate = Start.AddDays(4) },
					new TaskItem { ID = 2, StartDate = Start.AddDays(5), FinishDate = Start.AddDays(12) }
				};
				var gantt = new GanttControl { Dock = DockStyle.Fill, Parent = form };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.DataSource = items;
				form.Show();
				Application.DoEvents();
				var chart = gantt.ViewInfo.ChartViewInfo;
				var client = new Client();
				// Assigning the client immediately sets its Owner and Items and calls
				// SetWholeRange with the chart's start and finish.
				gantt.RangeControlClient = client;
				Assert.Same(gantt, client.Owner);
				Assert.Equal(chart.StartDate, client.Start);
				Assert.Equal(chart.FinishDate, client.Finish);
				Assert.Equal(2, client.Items.Count());
				Assert.Equal(chart.FinishDate, (DateTime)client.Owner.GetWholeRange().Maximum);
				// After messages are processed, the new item shows up in Items and the whole range
				// widens to cover its finish at day 40.
				items.Add(new TaskItem { ID = 3, StartDate = Start.AddDays(20), FinishDate = Start.AddDays(40) });
				Application.DoEvents();
				Assert.Equal(3, client.Items.Count());
				Assert.True(client.Finish >= Start.AddDays(40));
				// Sending a range of days 2 to 9 makes the content's left and right edges map to
				// those dates. The five-minute tolerance allows for pixel rounding.
				client.Owner.OnClientRangeChanged(new RangeControlRangeEventArgs(new RangeControlRange(Start.AddDays(2), Start.AddDays(9))));
				Assert.Equal(Start.AddDays(2), chart.GetDateByPosition(chart.ContentBounds.Left), TimeSpan.FromMinutes(5));
				Assert.Equal(Start.AddDays(9), chart.GetDateByPosition(chart.ContentBounds.Right), TimeSpan.FromMinutes(5));
			}
		}
	}
}
