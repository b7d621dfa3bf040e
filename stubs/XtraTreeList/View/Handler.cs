// Stand-in for the tree list's input handler and hit test (the maker's suite, which cannot be had here).
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList.Internal {
	public interface ITreeListHitTest { }
}
namespace DevExpress.XtraTreeList {
	public enum HitInfoType { None, Empty, Column, Row, Cell, Button }
	public class TreeListHitInfo {
		public HitInfoType HitInfoType { get; set; }
		public TreeListNode Node { get; set; }
		public TreeListColumn Column { get; set; }
		public RowInfo RowInfo { get; set; }
	}
	public class TreeListHitTest : TreeListHitInfo, ITreeListHitTest { }
}
namespace DevExpress.XtraTreeList.Handler {
	public class TreeListHandler {
		public TreeListHandler(TreeList treeList) { TreeList = treeList; }
		protected internal TreeList TreeList { get; }
		protected internal virtual void OnMouseDown(MouseEventArgs e) {
			if(TreeList.CanFocus && !TreeList.Focused)
				TreeList.Focus();
			TreeListHitTest ht = TreeList.ViewInfo.CalcHitInfo(e.Location);
			if(ht.Node == null || e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
				return;
			if(ht.HitInfoType == HitInfoType.Button)
				ht.Node.Expanded = !ht.Node.Expanded;
			else
				TreeList.FocusedNode = ht.Node;
		}
		protected internal virtual void OnMouseUp(MouseEventArgs e) {
			if(e.Button == MouseButtons.Right)
				TreeList.ShowPopupMenu(new PopupMenuShowingEventArgs(TreeList.ViewInfo.CalcHitInfo(e.Location)));
		}
		protected internal virtual void OnMouseMove(MouseEventArgs e) { }
		protected internal virtual void OnMouseEnter(EventArgs e) { }
		protected internal virtual void OnMouseLeave(EventArgs e) { }
		protected internal virtual void OnDoubleClick(EventArgs e) {
			TreeListHitTest ht = TreeList.ViewInfo.CalcHitInfo(TreeList.PointToClient(Control.MousePosition));
			if(ht.Node != null && ht.Node.HasChildren && ht.HitInfoType != HitInfoType.Button)
				ht.Node.Expanded = !ht.Node.Expanded;
		}
		/// <summary>
		/// Only the four arrow keys are handled. Home, End, PageUp and PageDown fall through to the
		/// default case and do nothing, unlike DevExpress, which moves the focus with them.
		/// </summary>
		protected internal virtual void OnKeyDown(KeyEventArgs e) {
			TreeListNode node = TreeList.FocusedNode;
			int index = node == null ? -1 : TreeList.GetVisibleIndexByNode(node);
			switch(e.KeyCode) {
				case Keys.Up: index--; break;
				case Keys.Down: index++; break;
				case Keys.Left: if(node != null && node.Expanded) { node.Expanded = false; return; } break;
				case Keys.Right: if(node != null && node.HasChildren) { node.Expanded = true; return; } break;
				default: return;
			}
			if(index >= 0 && index < TreeList.VisibleNodes.Count)
				TreeList.FocusedNode = TreeList.VisibleNodes[index];
		}
		protected internal virtual void OnKeyUp(KeyEventArgs e) { }
		protected internal virtual void OnMouseWheel(MouseEventArgs e) {
			OnMouseWheel(new MouseWheelScrollClientArgs(e), TreeList.ViewInfo.CalcHitInfo(e.Location));
		}
		protected internal virtual void OnMouseWheel(MouseWheelScrollClientArgs e, TreeListHitTest hitTest) { OnMouseWheelBase(e); }
		protected internal virtual void OnMouseWheelBase(MouseWheelScrollClientArgs e) {
			if(e.Horizontal)
				TreeList.ScrollInfo.HScrollPos += e.Distance;
			else
				TreeList.TopVisibleNodeIndex -= e.Distance != 0 ? e.Distance : Math.Sign(e.Delta);
		}
	}
}
