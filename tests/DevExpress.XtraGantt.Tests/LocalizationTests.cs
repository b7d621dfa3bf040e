using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Chart.Item.Task;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.Printing;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class LocalizationTests {
		public class TaskItem {
			public int ID { get; set; }
			public DateTime StartDate { get; set; }
			public DateTime FinishDate { get; set; }
		}
		class TestLocalizer : GanttLocalizer {
			public override string GetLocalizedString(GanttStringId id) {
				return id == GanttStringId.PrintPreviewZoomInButton ? "Bigger" : base.GetLocalizedString(id);
			}
		}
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
		static void Run(Action<GanttControl, BindingList<TaskItem>> test) {
			using(var form = new Form { ClientSize = new Size(900, 300) }) {
				var items = new BindingList<TaskItem> {
					new TaskItem { ID = 1, StartDate = Start, FinishDate = Start.AddDays(4) },
					new TaskItem { ID = 2, StartDate = Start.AddDays(5), FinishDate = Start.AddDays(12) }
				};
				var gantt = new GanttControl { Dock = DockStyle.Fill };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.DataSource = items;
				form.Controls.Add(gantt);
				form.Show();
				Application.DoEvents();
				test(gantt, items);
			}
		}
		static IEnumerable<string> Captions(Form form) {
			return form.Controls.OfType<ToolStrip>().SelectMany(bar => bar.Items.Cast<ToolStripItem>()).Select(item => item.Text);
		}
		[Fact]
		public void ResourceShipsAndACustomLocalizerChangesThePreviewCommands() {
			Assert.Contains("DevExpress.XtraGantt.Localization.LocalizationRes.resources", typeof(GanttControl).Assembly.GetManifestResourceNames());
			Assert.Equal("Zoom In", GanttLocalizer.GetString(GanttStringId.PrintPreviewZoomInButton));
			Assert.Equal("Qtr {0}, {1}", GanttLocalizer.GetString(GanttStringId.LongQuarterFormat));
			Run((gantt, items) => {
				using(var form = new GanttPrintPreviewForm(gantt))
					Assert.Contains("Zoom In", Captions(form));
				GanttLocalizer.Active = new TestLocalizer();
				try {
					using(var form = new GanttPrintPreviewForm(gantt)) {
						Assert.Contains("Bigger", Captions(form));
						Assert.Contains("Zoom Out", Captions(form));
					}
				}
				finally {
					GanttLocalizer.Active = null;
				}
			});
		}
		[Fact]
		public void RangeControlClientGetsRangeAndItemsAndSetsTheVisibleRange() {
			Run((gantt, items) => {
				var chart = gantt.ViewInfo.ChartViewInfo;
				var client = new Client();
				gantt.RangeControlClient = client;
				Assert.Same(gantt, client.Owner);
				Assert.Equal(chart.StartDate, client.Start);
				Assert.Equal(chart.FinishDate, client.Finish);
				Assert.Equal(2, client.Items.Count());
				Assert.Equal(chart.FinishDate, (DateTime)client.Owner.GetWholeRange().Maximum);
				items.Add(new TaskItem { ID = 3, StartDate = Start.AddDays(20), FinishDate = Start.AddDays(40) });
				Application.DoEvents();
				Assert.Equal(3, client.Items.Count());
				Assert.True(client.Finish >= Start.AddDays(40));
				client.Owner.OnClientRangeChanged(new RangeControlRangeEventArgs(new RangeControlRange(Start.AddDays(2), Start.AddDays(9))));
				Assert.Equal(Start.AddDays(2), chart.GetDateByPosition(chart.ContentBounds.Left), TimeSpan.FromMinutes(5));
				Assert.Equal(Start.AddDays(9), chart.GetDateByPosition(chart.ContentBounds.Right), TimeSpan.FromMinutes(5));
			});
		}
	}
}
