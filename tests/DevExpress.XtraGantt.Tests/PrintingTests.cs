/*
 * Prints a bound gantt through GanttPrintDocument into a preview controller, then checks the page
 * count, that ink appears on the pages, and how the count reacts to more rows, a longer timeline,
 * orientation and a starting page. It also opens the interactive print preview and drives its zoom
 * and best-fit buttons from an Application.Idle handler. Print is the shared helper: it builds the
 * data, applies optional setup, prints, checks the page count, and hands the page images to an
 * optional check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.Printing;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class PrintingTests {
		static readonly DateTime Start = new DateTime(2020, 6, 1);
		/// <summary>
		/// Spreads the tasks evenly over the given days using integer arithmetic. With 3 tasks over
		/// 6 days, task i runs from day 2(i-1) to day 2i. With 150 tasks over 6 days, many tasks
		/// start and finish on the same day.
		/// </summary>
		static int Print(int tasks, int days, bool landscape, int fromPage = 0, Action<PreviewPageInfo[]> check = null, Action<GanttControl> setup = null) {
			using(var form = new Form { ClientSize = new Size(900, 400) }) {
				var gantt = new GanttControl { Dock = DockStyle.Fill, Parent = form };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.ChartMappings.TextFieldName = "Name";
				gantt.DataSource = new BindingList<TaskItem>(Enumerable.Range(1, tasks).Select(i => new TaskItem {
					ID = i, Name = "Task " + i, StartDate = Start.AddDays(days * (i - 1) / tasks), FinishDate = Start.AddDays(days * i / tasks)
				}).ToList());
				form.Show();
				Application.DoEvents();
				setup?.Invoke(gantt);
				using(var document = new GanttPrintDocument(gantt)) {
					document.DefaultPageSettings.Landscape = landscape;
					// A positive fromPage prints from that page to the end. 999 only serves as an
					// upper bound.
					if(fromPage > 0) {
						document.PrinterSettings.PrintRange = PrintRange.SomePages;
						document.PrinterSettings.FromPage = fromPage;
						document.PrinterSettings.ToPage = 999;
					}
					// PreviewPrintController renders each page into an image instead of sending it
					// to a printer.
					var controller = new PreviewPrintController();
					document.PrintController = controller;
					document.Print();
					PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
					// The expected count is the full grid of rows times columns, minus the pages
					// skipped before fromPage. For example, fromPage 2 skips one page.
					Assert.Equal(document.PrintPages.Rows * document.PrintPages.Columns - Math.Max(0, fromPage - 1), pages.Length);
					check?.Invoke(pages);
					return pages.Length;
				}
			}
		}
		[Fact]
		public void PagesHoldTheTreeTextAndTheTaskBars() {
			int drawn = 0;
			Print(3, 6, true, 0, pages => {
				// Samples every second pixel in each direction and counts dark ones, with
				// brightness below 0.6. More than 100 means the tree text and bars were drawn.
				using(var page = new Bitmap(pages[0].Image)) {
					int ink = 0;
					for(int x = 0; x < page.Width; x += 2)
						for(int y = 0; y < page.Height; y += 2)
							if(page.GetPixel(x, y).GetBrightness() < 0.6f)
								ink++;
					Assert.True(ink > 100);
				}
			}, gantt => gantt.CustomDrawTask += (s, e) => drawn++);
			// The counter is incremented from CustomDrawTask while printing, so there must be at
			// least one call for each of the three tasks.
			Assert.True(drawn >= 3);
		}
		[Fact]
		public void PreviewOpensOnTheScreenZoomsInAndOutFromTheFittedPageAndBestFitReturnsToAutoZoom() {
			using(var form = new Form { ClientSize = new Size(900, 400), StartPosition = FormStartPosition.Manual, Location = Screen.PrimaryScreen.WorkingArea.Location }) {
				var gantt = new GanttControl { Dock = DockStyle.Fill, Parent = form };
				gantt.TreeListMappings.KeyFieldName = "ID";
				gantt.ChartMappings.TextFieldName = "Name";
				gantt.DataSource = new BindingList<TaskItem> { new TaskItem { ID = 1, Name = "Task", StartDate = Start, FinishDate = Start.AddDays(3) } };
				form.Show();
				Exception error = null;
				EventHandler idle = null;
				// Waits for a visible preview form, then unhooks itself so it runs only once, and
				// drives the toolbar buttons found by their localized captions.
				idle = (s, e) => {
					var preview = Application.OpenForms.OfType<GanttPrintPreviewForm>().FirstOrDefault(f => f.Visible);
					if(preview == null)
						return;
					Application.Idle -= idle;
					var control = preview.Controls.OfType<PrintPreviewControl>().Single();
					var buttons = preview.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().ToList();
					Func<GanttStringId, ToolStripButton> button = id => buttons.Single(b => b.Text == GanttLocalizer.GetString(id));
					try {
						// The preview's bounds must lie inside the working area of the form's
						// screen. The bounds are passed as the failure message.
						Assert.True(Screen.FromControl(form).WorkingArea.Contains(preview.Bounds), preview.Bounds.ToString());
						button(GanttStringId.PrintPreviewZoomInButton).PerformClick();
						double first = control.Zoom;
						button(GanttStringId.PrintPreviewZoomInButton).PerformClick();
						double second = control.Zoom;
						button(GanttStringId.PrintPreviewZoomOutButton).PerformClick();
						// Two zoom-ins must each raise the zoom from the fitted start, and one
						// zoom-out must lower it again. Manual zoom turns AutoZoom off, and best
						// fit turns it back on.
						Assert.True(first > 0 && second > first && control.Zoom < second);
						Assert.False(control.AutoZoom);
						button(GanttStringId.PrintPreviewBestFit).PerformClick();
						Assert.True(control.AutoZoom);
					}
					catch(Exception ex) {
						// An assertion that fails inside the Idle handler is kept here and
						// rethrown by the Assert.Null after ShowPrintPreview returns.
						error = ex;
					}
					// The close button is clicked even after a failure, so the preview does not
					// stay open.
					button(GanttStringId.PrintPreviewClosePreviewButton).PerformClick();
				};
				Application.Idle += idle;
				// The Idle handler is attached before this call and closes the preview itself. The
				// error check follows the call.
				gantt.ShowPrintPreview();
				Assert.Null(error);
			}
		}
		[Fact]
		public void PageCountFollowsDataAndPageSettings() {
			// The comparisons show that the page count grows with more rows (150 tasks) and with a
			// longer timeline (600 days), and differs between landscape and portrait for the wide
			// chart.
			int small = Print(3, 6, true);
			Assert.True(Print(150, 6, true) > small);
			Assert.True(Print(3, 600, true) > small);
			Assert.NotEqual(Print(3, 600, true), Print(3, 600, false));
			Assert.True(Print(150, 6, true, 2) > 0);
		}
	}
}
