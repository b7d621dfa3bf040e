/*
 * Prints a GanttControl through the standard PrintDocument events. The whole print layout, meaning
 * the tree plus every chart column, is measured and cut into a grid of page-sized rectangles. Each
 * PrintPage event then renders one rectangle to a bitmap and draws it at the margin origin. The
 * first OnQueryPageSettings of a job builds the pages and the page range, OnPrintPage steps
 * through that range, and OnEndPrint recalculates the on-screen view info.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGantt {
	/// <summary>
	/// Hides the base PaperSizes with a copy built on first access. Later reads return that cached
	/// copy.
	/// </summary>
	class GanttPrinterSettings : PrinterSettings {
		PaperSizeCollection paperSizes;
		public new PaperSizeCollection PaperSizes {
			get {
				if(paperSizes == null) {
					PaperSizeCollection assignedPaperSizes = base.PaperSizes;
					PaperSize[] sizes = new PaperSize[assignedPaperSizes.Count];
					for(int paperSizeIndex = 0; paperSizeIndex < assignedPaperSizes.Count; paperSizeIndex++) {
						sizes[paperSizeIndex] = assignedPaperSizes[paperSizeIndex];
					}
					paperSizes = new PaperSizeCollection(sizes);
				}
				return paperSizes;
			}
		}
	}
	class GanttPrintDocument : PrintDocument {
		/// <summary>
		/// Converts hundredths of an inch, the unit of PageSettings, into screen pixels. For
		/// example, 96 dpi gives 0.96.
		/// </summary>
		SizeF DIPScale;
		/// <summary>
		/// Reset by OnBeginPrint and set by the first OnQueryPageSettings, so pages are computed
		/// once per print job.
		/// </summary>
		bool IsPrintReady;
		/// <summary>
		/// Number of pages already printed in the current range; it is also the offset from
		/// PrintRange.Start.
		/// </summary>
		int PrintedPageCount;
		internal GanttControl GanttControl;
		internal GanttPrintPages PrintPages;
		internal GanttPrintDocumentHelper.PrintRange PrintRange;
		public GanttPrintDocument(GanttControl ganttControl) : this(ganttControl, new SizeF(1056, 816), new MarginsF(24, 24, 24, 24)) { }
		public GanttPrintDocument(GanttControl ganttControl, SizeF pageSize, MarginsF pageMargin) {
			this.GanttControl = ganttControl;
			base.DefaultPageSettings = CreateDefaultPageSettings(pageSize, pageMargin);
			// The screen DPI is read from a temporary Graphics, which is disposed immediately.
			using(Graphics graphics = this.GanttControl.CreateGraphics()) {
				DIPScale = new SizeF(graphics.DpiX / 100, graphics.DpiY / 100);
			}
		}
		/// <summary>
		/// Turns a 1-based inclusive page span into a 0-based start and a page count, clamped to
		/// the pages that exist. For example, pages 2–5 of 4 give start 1 and count min(3, 4) = 3,
		/// while pages 6–7 of 4 give start 4 and count 0. A span whose count would be negative
		/// throws.
		/// </summary>
		GanttPrintDocumentHelper.PrintRange CalcPageRange(int fromPage, int toPage, int pageCount) {
			int count = toPage - fromPage + 1;
			if(count < 0) throw new System.ArgumentException();
			int start = System.Math.Min(pageCount, System.Math.Max(0, fromPage - 1));
			int end = (start > pageCount - 1) ? 0 : System.Math.Min(pageCount - start, count);
			return new GanttPrintDocumentHelper.PrintRange(start, end);
		}
		/// <summary>
		/// The helper normalizes the requested size and matches it to a known paper size, or
		/// converts it into one. Landscape is set when the requested size and the chosen paper have
		/// different orientations.
		/// </summary>
		PageSettings CreateDefaultPageSettings(SizeF pageSize, MarginsF pageMargin) {
			var normalPageSize = GanttPrintDocumentHelper.GetNormalSize(pageSize);
			PaperSize paperSize = GanttPrintDocumentHelper.FindPaperSize(normalPageSize) ?? GanttPrintDocumentHelper.ToPaperSize(normalPageSize);
			return new PageSettings() {
				PaperSize = paperSize,
				Margins = GanttPrintDocumentHelper.ConvertToDeviceIndependentPixel(pageMargin),
				Landscape = !GanttPrintDocumentHelper.IsSameOrientation(pageSize, GanttPrintDocumentHelper.GetPaperSize(paperSize))
			};
		}
		/// <summary>
		/// Paper sizes are stored portrait, so landscape swaps width and height. Both size and
		/// margins are then scaled into screen pixels to match the layout measured by
		/// GetPrintBounds.
		/// </summary>
		internal GanttPrintPages CreatePrintPages(PageSettings settings) {
			SizeF pageSize = GanttPrintDocumentHelper.GetPaperSize(settings.PaperSize);
			if(settings.Landscape) pageSize = GanttPrintDocumentHelper.Swap(pageSize);
			var pageMargin = GanttPrintDocumentHelper.Scale(GanttPrintDocumentHelper.ToMarginsF(settings.Margins), DIPScale);
			return new GanttPrintPages(GanttPrintDocumentHelper.Scale(pageSize, DIPScale), pageMargin, GetPrintBounds());
		}
		internal GanttPrintPages CreatePrintPages(SizeF pageSize, MarginsF pageMargin) {
			return CreatePrintPages(GanttPrintDocumentHelper.CreatePageSettings(pageSize, pageMargin));
		}
		/// <summary>
		/// Without a SomePages selection, the range covers every page from 1 to pageCount.
		/// </summary>
		GanttPrintDocumentHelper.PrintRange GetPrintRange(PrinterSettings settings, int pageCount) {
			if(settings.PrintRange == System.Drawing.Printing.PrintRange.SomePages)
				return CalcPageRange(settings.FromPage, settings.ToPage, pageCount);
			else
				return CalcPageRange(1, pageCount, pageCount);
		}
		protected override void OnBeginPrint(PrintEventArgs e) {
			base.OnBeginPrint(e);
			IsPrintReady = false;
		}
		/// <summary>
		/// Recalculates the normal view info after the print layout has been calculated for
		/// printing.
		/// </summary>
		protected override void OnEndPrint(PrintEventArgs e) {
			base.OnEndPrint(e);
			this.GanttControl.ViewInfo.CalcViewInfo();
		}
		/// <summary>
		/// Pages are taken in row-major order from PrintRange.Start. For example, with start 1 and
		/// count 3, pages[1], pages[2] and pages[3] print, and HasMorePages becomes false after the
		/// third.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e) {
			if(PrintedPageCount >= PrintRange.Count) {
				base.OnPrintPage(e);
				return;
			}
			var pageRect = PrintPages.Pages[PrintRange.Start + PrintedPageCount];
			Print(e.Graphics, GanttPrintDocumentHelper.ToDrawingRectangle(pageRect), e.MarginBounds.Location);
			++PrintedPageCount;
			e.HasMorePages = PrintedPageCount < PrintRange.Count;
			base.OnPrintPage(e);
		}
		/// <summary>
		/// Later calls in the same job keep the pages already built. A null argument falls back to
		/// the default page settings.
		/// </summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e) {
			if(!IsPrintReady) {
				base.OnQueryPageSettings(e);
				PrintPages = CreatePrintPages(e?.PageSettings ?? base.DefaultPageSettings);
				PrintRange = GetPrintRange(PrinterSettings, PrintPages.Pages.Length);
				PrintedPageCount = 0;
				IsPrintReady = true;
			}
		}
		internal void Print(Graphics graphics, Rectangle srcRect, Point location) {
			using(Bitmap bitmap = GetPageBitmap(graphics, srcRect)) {
				graphics.DrawImage(bitmap, location.X, location.Y);
			}
		}
		/// <summary>
		/// Sizes the print layout to reach the far corner of srcRect, then trims the drawn area at
		/// the right edge of the last ruler column and, when the content is taller than the tree,
		/// at the tree's bottom. For example, with X = 1000, width 500 and a last column ending at
		/// 1200, only 200 pixels are drawn. Print mode is switched off after drawing.
		/// </summary>
		void PrepareAndDraw(Graphics g, Rectangle srcRect, System.Action<int, int> draw) {
			this.GanttControl.ElementsLookAndFeelInternal.EnablePrint(true);
			this.GanttControl.PrintViewInfo.ContentWidth = srcRect.X + srcRect.Width;
			this.GanttControl.PrintViewInfo.ContentHeight = srcRect.Y + srcRect.Height;
			this.GanttControl.PrintViewInfo.CalcViewInfo(g);
			int width = srcRect.Width;
			int height = srcRect.Height;
			var lastCol = this.GanttControl.PrintViewInfo.ChartViewInfo.Rulers[0].Columns.Last();
			if(lastCol.Bounds.Right < this.GanttControl.PrintViewInfo.ContentWidth)
				width = (int)lastCol.Bounds.Right - srcRect.X;
			if(this.GanttControl.PrintViewInfo.ContentHeight > this.GanttControl.PrintViewInfo.TotalTreeBounds.Height)
				height = this.GanttControl.PrintViewInfo.TotalTreeBounds.Bottom - srcRect.Y;
			draw(width, height);
			this.GanttControl.ElementsLookAndFeelInternal.EnablePrint(false);
		}
		/// <summary>
		/// The blank full-size bitmap is disposed inside the callback and replaced by the trimmed
		/// rendering, which the caller owns.
		/// </summary>
		internal Bitmap GetPageBitmap(Graphics g, Rectangle srcRect) {
			Bitmap pageBitmap = new Bitmap(srcRect.Width, srcRect.Height);
			PrepareAndDraw(g, srcRect, (width, height) => {
				pageBitmap.Dispose();
				pageBitmap = DrawToBitmap(srcRect, width, height);
			});
			return pageBitmap;
		}
		/// <summary>
		/// The clip extends to the page's far corner, and painting starts at srcRect's location, so
		/// only this page's slice of the layout ends up in the bitmap.
		/// </summary>
		Bitmap DrawToBitmap(Rectangle srcRect, int width, int height) {
			return DevExpress.Utils.ElementBitmapPainter.Draw(cache => {
				cache.ClipInfo.MaximumBounds = new Rectangle(0, 0, srcRect.X + width, srcRect.Y + height);
				this.GanttControl.PrintPainter.DoDraw(this.GanttControl.PrintViewInfo, cache);
			}, new Size(width, height), new Point(srcRect.X, srcRect.Y));
		}
		/// <summary>
		/// Width is the tree width plus the widths of all columns of the first ruler; height is the
		/// tree height. Print mode is switched on only while the layout is calculated.
		/// </summary>
		RectangleF GetPrintBounds() {
			this.GanttControl.ElementsLookAndFeelInternal.EnablePrint(true);
			this.GanttControl.PrintViewInfo.CalcViewInfo();
			this.GanttControl.ElementsLookAndFeelInternal.EnablePrint(false);
			var width = GanttControl.PrintViewInfo.TotalTreeBounds.Width + GanttControl.PrintViewInfo.ChartViewInfo.Rulers[0].Columns.Sum(col => col.Bounds.Width);
			return new RectangleF(0, 0, width, GanttControl.PrintViewInfo.TotalTreeBounds.Height);
		}
	}
	class GanttPrintPages {
		public GanttPrintPages(SizeF pageSize, MarginsF pageMargin, RectangleF printBounds) {
			this.PrintBounds = printBounds;
			this.PageMargin = pageMargin;
			this.PageSize = pageSize;
			this.Pages = SplitToPages(PageSize, PageMargin, PrintBounds);
		}
		/// <summary>
		/// Rounds up so a partial page still gets a page. For example, 2500 / 1000 = 2.5 gives 3.
		/// </summary>
		int GetPageCount(double size, double printSize) {
			return (int)System.Math.Ceiling(size / printSize);
		}
		/// <summary>
		/// The printable area is the page after applying the inverted margins, rounded up to whole
		/// units. For example, bounds of 2500×900 with an area of 1000×800 give 3 columns and 2
		/// rows, and pages[4] is row 1, column 1, at (1000, 800).
		/// </summary>
		RectangleF[] SplitToPages(SizeF pageSize, MarginsF margin, RectangleF printBounds) {
			SizeF availSize = GanttPrintDocumentHelper.InflateSize(pageSize, margin.Invert());
			availSize = new SizeF((float)System.Math.Ceiling(availSize.Width), (float)System.Math.Ceiling(availSize.Height));
			Rows = GetPageCount(printBounds.Height, availSize.Height);
			Columns = GetPageCount(printBounds.Width, availSize.Width);
			RectangleF[] pages = new RectangleF[Rows * Columns];
			for(int r = 0; r < Rows; r++)
				for(int c = 0; c < Columns; c++) {
					PointF location = new PointF(c * availSize.Width, r * availSize.Height);
					pages[r * Columns + c] = new RectangleF(location, availSize);
				}
			return pages;
		}
		public int Columns { get; private set; }
		public int Rows { get; private set; }
		public int TotalPageCount { get { return Pages?.Length ?? 0; } }
		public RectangleF[] Pages { get; }
		public RectangleF PrintBounds { get; }
		public SizeF PageSize { get; }
		public MarginsF PageMargin { get; }
	}
	internal class XGanttPrintPaint : DevExpress.Utils.Paint.XPaint {
		/// <summary>
		/// A null image draws nothing. Graphics state is saved before the color-matrix draw and
		/// restored afterwards, so the matrix does not affect later drawing.
		/// </summary>
		protected override void DrawStretchImage(DevExpress.Skins.SkinElementInfo info, System.Func<System.Drawing.Image> getImage, System.Drawing.Rectangle screenBounds, System.Drawing.Rectangle imageBounds) {
			System.Drawing.Image img = getImage();
			if(img == null) return;
			DevExpress.Skins.GraphicsOptimizerEx.Save(info.Graphics);
			DrawImageWithColorMatrix(info.Graphics, img, screenBounds, imageBounds, info.ColorMatrix);
			DevExpress.Skins.GraphicsOptimizerEx.Restore(info.Graphics);
		}
	}
}
