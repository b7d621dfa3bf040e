// Stand-in for the tree list's painter and element painters (the maker's suite, which cannot be had here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList.Painter {
	public class PaintLink {
		public PaintLink(UserLookAndFeel lookAndFeel) { LookAndFeel = lookAndFeel; }
		public UserLookAndFeel LookAndFeel { get; }
	}
	public class ExpandAnimator { }
	public class ElementPainters {
		public ElementPainters(PaintLink paintLink) { PaintLink = paintLink; }
		protected PaintLink PaintLink { get; }
		protected UserLookAndFeel LookAndFeel { get { return PaintLink.LookAndFeel; } }
		public AppearanceDefaultInfo[] GetAppearanceDefault() { return GetAppearanceDefaultCore().ToArray(); }
		/// <summary>
		/// Defaults are given for only these six appearances. DevExpress's tree list also defines
		/// many others, such as EvenRow, OddRow, SelectedRow, Preview and FooterPanel.
		/// </summary>
		protected virtual List<AppearanceDefaultInfo> GetAppearanceDefaultCore() {
			return new List<AppearanceDefaultInfo> {
				new AppearanceDefaultInfo("Empty", new AppearanceDefault(SystemColors.WindowText, SystemColors.Window)),
				new AppearanceDefaultInfo("Row", new AppearanceDefault(SystemColors.WindowText, SystemColors.Window)),
				new AppearanceDefaultInfo("FocusedRow", new AppearanceDefault(SystemColors.HighlightText, SystemColors.Highlight)),
				new AppearanceDefaultInfo("HeaderPanel", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control)),
				new AppearanceDefaultInfo("HorzLine", new AppearanceDefault(SystemColors.ControlDark, SystemColors.ControlDark)),
				new AppearanceDefaultInfo("VertLine", new AppearanceDefault(SystemColors.ControlDark, SystemColors.ControlDark))
			};
		}
		protected AppearanceDefault UpdateSystemColors(AppearanceDefault info) { return info; }
	}
	public class SkinElementPainters : ElementPainters {
		public SkinElementPainters(PaintLink paintLink) : base(paintLink) { }
		protected Skin Skin { get { return GridSkins.GetSkin(LookAndFeel); } }
		protected override List<AppearanceDefaultInfo> GetAppearanceDefaultCore() {
			List<AppearanceDefaultInfo> res = base.GetAppearanceDefaultCore();
			res[0] = new AppearanceDefaultInfo("Empty", UpdateAppearanceCore(res[0].DefaultAppearance, Skin[GridSkins.SkinGridEmptyArea]));
			res[3] = new AppearanceDefaultInfo("HeaderPanel", UpdateAppearanceCore(res[3].DefaultAppearance, Skin[GridSkins.SkinHeader]));
			return res;
		}
		protected AppearanceDefault UpdateAppearanceCore(AppearanceDefault info, SkinElement element) {
			if(element == null)
				return info;
			Color fore = element.Color.GetForeColor(), back = element.Color.GetBackColor();
			return new AppearanceDefault(fore.IsEmpty ? info.ForeColor : fore, back.IsEmpty ? info.BackColor : back);
		}
	}
	public class TreeListPainter : IDisposable {
		ExpandAnimator expandAnimator;
		public ElementPainters ElementPainters { get; private set; }
		protected GraphicsCache Cache { get; private set; }
		protected TreeListViewInfo ViewInfo { get; private set; }
		protected ExpandAnimator ExpandAnimator { get { return expandAnimator ?? (expandAnimator = CreateExpandAnimator()); } }
		protected virtual ExpandAnimator CreateExpandAnimator() { return new ExpandAnimator(); }
		public void CreatePaintLink(TreeList treeList) { ElementPainters = CreateElementPainters(new PaintLink(treeList.ElementsLookAndFeel)); }
		protected virtual ElementPainters CreateElementPainters(PaintLink paintLink) {
			return paintLink.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin ? new SkinElementPainters(paintLink) : new ElementPainters(paintLink);
		}
		public void DoDraw(TreeListViewInfo viewInfo, GraphicsCache cache) {
			ViewInfo = viewInfo;
			Cache = cache;
			try {
				DoDrawCore(viewInfo, cache);
			}
			finally {
				Cache = null;
			}
		}
		protected virtual void DoDrawCore(TreeListViewInfo viewInfo, GraphicsCache cache) {
			cache.FillRectangle(viewInfo.PaintAppearance.Empty.GetBackColor(), viewInfo.ClientRect);
			DrawColumns();
			foreach(RowInfo ri in viewInfo.RowsInfo)
				DrawRow(ri);
		}
		protected virtual void DrawColumns() {
			foreach(ColumnInfo ci in ViewInfo.ColumnsInfo)
				DrawColumn(Cache, ci);
		}
		protected void DrawColumn(GraphicsCache cache, ColumnInfo ci) {
			AppearanceObject app = ViewInfo.PaintAppearance.HeaderPanel;
			Rectangle r = ci.Bounds;
			cache.FillRectangle(app.GetBackColor(), r);
			Color line = ViewInfo.PaintAppearance.VertLine.GetBackColor();
			cache.DrawLine(new Point(r.Right - 1, r.Y), new Point(r.Right - 1, r.Bottom - 1), line, 1);
			cache.DrawLine(new Point(r.X, r.Bottom - 1), new Point(r.Right - 1, r.Bottom - 1), line, 1);
			if(ci.Text != null)
				app.DrawString(cache, ci.Text, Rectangle.Inflate(r, -ViewInfo.ScaleIntegerInternal(3), 0));
		}
		void DrawRow(RowInfo ri) {
			Cache.FillRectangle(ri.Appearance.GetBackColor(), ri.Bounds);
			Color line = ViewInfo.PaintAppearance.VertLine.GetBackColor();
			foreach(CellInfo cell in ri.Cells) {
				ri.Appearance.DrawString(Cache, cell.Text, Rectangle.Inflate(cell.Bounds, -ViewInfo.ScaleIntegerInternal(3), 0));
				Cache.DrawLine(new Point(cell.Bounds.Right - 1, ri.Bounds.Y), new Point(cell.Bounds.Right - 1, ri.Bounds.Bottom - 1), line, 1);
			}
			if(!ri.HorzLineBounds.IsEmpty)
				Cache.FillRectangle(ViewInfo.PaintAppearance.HorzLine.GetBackColor(), ri.HorzLineBounds);
			Rectangle b = ri.ButtonBounds;
			if(!b.IsEmpty) {
				Color fore = ri.Appearance.GetForeColor();
				Cache.DrawRectangle(fore, b);
				int cy = b.Y + b.Height / 2, cx = b.X + b.Width / 2;
				Cache.DrawLine(new Point(b.X + 2, cy), new Point(b.Right - 3, cy), fore, 1);
				if(!ri.Node.Expanded)
					Cache.DrawLine(new Point(cx, b.Y + 2), new Point(cx, b.Bottom - 3), fore, 1);
			}
			if((ri.RowState & TreeNodeCellState.TreeFocused) != 0)
				DrawRowFocus(ri);
		}
		protected virtual void DrawRowFocus(RowInfo ri) { ControlPaint.DrawFocusRectangle(Cache.Graphics, ri.Bounds); }
		/// <summary>
		/// This is empty in this stub, so no row indicator is painted. DevExpress draws the
		/// indicator cells, including the mark for the focused row.
		/// </summary>
		protected virtual void DrawIndicator(GraphicsCache cache, IndicatorInfo indicator, TreeListNode node, bool topMost, bool isNode) { }
		protected virtual void DrawCellFocus(CustomDrawNodeCellEventArgs e) { }
		public virtual void Dispose() {
			expandAnimator = null;
			ElementPainters = null;
		}
	}
}
