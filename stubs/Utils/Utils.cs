// Stand-in for small helpers of the maker's suite (which cannot be had here): tooltips, wheel and touch input, resources, bitmaps, list helpers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils {
	/// <summary>
	/// Empty in this stub; the suite's super tooltip holds title and content items.
	/// </summary>
	public class SuperToolTip { }
	public class ToolTipControlInfo {
		public ToolTipControlInfo(object obj, string text) {
			Object = obj;
			Text = text;
		}
		public object Object { get; set; }
		public string Text { get; set; }
		public DefaultBoolean ForcedShow { get; set; }
		public SuperToolTip SuperTip { get; set; }
	}
	public interface IMouseWheelScrollClient {
		void OnMouseWheel(MouseWheelScrollClientArgs e);
		bool PixelModeHorz { get; }
		bool PixelModeVert { get; }
	}
	public class MouseWheelScrollClientArgs : EventArgs {
		public MouseWheelScrollClientArgs(MouseEventArgs e, bool horizontal = false) {
			Delta = e.Delta;
			X = e.X;
			Y = e.Y;
			Horizontal = horizontal;
			Distance = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
		}
		public int Delta { get; }
		public int X { get; }
		public int Y { get; }
		public bool Horizontal { get; }
		public int Distance { get; set; }
		public bool InPixels { get; set; }
	}
	public class DXSkinColorConverter : ColorConverter { }
	public static class ResourceImageHelper {
		public static Cursor CreateCursorFromResources(string name, Assembly assembly) {
			using(Stream stream = assembly.GetManifestResourceStream(name))
				return stream == null ? null : new Cursor(stream);
		}
	}
	public static class ElementBitmapPainter {
		public static Bitmap Draw(Action<GraphicsCache> draw, Size size, Point offset) {
			Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using(Graphics g = Graphics.FromImage(bitmap)) {
				g.TranslateTransform(-offset.X, -offset.Y);
				using(GraphicsCache cache = new GraphicsCache(g))
					draw(cache);
			}
			return bitmap;
		}
	}
}
namespace DevExpress.Utils.Extensions {
	public static class ListExtensions {
		public static int Remove<T>(this IList<T> list, Func<T, bool> match) {
			int count = 0;
			for(int i = list.Count - 1; i >= 0; i--)
				if(match(list[i])) {
					list.RemoveAt(i);
					count++;
				}
			return count;
		}
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action) {
			foreach(T item in items) action(item);
		}
	}
}
namespace DevExpress.Utils.DirectXPaint {
	public class DirectXProvider {
		/// <summary>
		/// Never assigned, so always false here, while the suite's provider reports whether DirectX
		/// painting is on.
		/// </summary>
		public bool Enabled { get; }
	}
}
namespace DevExpress.Utils.Gesture {
	public enum GID { BEGIN = 1, END = 2, ZOOM = 3, PAN = 4, ROTATE = 5, TWOFINGERTAP = 6, PRESSANDTAP = 7 }
	public class GestureArgs {
		public GID GID { get; set; }
	}
	public class GestureAllowArgs {
		public static readonly GestureAllowArgs Pan = new GestureAllowArgs { GID = GID.PAN, AllowID = 1 };
		public static readonly GestureAllowArgs PressAndTap = new GestureAllowArgs { GID = GID.PRESSANDTAP, AllowID = 1 };
		public static readonly GestureAllowArgs[] None = new GestureAllowArgs[0];
		public GID GID { get; set; }
		public int AllowID { get; set; }
	}
}
