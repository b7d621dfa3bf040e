// Stand-in for the popup menus of the maker's suite (which cannot be had here): a DXPopupMenu is shown as a WinForms ContextMenuStrip.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.DPI;

namespace DevExpress.Utils.Menu {
	public class DXMenuItem {
		public DXMenuItem() : this(string.Empty) { }
		public DXMenuItem(string caption, EventHandler click = null) {
			Caption = caption;
			if(click != null) Click += click;
		}
		public string Caption { get; set; }
		public bool Enabled { get; set; } = true;
		public event EventHandler Click;
		protected internal void OnClick() { Click?.Invoke(this, EventArgs.Empty); }
		internal virtual ToolStripItem CreateToolStripItem() {
			return new ToolStripMenuItem(Caption, null, (s, e) => OnClick()) { Enabled = Enabled };
		}
	}
	public class DXMenuItemCollection : Collection<DXMenuItem> {
		internal void Fill(ToolStripItemCollection items) {
			foreach(DXMenuItem item in this)
				items.Add(item.CreateToolStripItem());
		}
	}
	public class DXSubMenuItem : DXMenuItem {
		public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
		internal override ToolStripItem CreateToolStripItem() {
			ToolStripMenuItem item = (ToolStripMenuItem)base.CreateToolStripItem();
			Items.Fill(item.DropDownItems);
			return item;
		}
	}
	public class DXPopupMenu : DXSubMenuItem, IDisposable {
		ContextMenuStrip strip;
		/// <summary>
		/// This method does nothing in this stub, whereas in the suite it adjusts the menu for the
		/// given scale.
		/// </summary>
		public void EnsureMenuDPI(ScaleHelper scaleHelper) { }
		public void ShowPopup(Control control, Point position) {
			Dispose();
			strip = new ContextMenuStrip();
			Items.Fill(strip.Items);
			strip.Show(control, position);
		}
		public void Dispose() {
			strip?.Dispose();
			strip = null;
		}
	}
}
