// Stand-in for DevExpress.XtraBars bar items and bars (the maker's suite, which cannot be had here).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Commands;

namespace DevExpress.XtraBars {
	public class BarItem : Component, ICommandUIState {
		string caption;
		bool enabled = true, visible = true, check;
		internal Func<Command> CommandSource;
		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
		public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
		internal bool IsChecked { get { return check; } set { check = value; OnChanged(); } }
		bool ICommandUIState.Checked { get { return IsChecked; } set { IsChecked = value; } }
		object ICommandUIState.EditValue { get; set; }
		public event EventHandler ItemClick;
		internal event EventHandler Changed;
		void OnChanged() {
			Changed?.Invoke(this, EventArgs.Empty);
		}
		public void PerformClick() {
			if(Enabled)
				OnClick();
		}
		protected virtual void OnClick() {
			ItemClick?.Invoke(this, EventArgs.Empty);
			CommandSource?.Invoke()?.Execute();
			UpdateState();
		}
		internal void UpdateState() {
			Command command = CommandSource?.Invoke();
			if(command != null) {
				Caption = command.MenuCaption;
				command.UpdateUIState(this);
			}
		}
		internal virtual void Collect(List<BarItem> items) {
			items.Add(this);
		}
	}
	public class BarCheckItem : BarItem {
		public bool Checked { get { return IsChecked; } set { IsChecked = value; } }
	}
	public interface IBarSubItem {
		void AddBarItem(BarItem item);
	}
	public class BarSubItem : BarItem, IBarSubItem {
		public List<BarItem> ItemLinks { get; } = new List<BarItem>();
		void IBarSubItem.AddBarItem(BarItem item) {
			ItemLinks.Add(item);
		}
		internal override void Collect(List<BarItem> items) {
			base.Collect(items);
			ItemLinks.ForEach(item => item.Collect(items));
		}
	}
	public class Bar {
		public string Text { get; set; }
		public List<BarItem> ItemLinks { get; } = new List<BarItem>();
	}
	public class BarManager : Component {
		public Form Form { get; set; }
		public List<Bar> Bars { get; } = new List<Bar>();
		public List<BarItem> Items { get; } = new List<BarItem>();
		internal void AddBar(Bar bar) {
			Bars.Add(bar);
			if(Form != null)
				Form.Controls.Add(BarItemView.CreatePanel(bar.ItemLinks, DockStyle.Top));
		}
	}
	static class BarItemView {
		internal static FlowLayoutPanel CreatePanel(List<BarItem> items, DockStyle dock) {
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = dock, AutoSize = true };
			foreach(BarItem item in items)
				panel.Controls.Add(Create(item));
			return panel;
		}
		internal static Control Create(BarItem item) {
			ButtonBase view = item is BarCheckItem ? new CheckBox { Appearance = Appearance.Button, AutoCheck = false } : (ButtonBase)new Button();
			view.AutoSize = true;
			EventHandler update = (s, e) => {
				view.Text = item.Caption;
				view.Enabled = item.Enabled;
				view.Visible = item.Visible;
				if(view is CheckBox box)
					box.Checked = item.IsChecked;
			};
			update(null, EventArgs.Empty);
			item.Changed += update;
			view.Disposed += (s, e) => item.Changed -= update;
			BarSubItem subItem = item as BarSubItem;
			if(subItem == null)
				view.Click += (s, e) => item.PerformClick();
			else {
				ContextMenuStrip menu = new ContextMenuStrip();
				view.Click += (s, e) => {
					menu.Items.Clear();
					foreach(BarItem child in subItem.ItemLinks) {
						ToolStripMenuItem menuItem = new ToolStripMenuItem(child.Caption) { Checked = child.IsChecked, Enabled = child.Enabled, Visible = child.Visible };
						menuItem.Click += (_, __) => child.PerformClick();
						menu.Items.Add(menuItem);
					}
					menu.Show(view, 0, view.Height);
				};
				view.Disposed += (s, e) => menu.Dispose();
			}
			return view;
		}
	}
}
