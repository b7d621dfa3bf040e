// Stand-in for the skins of the maker's suite (which cannot be had here): one plain default skin whose elements are made on demand with colours from a small table.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins {
	public interface ISkinProviderEx {
		string SkinName { get; }
	}
	public class SkinProperties {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public object this[string name] {
			get { object value; return values.TryGetValue(name, out value) ? value : null; }
			set { values[name] = value; }
		}
		public Color GetColor(string name, Color defaultColor = default(Color)) { return this[name] as Color? ?? defaultColor; }
		public int GetInteger(string name, int defaultValue = 0) { return this[name] as int? ?? defaultValue; }
		public bool GetBoolean(string name, bool defaultValue = false) { return this[name] as bool? ?? defaultValue; }
	}
	public class SkinColors : SkinProperties { }
	public class SkinColor {
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Color GetBackColor() { return BackColor; }
		public Color GetForeColor() { return ForeColor; }
	}
	public class SkinBorder {
		public Color All { get; set; }
	}
	public class SkinPaddingEdges {
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width { get { return Left + Right; } }
		public int Height { get { return Top + Bottom; } }
	}
	public class SkinImage {
		public Image Image { get; set; }
		/// <summary>
		/// This is at most one, whereas DevExpress counts the frames laid out in the element's
		/// image.
		/// </summary>
		public int ImageCount { get { return Image == null ? 0 : 1; } }
		public List<SvgBitmap> SvgImages { get; } = new List<SvgBitmap>();
		public List<SvgPalette> SvgPalettes { get; } = new List<SvgPalette>();
		public bool HasSvgImage { get { return SvgImages.Count > 0; } }
		public void LoadSvgImages() { }
	}
	public class SkinElement {
		public SkinElement(string elementName) { ElementName = elementName; }
		public string ElementName { get; }
		public SkinColor Color { get; } = new SkinColor();
		public SkinBorder Border { get; } = new SkinBorder();
		public SkinPaddingEdges ContentMargins { get; } = new SkinPaddingEdges();
		public SkinProperties Properties { get; } = new SkinProperties();
		public SkinImage Image { get; } = new SkinImage();
		public Size MinSize { get; set; }
		public Font GetFont(Font defaultFont) { return defaultFont; }
		internal SkinElement Rotate(RotateFlipType flipType) {
			SkinElement result = new SkinElement(ElementName) { MinSize = MinSize };
			result.Color.BackColor = Color.BackColor;
			result.Color.ForeColor = Color.ForeColor;
			result.Border.All = Border.All;
			result.Properties["Shape"] = Properties["Shape"];
			result.Properties["Flip"] = flipType;
			return result;
		}
	}
	public class Skin {
		static readonly Color[] Neutral = { SystemColors.Control, SystemColors.ControlText, SystemColors.ControlDark };
		static readonly Color[] Baseline = { Color.FromArgb(0xBF, 0xBF, 0xBF), Color.Empty, Color.Empty };
		static readonly Dictionary<string, Color[]> ElementColors = new Dictionary<string, Color[]> {
			{ GridSkins.SkinHeader, Neutral },
			{ "TimescaleHeader", Neutral },
			{ GridSkins.SkinGridEmptyArea, new[] { SystemColors.Window, SystemColors.WindowText, Color.Empty } },
			{ GridSkins.SkinGridLine, new[] { Color.FromArgb(0xD4, 0xD4, 0xD4), Color.Empty, Color.Empty } },
			{ GridSkins.SkinBorder, new[] { Color.Empty, Color.Empty, SystemColors.ControlDark } },
			{ "Task", new[] { Color.FromArgb(0x5B, 0x9B, 0xD5), Color.White, Color.FromArgb(0x41, 0x71, 0x9C) } },
			{ "TaskProgress", new[] { Color.FromArgb(0x2E, 0x75, 0xB6), Color.White, Color.Empty } },
			{ "SummaryTask", new[] { Color.FromArgb(0x59, 0x59, 0x59), Color.White, Color.Empty } },
			{ "SummaryTaskProgress", new[] { Color.FromArgb(0x26, 0x26, 0x26), Color.White, Color.Empty } },
			{ "Milestone", new[] { Color.FromArgb(0x40, 0x40, 0x40), Color.White, Color.Empty } },
			{ "Baseline", Baseline },
			{ "SummaryTaskBaseline", Baseline },
			{ "MilestoneBaseline", Baseline },
			{ "TextLabel", new[] { Color.Empty, SystemColors.ControlText, Color.Empty } },
			{ "InteractionTooltip", new[] { SystemColors.Info, SystemColors.InfoText, SystemColors.ControlDark } },
			{ "DependencyEditingPoint", new[] { Color.White, Color.Empty, Color.FromArgb(0x41, 0x71, 0x9C) } },
			{ "ChartFocusedRow", new[] { Color.FromArgb(0x40, SystemColors.Highlight), Color.Empty, Color.Empty } },
			{ "DependencyArrow", new[] { Color.FromArgb(0x40, 0x40, 0x40), Color.Empty, Color.Empty } }
		};
		static readonly Dictionary<string, int[]> ElementMetrics = new Dictionary<string, int[]> {
			{ "InteractionTooltip", new[] { 10, 8, 10, 8, 240, 0 } },
			{ "TextLabel", new[] { 2, 0, 2, 0, 0, 0 } }
		};
		internal static readonly Skin Default = new Skin();
		readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();
		public Skin() { Colors["ChartHolidayBackgroundColor"] = Color.FromArgb(0xF0, 0xF0, 0xF0); }
		public SkinColors Colors { get; } = new SkinColors();
		public SkinProperties Properties { get; } = new SkinProperties();
		/// <summary>
		/// Any name, even one no skin defines, gets an element made on first use and cached,
		/// coloured from the table or the neutral default; a DevExpress skin gives null for an
		/// element it does not define.
		/// </summary>
		public SkinElement this[string name] {
			get {
				if(name == null) return null;
				SkinElement element;
				if(!elements.TryGetValue(name, out element)) elements[name] = element = CreateElement(name);
				return element;
			}
		}
		SkinElement CreateElement(string name) {
			SkinElement element = new SkinElement(name);
			Color[] colors;
			if(!ElementColors.TryGetValue(name, out colors)) colors = Neutral;
			element.Color.BackColor = colors[0];
			element.Color.ForeColor = colors[1];
			element.Border.All = colors[2];
			element.Properties["Shape"] = name.Contains("Milestone") ? "Diamond" : name == "DependencyArrow" ? "Arrow" : null;
			int[] m;
			if(ElementMetrics.TryGetValue(name, out m)) {
				element.ContentMargins.Left = m[0];
				element.ContentMargins.Top = m[1];
				element.ContentMargins.Right = m[2];
				element.ContentMargins.Bottom = m[3];
				element.MinSize = new Size(m[4], m[5]);
			}
			return element;
		}
	}
	public static class CommonSkins {
		public const string SkinSidePanelBorderColor = "SidePanelBorderColor";
		/// <summary>
		/// The provider is ignored and the one shared default skin is returned, whereas DevExpress
		/// returns the skin named by the provider's active skin.
		/// </summary>
		public static Skin GetSkin(ISkinProviderEx provider) { return Skin.Default; }
	}
	public static class GridSkins {
		public const string SkinBorder = "Border", SkinGridEmptyArea = "GridEmptyArea", SkinGridLine = "GridLine", SkinHeader = "Header";
		/// <summary>
		/// This returns the same shared skin as CommonSkins.GetSkin, whatever the provider.
		/// </summary>
		public static Skin GetSkin(ISkinProviderEx provider) { return Skin.Default; }
	}
	public static class DXSkinColorHelper {
		public static Color GetDXSkinColor(Color color, string skinName, string paletteName) { return color; }
	}
	public static class GraphicsOptimizerEx {
		[ThreadStatic]
		static Stack<GraphicsState> states;
		public static void Save(Graphics g) {
			(states ?? (states = new Stack<GraphicsState>())).Push(g.Save());
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
		}
		public static void Restore(Graphics g) { g.Restore(states.Pop()); }
	}
	public static class SkinElementCustomColorizer {
		[ThreadStatic]
		static Colorizer current;
		internal static Color? CurrentColor { get { return current?.Color; } }
		public static IDisposable CreateSkinElementColorizer(Color color, bool colorizeBorder) {
			return current = new Colorizer(color, colorizeBorder, current);
		}
		internal static bool ColorizeBorder { get { return current != null && current.ColorizeBorder; } }
		sealed class Colorizer : IDisposable {
			readonly Colorizer previous;
			public Colorizer(Color color, bool colorizeBorder, Colorizer previous) {
				Color = color;
				ColorizeBorder = colorizeBorder;
				this.previous = previous;
			}
			public Color Color { get; }
			public bool ColorizeBorder { get; }
			public void Dispose() { current = previous; }
		}
	}
	public class SkinElementInfo : ObjectInfoArgs {
		public SkinElementInfo(SkinElement element) : this(element, Rectangle.Empty) { }
		public SkinElementInfo(SkinElement element, Rectangle bounds) {
			Element = element;
			Bounds = bounds;
		}
		public SkinElement Element { get; set; }
		public int ImageIndex { get; set; } = -1;
		public ColorMatrix ColorMatrix { get; set; }
	}
	public class SkinElementPainter : ObjectPainter {
		public static readonly SkinElementPainter Default = new SkinElementPainter();
		/// <summary>
		/// Where DevExpress draws the element's skin image, stretched by its margins and picking
		/// the frame for ImageIndex and state, this stub fills and outlines a rectangle, diamond or
		/// arrow in flat colours that Shade darkens, lightens or fades by state; an element image,
		/// if set, is drawn whole and ImageIndex is ignored.
		/// </summary>
		public override void DrawObject(ObjectInfoArgs e) {
			SkinElementInfo info = (SkinElementInfo)e;
			SkinElement element = info.Element;
			Rectangle r = e.Bounds;
			if(element == null || r.Width <= 0 || r.Height <= 0) return;
			Image image = element.Image.Image;
			if(image != null) {
				e.Cache.Paint.DrawImage(info, image);
				return;
			}
			float opacity = info.ColorMatrix != null ? info.ColorMatrix.Matrix33 : 1f;
			Color back = SkinElementCustomColorizer.CurrentColor ?? element.Color.GetBackColor();
			Color border = SkinElementCustomColorizer.ColorizeBorder ? back : element.Border.All;
			PointF[] shape = GetShape(element, r);
			if(!back.IsEmpty) {
				if(shape != null) e.Graphics.FillPolygon(e.Cache.GetSolidBrush(Shade(back, e.State, opacity)), shape);
				else e.Cache.FillRectangle(Shade(back, e.State, opacity), r);
			}
			if(border.IsEmpty) return;
			if(shape != null) e.Graphics.DrawPolygon(e.Cache.GetPen(Shade(border, e.State, opacity)), shape);
			else e.Cache.DrawRectangle(Shade(border, e.State, opacity), r);
		}
		static PointF[] GetShape(SkinElement element, Rectangle r) {
			object shape = element.Properties["Shape"], flip = element.Properties["Flip"];
			PointF[] points = "Diamond".Equals(shape) ? new[] { new PointF(0, -1), new PointF(1, 0), new PointF(0, 1), new PointF(-1, 0) } :
				"Arrow".Equals(shape) ? new[] { new PointF(-1, -1), new PointF(1, 0), new PointF(-1, 1) } : null;
			if(points == null) return null;
			using(Matrix m = new Matrix()) {
				m.Translate(r.X + r.Width / 2f, r.Y + r.Height / 2f);
				m.Scale(r.Width / 2f, r.Height / 2f);
				if(flip != null) {
					int f = (int)flip;
					if(f >= 4) m.Scale(-1, 1);
					m.Rotate(f % 4 * 90);
				}
				m.TransformPoints(points);
			}
			return points;
		}
		public void DrawSkinImage(SkinElementInfo info) { DrawObject(info); }
		public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) {
			SkinElement element = ((SkinElementInfo)e).Element;
			if(element == null) return e.Bounds;
			SkinPaddingEdges m = element.ContentMargins;
			return Rectangle.FromLTRB(e.Bounds.Left + m.Left, e.Bounds.Top + m.Top, e.Bounds.Right - m.Right, e.Bounds.Bottom - m.Bottom);
		}
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			SkinElement element = ((SkinElementInfo)e).Element;
			if(element == null) return Rectangle.Empty;
			return new Rectangle(0, 0, Math.Max(element.MinSize.Width, element.ContentMargins.Width), Math.Max(element.MinSize.Height, element.ContentMargins.Height));
		}
		static Color Shade(Color c, ObjectState state, float opacity) {
			float k = (state & (ObjectState.Pressed | ObjectState.Selected)) != 0 ? 0.8f : 1f;
			int alpha = (int)(c.A * Math.Max(0f, Math.Min(1f, opacity)) * ((state & ObjectState.Disabled) != 0 ? 0.5f : 1f));
			int white = (state & ObjectState.Hot) != 0 ? 64 : 0;
			Func<int, int> f = v => Math.Min(255, (int)(v * k) * (255 - white) / 255 + white);
			return Color.FromArgb(alpha, f(c.R), f(c.G), f(c.B));
		}
	}
}
