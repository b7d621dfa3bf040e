/*
 * Draws a layered window as a half-transparent fill (alpha 128 of 255) in the owner's splitter
 * border color, then sets the window region to its own size. Nothing is drawn while it has no area
 * or the owner or its parent is missing.
 */
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.Internal;

namespace DevExpress.XtraGantt.Handler {
	public class GanttSplitterOverlay : DXLayeredWindowEx {
		readonly GanttControl Owner;
		public GanttSplitterOverlay(GanttControl owner) {
			Owner = owner;
		}
		protected override bool AllowSafeSize {
			get { return true; }
		}
		protected override void DrawCore(GraphicsCache cache) {
			if(Bounds.Width < 1 || Bounds.Height < 1 || Owner == null || Owner.Parent == null)
				return;
			Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
			using(Brush brush = GetSplitterBrush(128))
				cache.FillRectangle(brush, rect);
			using(Region rgn = new Region(rect)) {
				NativeMethods.SetWindowRgn(Handle, rgn.GetHrgn(cache.Graphics), false);
			}
		}
		private Brush GetSplitterBrush(int alpha = 255) {
			return new SolidBrush(Color.FromArgb(alpha, Owner.ViewInfo.PaintAppearance.Splitter.BorderColor));
		}
	}
}
