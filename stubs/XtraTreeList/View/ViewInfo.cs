// Stand-in for the tree list's view info (the maker's suite, which cannot be had here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Painter;

namespace DevExpress.XtraTreeList.ViewInfo {
	[Flags]
	public enum TreeNodeCellState { Odd = 1, Even = 2, Focused = 4, TreeFocused = 8 }
	public class ColumnInfo {
		public TreeListColumn Column;
		public Rectangle Bounds;
		public string Text;
	}
	public class CellInfo : ColumnInfo { }
	public class ScrollColumnInfo : ColumnInfo { }
	public class RowInfoBase {
		public int Level { get; set; }
	}
	public class RowInfo : RowInfoBase {
		public RowInfo(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; }
		public Rectangle Bounds { get; set; }
		public int VisibleIndex { get; set; }
		public TreeNodeCellState RowState { get; set; }
		public AppearanceObject Appearance { get; set; }
		public Rectangle ButtonBounds { get; set; }
		public Rectangle HorzLineBounds { get; set; }
		public List<CellInfo> Cells { get; } = new List<CellInfo>();
	}
	public class RowsInfo : List<RowInfo> { }
	public class TreeListRowsInfo : RowsInfo {
		public bool RecreateRows { get; set; }
	}
	public class TreeListViewInfo {
		TreeListAppearanceCollection paintAppearance;
		public TreeListViewInfo(TreeList treeList) { TreeList = treeList; }
		public TreeList TreeList { get; }
		public GraphicsInfo GInfo { get; } = new GraphicsInfo();
		public TreeListRowsInfo RowsInfo { get; } = new TreeListRowsInfo();
		public List<ColumnInfo> ColumnsInfo { get; } = new List<ColumnInfo>();
		public ScrollColumnInfo ScrollColumnInfo { get; protected set; }
		public Rectangle Bounds { get; protected set; }
		public Rectangle ClientRect { get; protected set; }
		public Rectangle ColumnPanelRect { get; protected set; }
		public Rectangle RowsRect { get; protected set; }
		public int RowHeight { get; protected set; }
		public int PageRowCount { get { return RowHeight > 0 ? RowsRect.Height / RowHeight : 0; } }
		public int LevelIndent { get { return ScaleIntegerInternal(18); } }
		internal bool IsReady { get; set; }
		public bool IsRightToLeft { get { return TreeList.IsRightToLeft; } }
		public ElementPainters ElementPainters { get { return TreeList.Painter.ElementPainters; } }
		public TreeListAppearanceCollection PaintAppearance { get { return paintAppearance ?? (paintAppearance = CreatePaintAppearance()); } }
		protected virtual TreeListAppearanceCollection CreatePaintAppearance() { return new TreeListAppearanceCollection(TreeList); }
		protected virtual void CombinePaintAppearance() { PaintAppearance.Combine(TreeList.Appearance, ElementPainters.GetAppearanceDefault()); }
		protected virtual bool PaintAnimatedItems { get; set; } = true;
		public bool PaintAnimatedItemsInternal { get { return PaintAnimatedItems; } set { PaintAnimatedItems = value; } }
		protected virtual int RootLevel { get { return 1; } }
		protected int RowLineCount { get { return 1; } }
		public int ScaleIntegerInternal(int value) { return TreeList.ScaleDPI.ScaleVertical(value); }
		public void CalcViewInfo() {
			GInfo.AddGraphics(null, TreeList.ScaleDPI);
			try {
				CalcViewInfoCore(GInfo.Cache);
			}
			finally {
				GInfo.ReleaseGraphics();
			}
			IsReady = true;
		}
		protected virtual Rectangle CalcWindowRect(Rectangle clientRect) { return clientRect; }
		protected virtual int CalcColumnPanelHeight(GraphicsCache cache) { return PaintAppearance.HeaderPanel.GetFont().Height + ScaleIntegerInternal(8); }
		protected virtual void CalcViewInfoCore(GraphicsCache cache) {
			CombinePaintAppearance();
			Scrolling.ScrollInfo si = TreeList.ScrollInfo;
			Bounds = CalcWindowRect(TreeList.ClientRectangle);
			Rectangle r = Bounds;
			r.Width = Math.Min(r.Width, TreeList.TreeClientWidth);
			if(IsRightToLeft)
				r.X = Bounds.Right - r.Width;
			if(si.HScrollVisible)
				r.Height -= si.HScrollHeight;
			ClientRect = r;
			RowHeight = PaintAppearance.Row.GetFont().Height + ScaleIntegerInternal(6);
			ColumnPanelRect = new Rectangle(r.X, r.Y, r.Width, CalcColumnPanelHeight(cache));
			RowsRect = Rectangle.FromLTRB(r.X, ColumnPanelRect.Bottom, r.Right, Math.Max(ColumnPanelRect.Bottom, r.Bottom));
			ColumnsInfo.Clear();
			IList<TreeListColumn> columns = TreeList.VisibleColumns;
			int x = r.X - (TreeList.ViewInfo == this ? si.HScrollPos : 0), sum = 0, total = columns.Sum(c => c.Width);
			Func<int, int> fit = w => TreeList.IsAutoWidth && total > 0 ? (int)((long)w * r.Width / total) : w;
			foreach(TreeListColumn column in columns) {
				int left = fit(sum);
				sum += column.Width;
				ColumnsInfo.Add(new ColumnInfo { Column = column, Text = column.Caption, Bounds = new Rectangle(x + left, r.Y, fit(sum) - left, ColumnPanelRect.Height) });
			}
			ScrollColumnInfo = si.VScrollVisible ? new ScrollColumnInfo { Bounds = new Rectangle(si.RightToLeft ? Bounds.X : Bounds.Right - si.VScrollWidth, r.Y, si.VScrollWidth, ColumnPanelRect.Height) } : null;
			RowsInfo.Clear();
			CalcRowsInfo(RowsRect);
			RowsInfo.RecreateRows = false;
		}
		protected virtual Rectangle CalcRowsInfo(Rectangle bounds) {
			IList<TreeListNode> nodes = TreeList.VisibleNodes;
			int bottom = bounds.Bottom;
			RowInfo prev = null;
			for(int i = TreeList.TopVisibleNodeIndex; i < nodes.Count && bounds.Y < bottom; i++) {
				int level = CalcRowLevel(nodes[i]);
				bounds = CalcRowFootersInfo(prev, level, bounds);
				RowInfo row = CreateRowInfo(nodes[i]);
				RowsInfo.Add(row);
				row.VisibleIndex = i;
				row.Level = level;
				UpdateRowCondition(row);
				bounds.Height = CalcNodeHeight(row) * RowLineCount;
				bounds = CalcRowInfo(row, bounds);
				UpdateRowHorzLines(prev, row);
				prev = row;
			}
			UpdateRowHorzLines(prev, null);
			RemoveInvisibleAnimatedItems();
			CalcRowsIndentItems();
			return bounds;
		}
		protected int CalcRowLevel(TreeListNode node) { return node.Level; }
		/// <summary>
		/// This stub returns the bounds unchanged, so no row footers take space between rows, while
		/// the real tree list can show group footers there.
		/// </summary>
		protected Rectangle CalcRowFootersInfo(RowInfo prevRowInfo, int level, Rectangle bounds) { return bounds; }
		protected RowInfo CreateRowInfo(TreeListNode node) { return new RowInfo(node); }
		protected virtual int CalcNodeHeight(RowInfo ri) { return RowHeight; }
		/// <summary>
		/// Always false in this stub, while the real tree list can show an auto filter row.
		/// </summary>
		protected bool IsAutoFilterRow(RowInfo ri) { return false; }
		protected virtual TreeNodeCellState CalcRowState(RowInfo ri) {
			TreeNodeCellState state = ri.VisibleIndex % 2 == 0 ? TreeNodeCellState.Even : TreeNodeCellState.Odd;
			if(ri.Node == TreeList.FocusedNode)
				state |= TreeList.ContainsFocus ? TreeNodeCellState.Focused | TreeNodeCellState.TreeFocused : TreeNodeCellState.Focused;
			return state;
		}
		protected void UpdateRowCondition(RowInfo ri) {
			ri.RowState = CalcRowState(ri);
			ri.Appearance = (ri.RowState & TreeNodeCellState.Focused) != 0 ? PaintAppearance.FocusedRow : PaintAppearance.Row;
		}
		int GetIndent(RowInfo ri) { return (ri.Level + RootLevel) * LevelIndent; }
		protected Rectangle CalcRowInfo(RowInfo ri, Rectangle bounds) {
			ri.Bounds = bounds;
			ri.Cells.Clear();
			foreach(ColumnInfo ci in ColumnsInfo) {
				Rectangle r = new Rectangle(ci.Bounds.X, bounds.Y, ci.Bounds.Width, bounds.Height);
				if(ri.Cells.Count == 0) {
					r.X += GetIndent(ri);
					r.Width -= GetIndent(ri);
				}
				ri.Cells.Add(new CellInfo { Column = ci.Column, Bounds = r, Text = Convert.ToString(TreeList.GetRowCellValue(ri.Node, ci.Column)) });
			}
			bounds.Y += bounds.Height;
			return bounds;
		}
		protected void UpdateRowHorzLines(RowInfo prevRowInfo, RowInfo ri) {
			if(prevRowInfo != null && TreeList.OptionsView.ShowHorzLines)
				prevRowInfo.HorzLineBounds = new Rectangle(prevRowInfo.Bounds.X, prevRowInfo.Bounds.Bottom - 1, prevRowInfo.Bounds.Width, 1);
		}
		protected void RemoveInvisibleAnimatedItems() { }
		protected void CalcRowsIndentItems() {
			foreach(RowInfo ri in RowsInfo) {
				int right = (ColumnsInfo.Count > 0 ? ColumnsInfo[0].Bounds.X : ri.Bounds.X) + GetIndent(ri);
				ri.ButtonBounds = ri.Node.HasChildren && GetIndent(ri) >= LevelIndent ? GetRowButtonBounds(ri.Level, new Rectangle(right - LevelIndent, ri.Bounds.Y, LevelIndent, ri.Bounds.Height)) : Rectangle.Empty;
			}
		}
		protected virtual Rectangle GetRowButtonBounds(int level, Rectangle indentBounds) {
			int size = ScaleIntegerInternal(9);
			return new Rectangle(indentBounds.X + (indentBounds.Width - size) / 2, indentBounds.Y + (indentBounds.Height - size) / 2, size, size);
		}
		public TreeListHitTest CalcHitInfo(Point pt) {
			TreeListHitTest ht = new TreeListHitTest();
			if(!ClientRect.Contains(pt))
				return ht;
			ht.HitInfoType = HitInfoType.Empty;
			if(ColumnPanelRect.Contains(pt)) {
				ht.HitInfoType = HitInfoType.Column;
				ht.Column = ColumnsInfo.Find(ci => ci.Bounds.Contains(pt))?.Column;
				return ht;
			}
			RowInfo row = RowsInfo.Find(ri => ri.Bounds.Contains(pt));
			if(row != null) {
				ht.RowInfo = row;
				ht.Node = row.Node;
				ht.Column = row.Cells.Find(ci => ci.Bounds.Contains(pt))?.Column;
				ht.HitInfoType = row.ButtonBounds.Contains(pt) ? HitInfoType.Button : ht.Column != null ? HitInfoType.Cell : HitInfoType.Row;
			}
			return ht;
		}
	}
}
