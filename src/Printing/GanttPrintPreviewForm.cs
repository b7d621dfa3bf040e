using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraGantt.Localization;

namespace DevExpress.XtraGantt.Printing {
	public class GanttPrintPreviewForm : Form {
		/// <summary>
		/// Zoom in multiplies and zoom out divides by the same step, so one click of each returns
		/// to the same zoom.
		/// </summary>
		const double ZoomStep = 1.25;
		readonly GanttPrintDocument document;
		readonly PrintPreviewControl preview;
		public GanttPrintPreviewForm(GanttControl gantt) {
			document = new GanttPrintDocument(gantt);
			PageSettings settings = document.DefaultPageSettings;
			PaperSize paperSize = GanttPrintDocumentHelper.FindPaperSize(gantt.PaperKind);
			if(paperSize != null)
				settings.PaperSize = paperSize;
			settings.Margins = gantt.PageMargins;
			settings.Landscape = gantt.Landscape;
			// This runs after the document is laid out, when preview is already assigned; the page
			// grid is kept at least one by one.
			document.EndPrint += (s, e) => {
				preview.Columns = Math.Max(1, document.PrintPages.Columns);
				preview.Rows = Math.Max(1, document.PrintPages.Rows);
			};
			preview = new PrintPreviewControl() { Dock = DockStyle.Fill, AutoZoom = true, Document = document };
			ToolStrip bar = new ToolStrip();
			AddButton(bar, GanttStringId.PrintPreviewPrintButton, Print);
			// Prints straight away with the current settings and shows no dialog.
			AddButton(bar, GanttStringId.PrintPreviewPrintQuickButton, () => document.Print());
			AddButton(bar, GanttStringId.PrintPreviewPageSetupButton, PageSetup);
			bar.Items.Add(new ToolStripSeparator());
			AddButton(bar, GanttStringId.PrintPreviewZoomInButton, () => ZoomBy(ZoomStep));
			AddButton(bar, GanttStringId.PrintPreviewZoomOutButton, () => ZoomBy(1 / ZoomStep));
			AddButton(bar, GanttStringId.PrintPreviewBestFit, () => preview.AutoZoom = true);
			bar.Items.Add(new ToolStripSeparator());
			AddButton(bar, GanttStringId.PrintPreviewClosePreviewButton, Close);
			Controls.Add(preview);
			Controls.Add(bar);
			Text = GanttLocalizer.GetString(GanttStringId.PrintPreviewGroupPrint);
			Width = 1000;
			Height = 750;
			StartPosition = FormStartPosition.CenterParent;
		}
		// Mono centres the preview on its owner after OnLoad, without keeping it on the screen: it is centred and kept within the screen here.
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			CenterToParent();
			StartPosition = FormStartPosition.Manual;
			Rectangle area = Screen.FromControl(Owner ?? this).WorkingArea;
			// The size is clamped first so that the location clamp below works with the final
			// size.
			Size = new Size(Math.Min(Width, area.Width), Math.Min(Height, area.Height));
			Location = new Point(Math.Max(area.Left, Math.Min(Left, area.Right - Width)), Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
		}
		static void AddButton(ToolStrip bar, GanttStringId caption, Action click) {
			bar.Items.Add(new ToolStripButton(GanttLocalizer.GetString(caption), null, (s, e) => click()));
		}
		void ZoomBy(double factor) {
			// With AutoZoom on, the step starts from the fitted zoom, so the first click is
			// relative to what is on screen.
			preview.Zoom = (preview.AutoZoom ? FitZoom() : preview.Zoom) * factor;
		}
		// Mono's PrintPreviewControl reads 0 for Zoom while AutoZoom is on, so the zoom that fits the pages is worked out here.
		double FitZoom() {
			Rectangle page = document.DefaultPageSettings.Bounds;
			// Example: a client area of 800×600 and a page of 850×1100 with one page gives
			// min(0.94, 0.55) = 0.55.
			return Math.Min((double)preview.ClientSize.Width / (page.Width * preview.Columns), (double)preview.ClientSize.Height / (page.Height * preview.Rows));
		}
		void Print() {
			using(PrintDialog dialog = new PrintDialog() { Document = document, AllowSomePages = true }) {
				if(dialog.ShowDialog(this) == DialogResult.OK)
					document.Print();
			}
		}
		void PageSetup() {
			using(PageSetupDialog dialog = new PageSetupDialog() { Document = document }) {
				// Re-renders the preview so the new page settings show.
				if(dialog.ShowDialog(this) == DialogResult.OK)
					preview.InvalidatePreview();
			}
		}
		protected override void Dispose(bool disposing) {
			// The form created the document and owns it.
			if(disposing)
				document.Dispose();
			base.Dispose(disposing);
		}
	}
}
