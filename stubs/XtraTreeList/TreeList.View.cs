// Stand-in for the tree list's view side: layout, painting, input, scrolling (the maker's suite, which cannot be had here).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.DirectXPaint;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Gesture;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList {
	public partial class TreeList {
		static readonly object popupMenuShowing = new object();
		TreeListViewInfo viewInfo;
		TreeListPainter painter;
		TreeListHandler handler;
		ScrollInfo scrollInfo;
		DirectXProvider directXProvider;
		int topVisibleNodeIndex;
		protected virtual TreeListViewInfo CreateViewInfo() { return new TreeListViewInfo(this); }
		protected virtual TreeListPainter CreatePainter() { return new TreeListPainter(); }
		protected virtual TreeListHandler CreateHandler() { return new TreeListHandler(this); }
		protected virtual ScrollInfo CreateScrollInfo() { return new ScrollInfo(this); }
		public TreeListViewInfo ViewInfo { get { return viewInfo ?? (viewInfo = CreateViewInfo()); } }
		protected internal TreeListPainter Painter {
			get {
				if(painter == null) {
					painter = CreatePainter();
					painter.CreatePaintLink(this);
					ElementsLookAndFeel.StyleChanged += OnLookAndFeel_StyleChanged;
				}
				return painter;
			}
		}
		protected internal TreeListHandler Handler { get { return handler ?? (handler = CreateHandler()); } }
		protected internal ScrollInfo ScrollInfo {
			get {
				if(scrollInfo == null) {
					scrollInfo = CreateScrollInfo();
					InitScrollInfo();
				}
				return scrollInfo;
			}
		}
		protected virtual void InitScrollInfo() {
			Controls.Add(ScrollInfo.VScroll);
			Controls.Add(ScrollInfo.HScroll);
			ScrollInfo.VScroll.Scroll += (s, e) => TopVisibleNodeIndex = e.NewValue;
			ScrollInfo.HScroll.ValueChanged += (s, e) => LayoutChanged();
		}
		public event PopupMenuShowingEventHandler PopupMenuShowing {
			add { Events.AddHandler(popupMenuShowing, value); }
			remove { Events.RemoveHandler(popupMenuShowing, value); }
		}
		protected virtual void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) { (Events[popupMenuShowing] as PopupMenuShowingEventHandler)?.Invoke(this, e); }
		internal void ShowPopupMenu(PopupMenuShowingEventArgs e) { RaisePopupMenuShowing(e); }
		public virtual void LayoutChanged() {
			if(viewInfo != null)
				viewInfo.IsReady = false;
			if(IsLockUpdate || !IsHandleCreated)
				return;
			RecreateRowsInfoCore();
			int top = topVisibleNodeIndex;
			topVisibleNodeIndex = CheckTopVisibleNodeIndex(top);
			if(top != topVisibleNodeIndex)
				RecreateRowsInfoCore();
			CalculateScrollBars();
			Invalidate();
		}
		protected virtual void RecreateRowsInfoCore() { ViewInfo.CalcViewInfo(); }
		public void RefreshRowsInfo() {
			ViewInfo.RowsInfo.RecreateRows = true;
			InvalidateRows(ViewInfo.RowsRect);
		}
		public void RefreshCell(TreeListNode node, TreeListColumn column) {
			ViewInfo.RowsInfo.RecreateRows = true;
			InvalidateRow(ViewInfo.RowsInfo.Find(ri => ri.Node == node));
		}
		protected virtual void InvalidateRows(Rectangle bounds) { Invalidate(bounds); }
		public virtual void InvalidateRow(RowInfo rowInfo) {
			if(rowInfo != null)
				Invalidate(rowInfo.Bounds);
		}
		internal RowInfo FocusedRow { get { return ViewInfo.RowsInfo.Find(ri => ri.Node == FocusedNode); } }
		protected internal void CalculateScrollBars() {
			ScrollInfo si = ScrollInfo;
			bool v = si.VScrollVisible, h = si.HScrollVisible;
			si.HScrollRange = VisibleColumns.Sum(c => c.Width);
			si.HScrollVisible = CanShowHScrollBar();
			si.VScrollVisible = VisibleNodes.Count > ViewInfo.PageRowCount;
			if(v != si.VScrollVisible || h != si.HScrollVisible)
				RecreateRowsInfoCore();
			si.CalcScrollBars(ViewInfo.Bounds);
		}
		protected internal bool CanShowHScrollBar() { return CanShowHScrollBarCore(); }
		protected virtual bool CanShowHScrollBarCore() { return !IsAutoWidth && ScrollInfo.HScrollRange > ClientWidth; }
		protected bool IsHScrollBarVisible { get { return ScrollInfo.HScrollVisible; } }
		protected bool IsVScrollBarVisible { get { return ScrollInfo.VScrollVisible; } }
		/// <summary>
		/// Fixed at false in this stub; the suite's tree list can scroll by pixels when its
		/// behavior options allow it.
		/// </summary>
		protected bool IsPixelScrolling { get { return false; } }
		protected internal bool IsRightToLeft { get { return RightToLeft == RightToLeft.Yes; } }
		protected virtual int ClientWidth { get { return ClientSize.Width - (ScrollInfo.VScrollVisible ? ScrollInfo.VScrollWidth : 0); } }
		internal int TreeClientWidth { get { return ClientWidth; } }
		int CheckTopVisibleNodeIndex(int index) { return Math.Max(0, Math.Min(index, VisibleNodes.Count - ViewInfo.PageRowCount)); }
		public int TopVisibleNodeIndex {
			get { return topVisibleNodeIndex; }
			set {
				value = CheckTopVisibleNodeIndex(value);
				if(value == topVisibleNodeIndex)
					return;
				int delta = (topVisibleNodeIndex - value) * ViewInfo.RowHeight;
				topVisibleNodeIndex = value;
				if(IsLockUpdate || !IsHandleCreated) {
					LayoutChanged();
					return;
				}
				RecreateRowsInfoCore();
				CalculateScrollBars();
				ScrollVerticalEx(ViewInfo.RowsRect, delta);
			}
		}
		protected virtual void ScrollVerticalEx(Rectangle scrollableRows, int delta) { Invalidate(scrollableRows); }
		internal void MakeNodeVisible(TreeListNode node) {
			for(TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
				parent.Expanded = true;
			int index = GetVisibleIndexByNode(node), rows = Math.Max(1, ViewInfo.PageRowCount);
			if(index < 0)
				return;
			if(index < TopVisibleNodeIndex)
				TopVisibleNodeIndex = index;
			else if(index >= TopVisibleNodeIndex + rows)
				TopVisibleNodeIndex = index - rows + 1;
		}
		public TreeListHitInfo CalcHitInfo(Point pt) { return ViewInfo.CalcHitInfo(pt); }
		protected override void OnPaint(PaintEventArgs e) {
			if(!IsLockUpdate && (!ViewInfo.IsReady || ViewInfo.RowsInfo.RecreateRows)) {
				RecreateRowsInfoCore();
				CalculateScrollBars();
			}
			if(ViewInfo.IsReady)
				using(GraphicsCache cache = new GraphicsCache(e.Graphics))
					Painter.DoDraw(ViewInfo, cache);
			base.OnPaint(e);
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutChanged();
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			RefreshRowsInfo();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			RefreshRowsInfo();
		}
		protected override bool IsInputKey(Keys keyData) {
			return (keyData & Keys.KeyCode) >= Keys.Left && (keyData & Keys.KeyCode) <= Keys.Down || base.IsInputKey(keyData);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			Handler.OnMouseDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			Handler.OnMouseMove(e);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			Handler.OnMouseUp(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			Handler.OnMouseWheel(e);
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			Handler.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			Handler.OnMouseLeave(e);
		}
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
			Handler.OnDoubleClick(e);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			Handler.OnKeyDown(e);
		}
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			Handler.OnKeyUp(e);
		}
		protected virtual void OnLookAndFeel_StyleChanged(object sender, EventArgs e) {
			Painter.CreatePaintLink(this);
			LayoutChanged();
		}
		protected virtual void DoDpiChange(int deviceDpiOld, int deviceDpiNew) { LayoutChanged(); }
		protected virtual void OnScaleTreeListCore(ScaleHelper scaleHelper) {
			foreach(TreeListColumn column in Columns)
				column.Width = scaleHelper.ScaleHorizontal(column.Width);
		}
		protected virtual void OnTouchScroll(GestureArgs info, Point delta, ref Point overPan) { TopVisibleNodeIndex -= delta.Y / Math.Max(1, ViewInfo.RowHeight); }
		protected virtual void OnHorizontalTouchScroll(GestureArgs info, Point delta, ref Point overPan) { ScrollInfo.HScrollPos -= delta.X; }
		protected virtual void OnTouchZoom(GestureArgs info, Point center, double zoomDelta) { }
		/// <summary>
		/// Allows no gesture in this stub, whereas the suite's tree list allows panning over its
		/// rows.
		/// </summary>
		protected virtual GestureAllowArgs[] CheckAllowGestures(Point point) { return GestureAllowArgs.None; }
		protected bool CanStartTouchScrolling(TreeListHitTest hitTest) { return hitTest.Node != null; }
		/// <summary>
		/// The provider is created with Enabled false and never switched on here, unlike the suite,
		/// where it paints the control through DirectX when enabled.
		/// </summary>
		protected DirectXProvider GetDirectXProvider() { return directXProvider ?? (directXProvider = new DirectXProvider()); }
	}
}
