// Stand-in for the text measuring and painting of the maker's suite (which cannot be had here).
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Text {
	public class StringCalculateArgs {
		public StringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, TextOptions options, string text, Rectangle bounds) {
			Cache = cache;
			Appearance = appearance;
			TextOptions = options;
			Text = text;
			Bounds = bounds;
		}
		public GraphicsCache Cache { get; }
		public AppearanceObject Appearance { get; }
		public TextOptions TextOptions { get; }
		public string Text { get; }
		public Rectangle Bounds { get; }
		public bool AllowSimpleString { get; set; } = true;
	}
	public class StringBlock {
		public int FontBaseLine { get; internal set; }
		public int FontInternalLeading { get; internal set; }
	}
	public class StringInfo {
		public Rectangle Bounds { get; internal set; }
		public List<StringBlock> Blocks { get; } = new List<StringBlock>();
		public List<Rectangle> LinesBounds { get; } = new List<Rectangle>();
	}
	public class StringPainter {
		public static readonly StringPainter Default = new StringPainter();
		/// <summary>
		/// AllowSimpleString is never read here, and all text is measured once with GDI+ and gets
		/// one block, unlike the suite's painter, which lays out formatted text in blocks; the line
		/// count is measured height over line height, so 47 px over 16 px rounds to 3.
		/// </summary>
		public StringInfo Calculate(StringCalculateArgs args) {
			StringInfo info = new StringInfo { Bounds = new Rectangle(args.Bounds.Location, Size.Empty) };
			if(string.IsNullOrEmpty(args.Text)) return info;
			Graphics g = args.Cache.Graphics;
			Font font = args.Appearance.GetFont();
			int width = args.Bounds.Width > 0 ? args.Bounds.Width : int.MaxValue;
			using(StringFormat sf = args.TextOptions.GetStringFormat()) {
				SizeF size = g.MeasureString(args.Text, font, width, sf);
				float lineHeight = font.GetHeight(g);
				int lines = Math.Max(1, (int)Math.Round(size.Height / lineHeight));
				info.Bounds = new Rectangle(args.Bounds.X, args.Bounds.Y, (int)Math.Ceiling(Math.Min(size.Width, width)), (int)Math.Ceiling(size.Height));
				for(int i = 0; i < lines; i++)
					info.LinesBounds.Add(new Rectangle(info.Bounds.X, info.Bounds.Y + (int)(i * lineHeight), info.Bounds.Width, (int)Math.Ceiling(lineHeight)));
			}
			FontFamily family = font.FontFamily;
			float em = family.GetEmHeight(font.Style), ascent = family.GetCellAscent(font.Style);
			float pixels = font.SizeInPoints * g.DpiY / 72f / em;
			info.Blocks.Add(new StringBlock {
				FontBaseLine = (int)Math.Round(ascent * pixels),
				FontInternalLeading = (int)Math.Round((ascent + family.GetCellDescent(font.Style) - em) * pixels)
			});
			return info;
		}
		public void DrawString(GraphicsCache cache, AppearanceObject appearance, string text, Rectangle bounds, TextOptions options) {
			using(StringFormat sf = options.GetStringFormat())
				cache.DrawString(text, appearance.GetFont(), appearance.GetForeBrush(cache), bounds, sf);
		}
	}
}
