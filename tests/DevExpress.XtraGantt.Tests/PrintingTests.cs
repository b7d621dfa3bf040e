using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class PrintingTests {
		public class TaskItem {
			public int ID { get; set; }
			public string Name { get; set; }
			public DateTime StartDate { get; set; }
			public DateTime FinishDate { get; set; }
		}
		static readonly DateTime Start = new DateTime(2020, 6, 1);
		static int Print(int tasks, int days, bool landscape, Action<GanttControl, PreviewPageInfo[]> check = null) {
			using(var form = new Form { ClientSize = new Size(900, 400) }) {
				var gantt = new GanttControl { Dock = DockStyle.Fill };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.ChartMappings.TextFieldName = "Name";
				gantt.DataSource = new BindingList<TaskItem>(Enumerable.Range(1, tasks).Select(i => new TaskItem {
					ID = i, Name = "Task " + i, StartDate = Start.AddDays(days * (i - 1) / tasks), FinishDate = Start.AddDays(days * i / tasks)
				}).ToList());
				form.Controls.Add(gantt);
				form.Show();
				Application.DoEvents();
				using(var document = new GanttPrintDocument(gantt)) {
					document.DefaultPageSettings.Landscape = landscape;
					var controller = new PreviewPrintController();
					document.PrintController = controller;
					document.Print();
					PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
					Assert.Equal(document.PrintPages.Rows * document.PrintPages.Columns, pages.Length);
					check?.Invoke(gantt, pages);
					return pages.Length;
				}
			}
		}
		[Fact]
		public void PagesHoldTheTreeTextAndTheTaskBars() {
			Print(3, 6, true, (gantt, pages) => {
				int drawn = 0;
				gantt.CustomDrawTask += (s, e) => drawn++;
				using(var document = new GanttPrintDocument(gantt)) {
					document.PrintController = new PreviewPrintController();
					document.Print();
				}
				Assert.True(drawn >= 3);
				using(var page = new Bitmap(pages[0].Image)) {
					int ink = 0;
					for(int x = 0; x < page.Width; x += 2)
						for(int y = 0; y < page.Height; y += 2)
							if(page.GetPixel(x, y).GetBrightness() < 0.6f)
								ink++;
					Assert.True(ink > 100);
				}
			});
		}
		[Fact]
		public void PageCountFollowsDataAndPageSettings() {
			int small = Print(3, 6, true);
			Assert.True(Print(150, 6, true) > small);
			Assert.True(Print(3, 600, true) > small);
			Assert.NotEqual(Print(3, 600, true), Print(3, 600, false));
		}
		[Fact]
		public void SomePagesPrintsTheChosenRange() {
			using(var form = new Form()) {
				var gantt = new GanttControl { Parent = form };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.DataSource = new BindingList<TaskItem>(Enumerable.Range(1, 150).Select(i => new TaskItem { ID = i, StartDate = Start, FinishDate = Start.AddDays(1) }).ToList());
				form.Show();
				using(var document = new GanttPrintDocument(gantt)) {
					document.PrinterSettings.PrintRange = PrintRange.SomePages;
					document.PrinterSettings.FromPage = 2;
					document.PrinterSettings.ToPage = 99;
					var controller = new PreviewPrintController();
					document.PrintController = controller;
					document.Print();
					Assert.Equal(document.PrintPages.TotalPageCount - 1, controller.GetPreviewPageInfo().Length);
				}
			}
		}
	}
}
