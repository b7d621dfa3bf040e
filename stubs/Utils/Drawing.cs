// Stand-in for the drawing layer of the maker's suite (which cannot be had here): GraphicsCache over System.Drawing and the object painters.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Paint;

namespace DevExpress.Utils.Drawing {
	[Flags]
	public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8, Empty = 16 }
	public class GraphicsCache : IDisposable {
		[ThreadStatic]
		static Dictionary<Color, SolidBrush> brushes;
		[ThreadStatic]
		static Dictionary<Tuple<Color, int>, Pen> pens;
		XPaint paint;
		public GraphicsCache(Graphics graphics) {
			Graphics = graphics;
			ClipInfo = new GraphicsClip(graphics);
		}
		public GraphicsCache(PaintEventArgs e) : this(e.Graphics) {
			ClipInfo.MaximumBounds = e.ClipRectangle;
		}
		public Graphics Graphics { get; }
		public GraphicsClip ClipInfo { get; }
		public XPaint Paint { get { return paint ?? (paint = new XPaint()); } set { paint = value; } }
		public string ActiveSkinName { get; set; }
		/// <summary>
		/// Fixed at false in this stub, so every caller takes the GDI+ path; the suite's cache
		/// reports true when it paints through DirectX.
		/// </summary>
		public bool UseDirectXPaint { get { return false; } }
		public SmoothingMode SmoothingMode { get { return Graphics.SmoothingMode; } set { Graphics.SmoothingMode = value; } }
		public Matrix TransformMatrix { get { return Graphics.Transform; } }
		public void SetTransformMatrix(Matrix matrix) { Graphics.Transform = matrix; }
		public void TranslateTransform(float dx, float dy) { Graphics.TranslateTransform(dx, dy); }
		public Brush GetSolidBrush(Color color) {
			SolidBrush brush;
			if(brushes == null) brushes = new Dictionary<Color, SolidBrush>();
			if(!brushes.TryGetValue(color, out brush)) brushes[color] = brush = new SolidBrush(color);
			return brush;
		}
		public Pen GetPen(Color color, int width = 1) {
			Pen pen;
			var key = Tuple.Create(color, width);
			if(pens == null) pens = new Dictionary<Tuple<Color, int>, Pen>();
			if(!pens.TryGetValue(key, out pen)) pens[key] = pen = new Pen(color, width);
			return pen;
		}
		public void FillRectangle(Brush brush, Rectangle r) { FillRectangle(brush, (RectangleF)r); }
		public void FillRectangle(Brush brush, RectangleF r) {
			if(r.Width > 0 && r.Height > 0) Graphics.FillRectangle(brush, r);
		}
		public void FillRectangle(Color color, Rectangle r) { FillRectangle(GetSolidBrush(color), r); }
		public void DrawRectangle(Color color, Rectangle r) { Graphics.DrawRectangle(GetPen(color), r.X, r.Y, r.Width - 1, r.Height - 1); }
		public void DrawLine(Pen pen, PointF p1, PointF p2) { Graphics.DrawLine(pen, p1, p2); }
		public void DrawLine(Point p1, Point p2, Color color, int width) { Graphics.DrawLine(GetPen(color, width), p1, p2); }
		public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format) {
			if(!string.IsNullOrEmpty(text) && bounds.Width > 0 && bounds.Height > 0) Graphics.DrawString(text, font, brush, bounds, format);
		}
		/// <summary>
		/// Does nothing here, so brushes and pens stay in the per-thread dictionaries for the
		/// thread's lifetime, whereas disposing the suite's cache releases its cached drawing
		/// resources.
		/// </summary>
		public void Dispose() { }
	}
	public class GraphicsClipState {
		internal GraphicsClipState(Region clip) { Clip = clip; }
		internal Region Clip { get; }
	}
	public class GraphicsClip {
		readonly Graphics graphics;
		internal GraphicsClip(Graphics graphics) {
			this.graphics = graphics;
			if(graphics != null) MaximumBounds = Rectangle.Round(graphics.VisibleClipBounds);
		}
		public Rectangle MaximumBounds { get; set; }
		public GraphicsClipState SaveAndSetClip(Rectangle r) {
			GraphicsClipState state = new GraphicsClipState(graphics.Clip);
			graphics.SetClip(MaximumBounds.IsEmpty ? r : Rectangle.Intersect(r, MaximumBounds));
			return state;
		}
		public void RestoreClipRelease(GraphicsClipState state) {
			graphics.Clip = state.Clip;
			state.Clip.Dispose();
		}
	}
	public class GraphicsInfo {
		int lockCount;
		Bitmap measureBitmap;
		public GraphicsCache Cache { get; private set; }
		public void AddGraphics(Graphics g, ScaleHelper scaleHelper = null) {
			if(lockCount++ > 0) return;
			if(g == null) {
				measureBitmap = new Bitmap(1, 1);
				g = Graphics.FromImage(measureBitmap);
			}
			Cache = new GraphicsCache(g);
			if(measureBitmap != null) Cache.ClipInfo.MaximumBounds = Rectangle.FromLTRB(-0x1000000, -0x1000000, 0x1000000, 0x1000000);
		}
		public void ReleaseGraphics() {
			if(--lockCount > 0) return;
			Cache.Dispose();
			if(measureBitmap != null) {
				Cache.Graphics.Dispose();
				measureBitmap.Dispose();
				measureBitmap = null;
			}
			Cache = null;
		}
	}
	public class ObjectInfoArgs {
		public GraphicsCache Cache { get; set; }
		public Graphics Graphics { get { return Cache?.Graphics; } }
		public Rectangle Bounds { get; set; }
		public ObjectState State { get; set; }
	}
	public class IndicatorInfo : ObjectInfoArgs { }
	public abstract class ObjectPainter {
		public abstract void DrawObject(ObjectInfoArgs e);
		public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
		public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return Rectangle.Empty; }
		public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			Call(cache, e, () => { painter.DrawObject(e); return 0; });
		}
		public static Rectangle GetObjectClientRectangle(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			return Call(cache, e, () => painter.GetObjectClientRectangle(e));
		}
		public static Rectangle CalcObjectMinBounds(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			return Call(cache, e, () => painter.CalcObjectMinBounds(e));
		}
		static T Call<T>(GraphicsCache cache, ObjectInfoArgs e, Func<T> call) {
			GraphicsCache old = e.Cache;
			e.Cache = cache;
			try {
				return call();
			}
			finally {
				e.Cache = old;
			}
		}
	}
	public class PerMonitorDpiContext : IDisposable {
		public PerMonitorDpiContext(float scale) { }
		public void Dispose() { }
	}
	public class SafeForcedXPaintDpiChange : IDisposable {
		SafeForcedXPaintDpiChange() { }
		public static SafeForcedXPaintDpiChange Create(GraphicsCache cache) { return new SafeForcedXPaintDpiChange(); }
		public void Dispose() { }
	}
	public class RotateObjectPaintHelper {
		public static readonly RotateObjectPaintHelper Instance = new RotateObjectPaintHelper();
		readonly Dictionary<Tuple<SkinElement, RotateFlipType>, SkinElement> rotated = new Dictionary<Tuple<SkinElement, RotateFlipType>, SkinElement>();
		public SkinElement GetRotatedElement(SkinElement element, RotateFlipType flipType) {
			if(element == null || flipType == RotateFlipType.RotateNoneFlipNone) return element;
			var key = Tuple.Create(element, flipType);
			SkinElement result;
			if(!rotated.TryGetValue(key, out result)) rotated[key] = result = element.Rotate(flipType);
			return result;
		}
	}
	/// <summary>
	/// The cache argument is ignored and nothing is rendered through this wrapper, while the
	/// suite's wrapper lets SVG images draw onto the cache's graphics.
	/// </summary>
	public class GraphicsCacheSvgWrapper : IDisposable {
		public GraphicsCacheSvgWrapper(GraphicsCache cache) { }
		public void Dispose() { }
	}
	public class DXLayeredWindowEx : IDisposable {
		public Rectangle Bounds { get; set; }
		public Point Location { get { return Bounds.Location; } set { Bounds = new Rectangle(value, Bounds.Size); } }
		public Size Size { get { return Bounds.Size; } set { Bounds = new Rectangle(Bounds.Location, value); } }
		/// <summary>
		/// No native window is ever created here, so Handle stays zero and Update only renders into
		/// Image; the suite's class shows its image in an on-screen layered window.
		/// </summary>
		public IntPtr Handle { get { return IntPtr.Zero; } }
		public Bitmap Image { get; private set; }
		protected virtual bool AllowSafeSize { get { return false; } }
		protected virtual void DrawCore(GraphicsCache cache) { }
		public void Update() {
			Size size = AllowSafeSize ? new Size(Math.Max(1, Size.Width), Math.Max(1, Size.Height)) : Size;
			Image?.Dispose();
			Image = null;
			if(size.Width <= 0 || size.Height <= 0) return;
			Image = new Bitmap(size.Width, size.Height);
			using(Graphics g = Graphics.FromImage(Image))
			using(GraphicsCache cache = new GraphicsCache(g))
				DrawCore(cache);
		}
		public virtual void Dispose() {
			Image?.Dispose();
			Image = null;
		}
	}
}
namespace DevExpress.Utils.Drawing.Helpers {
	public static class NativeMethods {
		/// <summary>
		/// Sets no region and returns 0, the Win32 failure value, whereas the Win32 SetWindowRgn
		/// call applies the region to the window and returns nonzero on success.
		/// </summary>
		public static int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool redraw) { return 0; }
	}
}
namespace DevExpress.Utils.Paint {
	using DevExpress.Utils.Drawing;
	public class XPaint {
		public virtual void FillRectangle(GraphicsCache cache, AppearanceObject appearance, Rectangle r) { appearance.FillRectangle(cache, r); }
		public virtual void DrawLine(Graphics g, Pen pen, PointF p1, PointF p2) { g.DrawLine(pen, p1, p2); }
		internal void DrawImage(SkinElementInfo info, Image image) { DrawStretchImage(info, () => image, info.Bounds, new Rectangle(Point.Empty, image.Size)); }
		protected virtual void DrawStretchImage(SkinElementInfo info, Func<Image> getImage, Rectangle screenBounds, Rectangle imageBounds) {
			Image image = getImage();
			if(image != null) DrawImageWithColorMatrix(info.Graphics, image, screenBounds, imageBounds, info.ColorMatrix);
		}
		protected void DrawImageWithColorMatrix(Graphics g, Image image, Rectangle screenBounds, Rectangle imageBounds, ColorMatrix matrix) {
			using(ImageAttributes attributes = new ImageAttributes()) {
				if(matrix != null) attributes.SetColorMatrix(matrix);
				g.DrawImage(image, screenBounds, imageBounds.X, imageBounds.Y, imageBounds.Width, imageBounds.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
