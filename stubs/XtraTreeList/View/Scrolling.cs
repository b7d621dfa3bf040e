// Stand-in for the tree list's scroll bars (the maker's suite, which cannot be had here).
using System;
using System.Drawing;
using System.Windows.Forms;
using HScrollBar = DevExpress.XtraEditors.HScrollBar;

namespace DevExpress.XtraTreeList.Scrolling {
	public class ScrollArgs {
		public int Maximum, LargeChange, SmallChange, Value;
	}
	public class ScrollInfo {
		readonly TreeList treeList;
		int hScrollRange;
		bool hScrollVisible, vScrollVisible;
		(Rectangle, bool, bool, int) lastState;
		public ScrollInfo(TreeList treeList) {
			this.treeList = treeList;
			VScroll = new VScrollBar { Visible = false, TabStop = false };
			HScroll = CreateHScroll();
			HScroll.SetVisibility(false);
		}
		internal VScrollBar VScroll { get; }
		public HScrollBar HScroll { get; }
		public int VScrollWidth { get { return SystemInformation.VerticalScrollBarWidth; } }
		public int HScrollHeight { get { return SystemInformation.HorizontalScrollBarHeight; } }
		/// <summary>
		/// This stub always gives 0, so the vertical bar is never shortened for a footer, while the
		/// real tree list can show a summary footer below the rows.
		/// </summary>
		public int FooterHeight { get { return 0; } }
		public bool IsOverlapScrollbar { get { return false; } }
		public bool RightToLeft { get { return treeList.IsRightToLeft; } }
		public bool VScrollVisible {
			get { return vScrollVisible; }
			internal set { VScroll.Visible = vScrollVisible = value; }
		}
		public virtual bool HScrollVisible {
			get { return hScrollVisible; }
			set {
				hScrollVisible = value;
				HScroll.SetVisibility(value);
			}
		}
		public virtual int HScrollRange { get { return hScrollRange; } set { hScrollRange = value; } }
		public virtual int HScrollPos {
			get { return HScroll.Value; }
			set { HScroll.Value = Math.Max(0, Math.Min(value, HScroll.Maximum - HScroll.LargeChange + 1)); }
		}
		public ScrollArgs HScrollArgs {
			get { return new ScrollArgs { Maximum = HScroll.Maximum, LargeChange = HScroll.LargeChange, SmallChange = HScroll.SmallChange, Value = HScroll.Value }; }
			set {
				HScroll.Maximum = value.Maximum;
				HScroll.LargeChange = value.LargeChange;
				HScroll.SmallChange = value.SmallChange;
				HScrollPos = value.Value;
			}
		}
		protected virtual HScrollBar CreateHScroll() { return new HScrollBar(); }
		public void CheckHScroll() { HScrollPos = HScrollPos; }
		protected virtual bool CanCalcScrollBar(Rectangle client) { return lastState != (client, VScrollVisible, HScrollVisible, HScrollRange); }
		protected virtual Rectangle GetVScrollBounds(Rectangle client) {
			int top = treeList.ViewInfo.ColumnPanelRect.Height;
			return new Rectangle(RightToLeft ? client.X : client.Right - VScrollWidth, client.Y + top, VScrollWidth, client.Height - top - FooterHeight - (HScrollVisible ? HScrollHeight : 0));
		}
		protected virtual Rectangle GetHScrollBounds(Rectangle client) {
			Rectangle r = treeList.ViewInfo.ClientRect;
			return new Rectangle(r.X, client.Bottom - HScrollHeight, r.Width, HScrollHeight);
		}
		protected virtual void CalcHScrollBar(Rectangle client) {
			HScroll.Bounds = GetHScrollBounds(client);
			HScrollArgs = new ScrollArgs { Maximum = Math.Max(0, HScrollRange - 1), LargeChange = Math.Max(1, treeList.ViewInfo.ClientRect.Width), SmallChange = treeList.ViewInfo.LevelIndent, Value = HScrollPos };
		}
		internal void CalcScrollBars(Rectangle client) {
			VScroll.Maximum = Math.Max(0, treeList.VisibleNodes.Count - 1);
			VScroll.LargeChange = Math.Max(1, treeList.ViewInfo.PageRowCount);
			VScroll.Value = Math.Min(treeList.TopVisibleNodeIndex, VScroll.Maximum);
			if(!CanCalcScrollBar(client))
				return;
			lastState = (client, VScrollVisible, HScrollVisible, HScrollRange);
			VScroll.Bounds = GetVScrollBounds(client);
			CalcHScrollBar(client);
		}
	}
}
