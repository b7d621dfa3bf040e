using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGantt {
	static class GanttPrintDocumentHelper {
		/// <summary>
		/// PaperSize and Margins measure in hundredths of an inch, while page sizes arrive in
		/// 96-dpi pixels.
		/// </summary>
		const float PixelsPerInch = 96f, UnitsPerInch = 100f;
		internal struct PrintRange {
			public PrintRange(int start, int count) {
				Start = start;
				Count = count;
			}
			public int Start { get; }
			public int Count { get; }
		}
		/// <summary>
		/// Converts pixels to hundredths of an inch and rounds: 816 px becomes 850, which is 8.5
		/// in.
		/// </summary>
		static int ToUnits(float pixels) {
			return (int)Math.Round(pixels * UnitsPerInch / PixelsPerInch);
		}
		public static SizeF GetNormalSize(SizeF size) {
			return size.Width > size.Height ? Swap(size) : size;
		}
		static IEnumerable<PaperSize> PaperSizes() {
			var settings = new GanttPrinterSettings();
			// With no valid printer there are no paper sizes, so both FindPaperSize overloads
			// return null.
			return settings.IsValid ? settings.PaperSizes.Cast<PaperSize>() : Enumerable.Empty<PaperSize>();
		}
		public static PaperSize FindPaperSize(SizeF size) {
			int width = ToUnits(size.Width), height = ToUnits(size.Height);
			// One unit of slack on each side absorbs the rounding in ToUnits.
			return PaperSizes().FirstOrDefault(p => Math.Abs(p.Width - width) <= 1 && Math.Abs(p.Height - height) <= 1);
		}
		public static PaperSize FindPaperSize(PaperKind kind) {
			return PaperSizes().FirstOrDefault(p => p.Kind == kind);
		}
		public static PaperSize ToPaperSize(SizeF size) {
			return new PaperSize("Custom", ToUnits(size.Width), ToUnits(size.Height));
		}
		public static SizeF GetPaperSize(PaperSize paperSize) {
			// The result stays in hundredths of an inch; only its orientation is compared.
			return new SizeF(paperSize.Width, paperSize.Height);
		}
		public static Margins ConvertToDeviceIndependentPixel(MarginsF margins) {
			return new Margins(ToUnits(margins.Left), ToUnits(margins.Right), ToUnits(margins.Top), ToUnits(margins.Bottom));
		}
		public static bool IsSameOrientation(SizeF size1, SizeF size2) {
			return (size1.Width > size1.Height) == (size2.Width > size2.Height);
		}
		public static SizeF Swap(SizeF size) {
			return new SizeF(size.Height, size.Width);
		}
		public static MarginsF Scale(MarginsF margins, SizeF scale) {
			return new MarginsF(margins.Left * scale.Width, margins.Right * scale.Width, margins.Top * scale.Height, margins.Bottom * scale.Height);
		}
		public static SizeF Scale(SizeF size, SizeF scale) {
			return new SizeF(size.Width * scale.Width, size.Height * scale.Height);
		}
		public static MarginsF ToMarginsF(Margins margins) {
			return new MarginsF(margins.Left, margins.Right, margins.Top, margins.Bottom);
		}
		public static PageSettings CreatePageSettings(SizeF pageSize, MarginsF margins) {
			SizeF normalSize = GetNormalSize(pageSize);
			// A size that matches no paper becomes a custom paper in its portrait form.
			PaperSize paperSize = FindPaperSize(normalSize) ?? ToPaperSize(normalSize);
			return new PageSettings() {
				PaperSize = paperSize,
				Margins = ConvertToDeviceIndependentPixel(margins),
				Landscape = !IsSameOrientation(pageSize, GetPaperSize(paperSize))
			};
		}
		public static Rectangle ToDrawingRectangle(RectangleF rect) {
			return Rectangle.Round(rect);
		}
		public static SizeF InflateSize(SizeF size, MarginsF margins) {
			return new SizeF(size.Width + margins.Left + margins.Right, size.Height + margins.Top + margins.Bottom);
		}
	}
}
