// Stand-in for the appearance classes of the maker's suite (which cannot be had here).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils {
	public enum DefaultBoolean { True, False, Default }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum CollectionChangedAction { Add, Remove, Changed, Clear, EndBatchUpdate, RangeAdded, RangeRemoved }
	public interface IAppearanceOwner { }
	/// <summary>
	/// This class is empty here; the DevExpress options carry UseBackColor, UseFont and similar
	/// flags that decide which of an appearance's own values count.
	/// </summary>
	public class AppearanceOptions : BaseOptions { }
	public class TextOptions {
		public TextOptions() { }
		public TextOptions(HorzAlignment hAlignment, VertAlignment vAlignment, WordWrap wordWrap, Trimming trimming) {
			HAlignment = hAlignment;
			VAlignment = vAlignment;
			WordWrap = wordWrap;
			Trimming = trimming;
		}
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
		public WordWrap WordWrap { get; set; }
		public Trimming Trimming { get; set; }
		internal object Key { get { return Tuple.Create(HAlignment, VAlignment, WordWrap, Trimming); } }
		public void Assign(TextOptions options) {
			HAlignment = options.HAlignment;
			VAlignment = options.VAlignment;
			WordWrap = options.WordWrap;
			Trimming = options.Trimming;
		}
		public StringFormat GetStringFormat() {
			StringFormat sf = new StringFormat();
			sf.Alignment = (StringAlignment)Math.Max(0, (int)HAlignment - 1);
			sf.LineAlignment = VAlignment == VertAlignment.Default ? StringAlignment.Center : (StringAlignment)((int)VAlignment - 1);
			if(WordWrap != WordWrap.Wrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
			sf.Trimming = Trimming == Trimming.Default ? StringTrimming.EllipsisCharacter : (StringTrimming)((int)Trimming - 1);
			return sf;
		}
	}
	public class AppearanceDefault {
		public AppearanceDefault() : this(Color.Empty, Color.Empty) { }
		public AppearanceDefault(Color foreColor, Color backColor) : this(foreColor, backColor, Color.Empty) { }
		public AppearanceDefault(Color foreColor, Color backColor, Color borderColor) {
			ForeColor = foreColor;
			BackColor = backColor;
			BorderColor = borderColor;
		}
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
	}
	public class AppearanceDefaultInfo {
		public AppearanceDefaultInfo(string name, AppearanceDefault defaultAppearance) {
			Name = name;
			DefaultAppearance = defaultAppearance;
		}
		public string Name { get; }
		public AppearanceDefault DefaultAppearance { get; }
	}
	public class AppearanceObject : IDisposable, ICloneable {
		Color backColor, backColor2, foreColor, borderColor;
		Font font, deltaFont, deltaBase;
		int fontSizeDelta;
		FontStyle fontStyleDelta;
		Image image;
		LinearGradientMode gradientMode;
		AppearanceOptions options;
		TextOptions textOptions;
		public AppearanceObject() : this(null, null, string.Empty) { }
		public AppearanceObject(IAppearanceOwner owner, AppearanceObject parentAppearance, string name) : this(owner, parentAppearance, name, true) { }
		public AppearanceObject(IAppearanceOwner owner, AppearanceObject parentAppearance, string name, bool useReset) {
			ParentAppearance = parentAppearance;
			Name = name;
		}
		public AppearanceObject ParentAppearance { get; }
		public string Name { get; }
		public Color BackColor { get { return backColor; } set { Set(ref backColor, value, false); } }
		public Color BackColor2 { get { return backColor2; } set { Set(ref backColor2, value, false); } }
		public Color ForeColor { get { return foreColor; } set { Set(ref foreColor, value, false); } }
		public Color BorderColor { get { return borderColor; } set { Set(ref borderColor, value, false); } }
		public Font Font { get { return font; } set { Set(ref font, value, true); } }
		public int FontSizeDelta { get { return fontSizeDelta; } set { Set(ref fontSizeDelta, value, true); } }
		public FontStyle FontStyleDelta { get { return fontStyleDelta; } set { Set(ref fontStyleDelta, value, true); } }
		public virtual Image Image { get { return image; } set { Set(ref image, value, false); } }
		public virtual LinearGradientMode GradientMode { get { return gradientMode; } set { Set(ref gradientMode, value, false); } }
		void Set<T>(ref T field, T value, bool size) {
			if(Equals(field, value)) return;
			field = value;
			deltaFont = null;
			if(size) OnSizeChanged();
			else OnPaintChanged();
		}
		public TextOptions TextOptions { get { return textOptions ?? (textOptions = new TextOptions()); } }
		public AppearanceOptions Options { get { return options ?? (options = CreateOptions()); } }
		protected virtual AppearanceOptions CreateOptions() { return new AppearanceOptions(); }
		public virtual event EventHandler Changed;
		public virtual event EventHandler PaintChanged;
		public virtual event EventHandler SizeChanged;
		protected virtual void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
		protected virtual void OnPaintChanged() {
			PaintChanged?.Invoke(this, EventArgs.Empty);
			OnChanged();
		}
		protected virtual void OnSizeChanged() {
			SizeChanged?.Invoke(this, EventArgs.Empty);
			OnChanged();
		}
		/// <summary>
		/// The appearance's own value wins whenever it is not empty, since this stub has no Use
		/// flags; DevExpress picks between own and parent values by the Options flags.
		/// </summary>
		public Color GetBackColor() { return !backColor.IsEmpty || ParentAppearance == null ? backColor : ParentAppearance.GetBackColor(); }
		public Color GetBackColor2() { return !backColor2.IsEmpty || ParentAppearance == null ? backColor2 : ParentAppearance.GetBackColor2(); }
		public Color GetBorderColor() { return !borderColor.IsEmpty || ParentAppearance == null ? borderColor : ParentAppearance.GetBorderColor(); }
		public Color GetForeColor() {
			if(!foreColor.IsEmpty) return foreColor;
			return ParentAppearance != null ? ParentAppearance.GetForeColor() : SystemColors.ControlText;
		}
		public Font GetFont() {
			Font f = font ?? (ParentAppearance != null ? ParentAppearance.GetFont() : Control.DefaultFont);
			if(fontSizeDelta == 0 && fontStyleDelta == FontStyle.Regular) return f;
			if(deltaFont == null || deltaBase != f) {
				deltaBase = f;
				deltaFont = new Font(f.FontFamily, Math.Max(1f, f.Size + fontSizeDelta), f.Style | fontStyleDelta, f.Unit);
			}
			return deltaFont;
		}
		public StringFormat GetStringFormat() { return TextOptions.GetStringFormat(); }
		public Brush GetBackBrush(GraphicsCache cache) { return cache.GetSolidBrush(GetBackColor()); }
		public Brush GetForeBrush(GraphicsCache cache) { return cache.GetSolidBrush(GetForeColor()); }
		public Brush GetBorderBrush(GraphicsCache cache) { return cache.GetSolidBrush(GetBorderColor()); }
		public void FillRectangle(GraphicsCache cache, Rectangle bounds) {
			if(bounds.Width <= 0 || bounds.Height <= 0) return;
			Color color2 = GetBackColor2();
			if(color2.IsEmpty) {
				cache.FillRectangle(GetBackBrush(cache), bounds);
				return;
			}
			using(Brush brush = new LinearGradientBrush(bounds, GetBackColor(), color2, GradientMode))
				cache.FillRectangle(brush, bounds);
		}
		public void DrawString(GraphicsCache cache, string text, Rectangle bounds) {
			using(StringFormat sf = GetStringFormat())
				cache.DrawString(text, GetFont(), GetForeBrush(cache), bounds, sf);
		}
		public virtual void Assign(AppearanceObject obj) {
			backColor = obj.backColor;
			backColor2 = obj.backColor2;
			foreColor = obj.foreColor;
			borderColor = obj.borderColor;
			font = obj.font;
			fontSizeDelta = obj.fontSizeDelta;
			fontStyleDelta = obj.fontStyleDelta;
			deltaFont = null;
			image = obj.Image;
			gradientMode = obj.GradientMode;
			TextOptions.Assign(obj.TextOptions);
			OnSizeChanged();
		}
		public virtual bool IsEqual(AppearanceObject obj) {
			return obj != null && backColor == obj.backColor && backColor2 == obj.backColor2 && foreColor == obj.foreColor && borderColor == obj.borderColor &&
				Equals(font, obj.font) && fontSizeDelta == obj.fontSizeDelta && fontStyleDelta == obj.fontStyleDelta && Image == obj.Image &&
				GradientMode == obj.GradientMode && Equals(TextOptions.Key, obj.TextOptions.Key);
		}
		public virtual void Reset() {
			ResetCore();
			OnSizeChanged();
		}
		protected internal void ResetCore() {
			backColor = backColor2 = foreColor = borderColor = Color.Empty;
			font = deltaFont = null;
			fontSizeDelta = 0;
			fontStyleDelta = FontStyle.Regular;
			image = null;
			gradientMode = LinearGradientMode.Horizontal;
			textOptions = null;
		}
		public virtual object Clone() {
			AppearanceObject res = new AppearanceObject(null, ParentAppearance, Name);
			res.Assign(this);
			return res;
		}
		public void Dispose() {
			deltaFont?.Dispose();
			deltaFont = null;
		}
	}
	public static class AppearanceHelper {
		/// <summary>
		/// Each colour is taken from the first non-empty value in array order, then from the
		/// default; font and text options come from the first appearance that sets them. DevExpress
		/// combines by each appearance's Options Use flags instead.
		/// </summary>
		public static void Combine(AppearanceObject destination, AppearanceObject[] appearances, AppearanceDefault defaultAppearance = null, bool reset = true) {
			if(reset) destination.ResetCore();
			AppearanceDefault def = defaultAppearance ?? new AppearanceDefault();
			destination.BackColor = Pick(appearances, a => a.BackColor, def.BackColor);
			destination.BackColor2 = Pick(appearances, a => a.BackColor2, Color.Empty);
			destination.ForeColor = Pick(appearances, a => a.ForeColor, def.ForeColor);
			destination.BorderColor = Pick(appearances, a => a.BorderColor, def.BorderColor);
			foreach(AppearanceObject a in appearances) {
				if(a == null) continue;
				if(destination.Font == null && a.Font != null) {
					destination.Font = a.Font;
					destination.FontSizeDelta = a.FontSizeDelta;
					destination.FontStyleDelta = a.FontStyleDelta;
				}
				if(Equals(destination.TextOptions.Key, new TextOptions().Key)) destination.TextOptions.Assign(a.TextOptions);
			}
		}
		static Color Pick(AppearanceObject[] appearances, Func<AppearanceObject, Color> get, Color defaultColor) {
			foreach(AppearanceObject a in appearances)
				if(a != null && !get(a).IsEmpty) return get(a);
			return defaultColor;
		}
	}
}
